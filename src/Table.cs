/*
 * Represents a table whose chairs seat arriving customers and which passes orders on to its
 * TableManager. chairOccupy sets isFree to true when at least one chair is free.
 * playerReachedOnTable seats the customer on the first free chair, or calls
 * placementOnSeating(true) on the customer when no chair is free.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Table : MonoBehaviour
{
    [Header("Manager")]
    public TableManager tableManager;

    public Chair[] chair;

    [Header("Other Variables")]
    public bool isFree = false;

    public void chairOccupy()
    {
        bool _status = false;
        // If the chair array is empty, the loop never runs and isFree ends up false.
        for (int i = 0; i < chair.Length; i++)
        {
            if (chair[i].isFree == true)
            {
                isFree = true;
                _status = true;
            }
        }

        if (!_status)
        {
            isFree = false;
        }
        else
        {
            isFree = true;
        }




    }

    public void playerReachedOnTable(GameObject customer)
    {
        // While the tutorial is at step 0 or 1, each customer who reaches a table calls
        // NextStepOfTutorial with 0.5.
        if (PlayerPrefs.GetInt("TutorialStep", 0) < 2)
        {

            Match3_Loader.instance.NextStepOfTutorial(0.5f);

        }
        for (int i = 0; i < chair.Length; i++)
        {
            if(chair[i].isFree)
            {
                chair[i].sitCustomer(customer);
                return;
            }
               
        }

        customer.GetComponent<Customer>().placementOnSeating(true);

    }

    public void sendItemsToMAchineForCooking(List<GameObject> orderListCustomer)
    {
        tableManager.sendItemsToMAchineForCooking(orderListCustomer);

    }
}
