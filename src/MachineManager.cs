/*
 * Sends each ordered item to the machines whose type name matches the item's type, queueing a
 * clone on each and starting cooking on the unlocked ones. Locked machines get the clone queued
 * too, and may open an unlock prompt that CanShowDialog gates. The first partially locked item
 * schedules a delayed next-level dialog, which StopShowNextLevelCoroutine can cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MachineManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;
    public Machines[] machine;
    
    public GameObject mainBG;
    public bool isNextMAchineDialogueShown;
    public bool CanShowDialog;
    public new Camera camera;
    Coroutine nextLevelDialogCoroutine;
    
    public void orderBoxOpenDoOffOtherOpenOderBox(int machineNumber)
    {
        // Closes the dialogue of every machine except the one at index machineNumber, so only one
        // order box stays open.
        for (int i = 0; i < machine.Length; i++)
        {
                if(machineNumber!=i)
                {
                    machine[i].doOfDialogue();
                    machine[i].toggle=false;
                }
        }
    }

    public void sendItemsToMAchineForCooking(List<GameObject> orderListCustomer)
    {
        string orderType=null, machineType=null;
        for (int i = 0; i < orderListCustomer.Count; i++)
        {
            orderType=orderListCustomer[i].GetComponent<Item>().itemType.ToString();
            for (int j = 0; j < machine.Length; j++)
            {
                machineType=machine[j].machineType.ToString();
                // Types are compared by their string names, and the loop does not stop at a match,
                // so every machine with that type name receives its own clone.
                if(orderType.Equals(machineType))
                {
                    GameObject tempItem = orderListCustomer[i].GetComponent<Item>().makeClone();
                    machine[j].queuOfItemForPrepare.Add(tempItem);
                    if(machine[j].isLocked==false)
                    {
                        machine[j].startCooking();
                        
                      
                    }
                    else if(machine[j].unlockMachineRefer!=null)
                    {
                        // The prompt opens once, then stays off for as long as CanShowDialog
                        // remains false.
                        if (CanShowDialog==true)
                        {
                            machine[j].unlockMachineRefer.GetComponent<UnlokingItem>().clickOnLockToUnlockItem();
                            CanShowDialog=false;
                        }
                    }
                }
            }
            // While isNextMAchineDialogueShown stays true, only one dialog is ever scheduled.
            if(!isNextMAchineDialogueShown)
            {
                if(orderListCustomer[i].GetComponent<Item>().isPartialyLocked==true)
                {
                    isNextMAchineDialogueShown=true;
                    nextLevelDialogCoroutine = StartCoroutine(ShowNextLevelDialog());
                }
            }
        }
    }
    public void resetMachines()
    {
        for (int i = 0; i < machine.Length; i++)
        {
            machine[i].resetMachine();
        }
    }
    public void StopShowNextLevelCoroutine(){
        // Stops the pending dialog that sendItemsToMAchineForCooking scheduled, if any.
        if (nextLevelDialogCoroutine != null)
        {
            StopCoroutine(nextLevelDialogCoroutine);
        }
    }
    IEnumerator ShowNextLevelDialog()
    {
        // Runs 5 seconds after the first partially locked item is sent, unless it is stopped
        // first.
        yield return new WaitForSeconds(5);
        
        Match3_Loader.instance.ShowNextLevelDilaog();
    }
}
