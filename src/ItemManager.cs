/*
 * Builds a customer's order as a new list of item GameObjects drawn from the items array. It picks
 * from unlocked items or, for next-machine orders, from partially locked ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    [Header("Manager")]
    public GameObject [] items;
    public GameManager gameManager;
    public List<GameObject> itemsCollection=new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public List<GameObject> prepareOrder(bool isNextMachineOrder)
    {
        itemsCollection.Clear();
        List<GameObject> tempList = new List<GameObject>();
        for (int i = 0; i < items.Length; i++)
        {
            // Sets each item's name to its array index as text, for example "2", on every call.
            items[i].GetComponent<Item>().nameOfItem=i.ToString();
            if(!isNextMachineOrder)
            {
                if(items[i].GetComponent<Item>().isLocked==false)
                {
                    itemsCollection.Add(items[i]);
                }
            }
            else
            {
                if(items[i].GetComponent<Item>().isPartialyLocked==true)
                {
                    itemsCollection.Add(items[i]);
                }
            }
        }
        
        // Falls back to unlocked items when no partially locked item exists. At least one unlocked
        // item is needed, or the indexing below fails.
        if(itemsCollection.Count==0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                items[i].GetComponent<Item>().nameOfItem=i.ToString();
                if(items[i].GetComponent<Item>().isLocked==false)
                {
                    itemsCollection.Add(items[i]);
                }
            }
        }
        if(gameManager.levelNumber != 1)
        {
            // After level 1 an order holds 1 or 2 items drawn with replacement, so both can be the
            // same item. Level 1 always orders the first collected item.
            int tempItemCount=Random.Range(1, 3);

            int tempItem=0;
            for (int i = 0; i < tempItemCount; i++)
            {
                tempItem = Random.Range(0, itemsCollection.Count);
                tempList.Add(itemsCollection[tempItem]);
            }
            return tempList;
        }
        tempList.Add(itemsCollection[0]);
        return tempList;
        
    }
}
