using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hot dog machine; works exactly like the bakery.
/// </summary>
public class HotDogMachine : Machines
{
   

    // Use this for initialization
    void Start() { }

    /// <summary>
    /// This function is used to handle cook a item , move that item form queue and on machine , item move on machine and change scale of that item, 
    /// </summary> 
    /// <param name="item">It is unprepared object to be made </param>
    public override void startAnimation(GameObject item)
    {
        // and chair is free then move item on the machine...
        if (!isWorking) {

            if (!isLocked) {

                // In itemsInMachineStatus, true means the slot is free; only the first free slot
                // is used because of the break below.
                for (int i = 0; i < itemsInMachineStatus.Length; i++)
                {
                    if (itemsInMachineStatus[i])
                    {
                        item.SetActive(true);
                        underCookingObjects.Add(item);
                        queuOfItemForPrepare.Remove(item);
                        item.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                        // Fixed 40 by 40 size while on the machine, whatever the sprite's native
                        // size.
                        item.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);

                        itemsInMachineStatus[i] = false;
                        SoundManager._instance.itemPlacedSound(1);
                        itemInMachine[i] = item;
                        // The slot index is stored on the item so stoolIsFree can clear the right
                        // slot later.
                        itemInMachine[i].GetComponent<Item>().machinePositionNumber = i;

                        for (int a = 0; a < animators.Length; a++)
                        {
                            animators[a].enabled = true;
                        }
                        // Copies the loop index so the tween callbacks keep this slot's value
                        // after the loop exits.
                        int i1 = i;
                        LeanTween.move(item, transform.position, 0.3f).setOnComplete(() =>
                        {
                            item.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                            smallOrderBox.SetActive(true);
                            LeanTween.scale(smallOrderBox, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() =>
                            {
                                LeanTween.scale(smallOrderBox, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                                {
                                    // Runs about 0.7 s after placement; if the slot was emptied by
                                    // then, itemInMachine[i1] is null.
                                    smallOrderBoxItems[i1].GetComponent<Image>().sprite = itemInMachine[i1].GetComponent<Image>().sprite;
                                    smallOrderBoxItems[i1].GetComponent<Image>().SetNativeSize();
                                    smallOrderBoxItems[i1].gameObject.SetActive(true);
                                });
                            });

                        });


                        // Blocks a second placement until the coroutine or
                        // smallORderBoxEnableDisAble clears this flag.
                        isWorking = true;
                        // Only the latest coroutine handle is kept; stopMacking stops every cook.
                        machineMakingCoroutine = StartCoroutine(makingStart(itemInMachine[i], i));

                        break;

                    }

                }

            }

        }


        // Recomputes isWorking: any free slot clears it, so it stays true only when every slot is
        // taken.
        for(int i = 0; i < itemsInMachineStatus.Length; i++)
        {
            if (itemsInMachineStatus[i])
            {
                isWorking = false;
            }
        }
        // Machine full: pulse the order bar, then hide it along with its first child.
        if (isWorking)
        {
            SoundManager._instance.popUpSound(1);
            LeanTween.scale(orderBar, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() =>
            {
                LeanTween.scale(orderBar, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                {
                    orderBar.transform.GetChild(0).gameObject.SetActive(false);
                    orderBar.SetActive(false);
                });
            });
            toggle = false;
        }

    }


    /// <summary>
    ///  this function is couritine function..It is align the timing of cooking item on machine
    /// </summary>
    /// <param name="item">It is object on machine under cooking</param>
    /// <param name="itemNumber">It is position number of  object on machine</param>
    /// <returns></returns>
    IEnumerator makingStart(GameObject item, int itemNumber)
    {

        // Cooking always takes 5 seconds, however many slots the machine has.
        yield return new WaitForSeconds(5);
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].enabled = false;
            animators[i].transform.localScale = Vector3.one;
        }

        if (item != null)
        {
            item.GetComponent<Item>().isCooked = true;
            // If the stool is full the cooked item stays in its slot and stoolIsFree delivers it
            // later.
            if (stool.GetComponent<ItemStool>().isStoolFree)
            {
                itemsInMachineStatus[itemNumber] = true;
                smallOrderBoxItems[itemNumber].gameObject.SetActive(false);
                stool.GetComponent<ItemStool>().sendItemOnStool(item, scaleOfItem);
                itemInMachine[itemNumber] = null;
            }
        }
        // Clears isWorking even when the item stayed on the machine, so placement may resume.
        smallORderBoxEnableDisAble();
    }

    /// <summary>
    /// Moves at most one cooked item to the stool per call; the flag argument is not read.
    /// </summary>
    public override void stoolIsFree(bool flag)
    {
        if (stool.GetComponent<ItemStool>().isStoolFree)
        {
            for (int i = 0; i < itemInMachine.Length; i++)
            {
                if (itemInMachine[i] != null && itemInMachine[i].GetComponent<Item>().isCooked)
                {
                    itemsInMachineStatus[itemInMachine[i].GetComponent<Item>().machinePositionNumber] = true;
                    smallOrderBoxItems[itemInMachine[i].GetComponent<Item>().machinePositionNumber].gameObject.SetActive(false);
                    stool.GetComponent<ItemStool>().sendItemOnStool(itemInMachine[i], scaleOfItem);
                    itemInMachine[i] = null;
                    smallORderBoxEnableDisAble();
                    break;
                }

            }
        }
    }

    /// <summary>
    /// This function is used to enable and disable small order box
    /// </summary>
    public void smallORderBoxEnableDisAble() {
        bool itemIsInBox = false;
        isWorking = false;
        for (int i = 0; i < smallOrderBoxItems.Length; i++)
        {
            if (smallOrderBoxItems[i].activeSelf)
            {
                itemIsInBox = true;
                break;
            }
        }

        if (!itemIsInBox)
        {
            LeanTween.scale(smallOrderBox, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setOnComplete(() =>
            {
                LeanTween.scale(smallOrderBox, new Vector3(1, 1, 1), 0.2f).setOnComplete(() =>
                {
                    smallOrderBox.SetActive(false);
                });
            });
        }

    }

    /// <summary>
    /// Stops every cook timer and resets the animators; slot and item state are left unchanged.
    /// </summary>
    public override void stopMacking()
    {
        if (machineMakingCoroutine != null)
        {
            StopAllCoroutines();
        }
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].enabled = false;
            animators[i].transform.localScale = Vector3.one;
        }
        smallOrderBox.SetActive(false);
    }
    
   
    
}
