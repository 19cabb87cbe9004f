using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// A tappable food on the UI canvas; the same object is placed on a machine, cooked, then served
/// from the stool.
/// </summary>
public class Item : MonoBehaviour, IPointerClickHandler
{
   [Header("Manager")]
   public  Machines machine;
    public GameManager gameManager;
    [Header("Enumiration")]
    public ItemType itemType;
    [Header("GameObject")]
    public GameObject newParent;
	public GameObject oldParent;
	public GameObject originalPosition;
	public GameObject stool;
    [Header("Other Things")]
	public Camera camra;


	public int stoolPositionNumber;
	public int machinePositionNumber;

	public bool isLocked;
    public bool isPartialyLocked;
	public bool isMoveAble;
	public bool isCooked;
    public string nameOfItem;
    /// <summary>
    /// Index 1 must exist because makeClone reads it, so every item needs at least two sprites.
    /// </summary>
    public Sprite[] imagesToChange; //0== ordinary, 1== cooked state
    public float width;
    public float hieght;
    

    /// <summary>
    /// following function are called when user interact with object
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("Item scripts tapped Item");

        // Taps on uncooked items are ignored here; cooking starts through clickToCookItem instead.
        if (isCooked)
        {
            gameManager.tapOnItemForServe(gameObject);
        }


    }




    /// <summary>
    /// this function is called when click on uncooked item for cook
    /// </summary>
    public void clickToCookItem()
    {
        if (!isCooked)
        {
            machine.startAnimation(this.gameObject);
            // Camera dragging is switched off so the tap that places food does not also pan the
            // view.
            BitBenderGames.MobileTouchCamera.Instance.setDragMode(false);
        }
    }

    /// <summary>
    /// this function is called when click on uncooked item.It is used to make clon of item on machine so that item does not miss postion on stool
    /// </summary>
    public GameObject makeClone()
    {
     // The clone goes on the machine while the original keeps its stool slot.
     GameObject clone=   Instantiate(this.gameObject, transform.position, Quaternion.identity);
        clone.GetComponent<Image>().sprite = clone.GetComponent<Item>().imagesToChange[1];
        clone.transform.SetParent(machine.transform);
        // Half scale, then SetNativeSize resets the rect to the cooked sprite's own pixel size.
        clone.transform.localScale = new Vector3(0.5f, 0.5f,0.5f);
        clone.GetComponent<Image>().SetNativeSize();
        clone.GetComponent<Item>().isMoveAble = false;
        // Kept inactive until a machine's startAnimation activates it.
        clone.SetActive(false);
        return clone;
    }

    public void itemsGot() {
        // Alpha 0 hides the item without deactivating it, so the stool slot can be freed below.
        transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        isMoveAble = false;
        stool.GetComponent<ItemStool>().doStoolFree(stoolPositionNumber);
    }


}
