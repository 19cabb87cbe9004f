/*
 * Holds items on a stool whose slots are tracked by the parallel arrays positionFree and
 * itemOnStool. sendItemOnStool puts an incoming item in the first free slot and links the item
 * back to this stool and slot. doStoolFree destroys one slot's item and tells its machine to
 * resume cooking. resetStool marks every slot free and destroys whatever they hold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemStool : MonoBehaviour,IPointerClickHandler
{
    [Header("Managers")]
    public Machines machine;


    [Header("Game Object")]

    public GameObject[] itemOnStool;
    public GameObject[] positions;
    public GameObject chair;
    [Header("Other Variables")]
    public bool isStoolFree;

    public bool[] positionFree;

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Places at most one item per call, then recomputes isStoolFree from the slots. Example: with
    /// three slots and slot 0 taken, the item goes to slot 1 and isStoolFree ends true because slot
    /// 2 is free. When the stool is full, the item is left untouched.
    /// </summary>
    public void sendItemOnStool(GameObject item,float scale)
    {
      if (isStoolFree) {
        for (int i = 0; i < positionFree.Length; i++)
        {
          if (positionFree[i]) {
            positionFree[i] = false;
            SoundManager._instance.sparcklesSound(1);
            itemOnStool[i] = item;
            itemOnStool[i].transform.position = positions[i].transform.position;
            itemOnStool[i].GetComponent<Item>().stoolPositionNumber = i;
            itemOnStool[i].GetComponent<Item>().originalPosition = positions[i];
            itemOnStool[i].GetComponent<Item>().stool=this.gameObject;
            itemOnStool[i].GetComponent<Item>().isMoveAble = true;
            itemOnStool[i].GetComponent<Item>().oldParent=this.gameObject;
            itemOnStool[i].transform.SetParent(this.transform);
            itemOnStool[i].transform.localScale = new Vector3(scale,scale,scale);
            itemOnStool[i].GetComponent<Image>().color = new Color(1,1,1,1);
            itemOnStool[i].GetComponent<Animation>().Play();
            // The first placement ever hides the machine's order bar and records that in
            // PlayerPrefs, so it happens once.
            if (PlayerPrefs.GetInt("TutorialOfShopingRun2",0)==0) {
              machine.orderBar.SetActive(false);
              PlayerPrefs.SetInt("TutorialOfShopingRun2",1);
            }
            isStoolFree = false;
            break;
          }
        }
      }
      for (int i = 0; i < positionFree.Length; i++)
      {
        if (positionFree[i]) {
          isStoolFree = true;
        }
      }
    }

    /// <summary>
    /// Also removes the item from its machine's underCookingObjects list; the stool is marked free
    /// and the machine notified even when the slot was already empty.
    /// </summary>
    public void doStoolFree(int itemNumber)
    {
      if (itemOnStool[itemNumber] != null) {
        itemOnStool[itemNumber].GetComponent<Item>().machine.underCookingObjects.Remove (itemOnStool[itemNumber]);
        Destroy (itemOnStool[itemNumber]);
        positionFree[itemNumber] = true;
      }
      isStoolFree = true;
      machine.stoolIsFree(true);
      machine.startCooking();

    }

    public void resetStool()
    {
      for (int i = 0; i < positionFree.Length; i++)
      {
      positionFree[i] = true;
      }
      for (int i = 0; i < itemOnStool.Length; i++)
      {
        if (itemOnStool[i] != null) {
            Destroy(itemOnStool[i]);
        }
      }
      isStoolFree = true;
    }
}
