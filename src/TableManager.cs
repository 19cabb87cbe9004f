/*
 * Holds the tables and the chairs with open orders. It routes each tapped food item to the first
 * open order slot with the same name, or to the trash when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableManager : MonoBehaviour {

	[Header("Managers")]
	public GameManager gameManager;

	public Table[] table;
	public int tableIsFree;
	public List<Chair> chairsListForOrderItems = new List<Chair>();

	public void assignTable()
	{

	}

	/// <summary>
	/// Stores the first free table's index in tableIsFree as a side effect. When no table is free
	/// it returns false and leaves tableIsFree unchanged.
	/// </summary>
	public bool isAnyTableFree()
	{
		for (int i = 0; i < table.Length; i++) 
		{
			if(table[i].isFree)
			{
				tableIsFree = i;
				return true;
			}
		}
		return false;
	}

	public void sendItemsToMAchineForCooking(List<GameObject> orderListCustomer)
	{
		gameManager.sendItemsToMAchineForCooking (orderListCustomer);
	}


	public void playerReachedOnTable(int tableNumber,GameObject customer)
	{
		table [tableNumber].playerReachedOnTable (customer);
	}

	public void addChairOrderItemInList(Chair chair)
	{
		chairsListForOrderItems.Add (chair);
	}

	public void removechairFromListOfChairs(Chair chair)
	{
		chairsListForOrderItems.Remove (chair);
	}

	public void tapOnItemForServing(GameObject item)
	{
		Debug.Log ("Tapp on Item");
		for (int i = 0; i < chairsListForOrderItems.Count; i++) {
			for (int j = 0; j < chairsListForOrderItems [i].orderBoxItem.transform.childCount; j++) {
				if (item.GetComponent<Item> ().nameOfItem.Equals (chairsListForOrderItems [i].orderBoxItem.transform.GetChild (j).GetComponent<Item> ().nameOfItem)) {
					// The slot is renamed at once, before the 0.3 second flight, so a second tap
					// of the same food goes to the next matching slot. Two chairs that each
					// ordered one burger are served in list order.
					chairsListForOrderItems [i].orderBoxItem.transform.GetChild (j).GetComponent<Item> ().nameOfItem = "Garbage";
					moveItemToOrderList (chairsListForOrderItems [i], item, j);
					return;
				}
			}
		}
		gameManager.trashItem (item);
	}

	void moveItemToOrderList(Chair chair,GameObject item,int itemNumber)
	{
		LeanTween.move (item, chair.orderBoxItem.transform.GetChild (itemNumber).position, 0.3f).setOnComplete(()=>
			{
				chair.gotFood (item,itemNumber);
			});
	}
}
