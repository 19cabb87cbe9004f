/*
 * Flying coin effect: a singleton handler spawns a prefab at a given point and gives it a curve
 * ending at three scene-placed points, then pulses the coin icon when the flight should be over.
 * InstantiateBezierObject starts from a world position converted to screen pixels, while
 * InstantiateBezierFromCanvas uses the position as given. Each spawned object moves and destroys
 * itself through BezierEffectAnimation, and the handler keeps no list of them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class BezierAnimationHandler :MonoBehaviour
{

    /// <summary>
    /// Set in Awake only by the first handler, and a later handler leaves it unchanged.
    /// </summary>
    public static BezierAnimationHandler instance;
  
	[SerializeField] private  GameObject   BezierObjectPrefab;
    [SerializeField] Camera MainCameraPos;
    [SerializeField] RectTransform CanvasRect;
	[SerializeField] GameObject CoinsIcon;
	
	[Header ("Coins Curve Points")]
  	[SerializeField] Transform Coins_point1;
    [SerializeField] Transform Coins_point2;
   	[SerializeField] Transform Coins_endpoint_;

    private void Awake()
    {
        if (instance==null)
        {
            instance = this;
        }
    }
    
    public void InstantiateBezierObject(Vector3 startPos,string ImagePath,int txt=1)
    {

        Vector3 pos = MainCameraPos.WorldToScreenPoint(startPos);
        // Lifts the spawn point 50 pixels above the converted world position and sets z to 0.
        pos = new Vector3(pos.x, pos.y + 50,0f);

        GameObject obj = Instantiate(BezierObjectPrefab, pos, Quaternion.identity);
        // SetParent keeps the world position by default, so the object stays where it was spawned.
        obj.transform.SetParent(gameObject.transform);
        BezierEffectAnimation bezierObj = obj.GetComponent<BezierEffectAnimation>();

        if (bezierObj != null)
        {
			// The spawn point fills the start slot and the first three mid slots, so the shape of
			// the curve comes from the three scene points.
			bezierObj.CreateBezierObject (CanvasRect, MainCameraPos,pos,pos,pos,pos, Coins_point1.position, Coins_point2.position, Coins_endpoint_.position,null,txt);
        }
        StartCoroutine(PopCoinIcon());
    }

    public void InstantiateBezierFromCanvas(Vector3 startPos,int txt=1)
    {
     
        GameObject obj = Instantiate(BezierObjectPrefab, startPos, Quaternion.identity);
        obj.transform.SetParent(gameObject.transform);
        BezierEffectAnimation bezierObj = obj.GetComponent<BezierEffectAnimation>();

        if (bezierObj != null)
        {
            
            bezierObj.CreateBezierObject(CanvasRect, MainCameraPos, startPos,startPos,startPos,startPos, Coins_point1.position, Coins_point2.position, Coins_endpoint_.position,null,txt);
			  
        }
        StartCoroutine(PopCoinIcon());
    }

    void CreateBeazierObject()
    {
    
        GameObject obj = Instantiate(BezierObjectPrefab);
    }

    IEnumerator PopCoinIcon()
    {
        // 2.5 seconds is the 0.5 s delay plus the 2.0 s flight set in BezierEffectAnimation, so
        // the icon pulses as the coin arrives.
        yield return new WaitForSeconds(2.5f);
        LeanTween.scale(CoinsIcon, new Vector3(1.2f, 1.2f, 1.2f), 0.1f).setOnComplete(()=> {
            LeanTween.scale(CoinsIcon,new Vector3(1f,1f,1f),0.2f);
        });
    }

    Vector3 ConvertPosition(Vector3 WorldObject)
    {
       
        Vector3 pos = MainCameraPos.WorldToScreenPoint(WorldObject);

        WorldObject = new Vector3(
          pos.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f + CanvasRect.transform.position.x,
          pos.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f + CanvasRect.transform.position.y, 0f);

        return WorldObject;
    }
}
