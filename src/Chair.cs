/*
 * Runs one chair's customer cycle: seating a walking customer, revealing the order after a short
 * think, taking served items slot by slot, and dropping a coin pickup. Order slots are the
 * children of orderBoxItem, and each holds an item name; served or cleared slots are hidden and
 * renamed Garbage. While an order is open the chair is in the table manager's list, which matches
 * tapped food against slot names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Chair : MonoBehaviour {

	[Header("Manager")]
	public Table table;

	[Header("GameObject")]
	public GameObject customerDestinition;
	public GameObject tableChairPosition;
	public GameObject orderBox;
	public GameObject patienceBar;
	public GameObject orderBoxItem;
	public GameObject customerOnChair;
	public GameObject coins;
	public GameObject coinsPosition;
	public GameObject coinsChairHas;

	[Header("Other Variables")]
	public bool isFree;
	public float wait;
	public int readNumber;
	public int sitNumber;
	public int walkNumberForChair;
	public int upNumberForWalkNonCar;
	public int chairDirection;
	public bool isGotFood;
	public Transform sourceNode;
	public int sourceIndex;

	Coroutine thinkingOrderBoxCoroutine;

	public void sitCustomer(GameObject customer)
	{
		isFree = false;
		table.chairOccupy ();
		customerOnChair = customer;
		customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, walkNumberForChair);
		LeanTween.move (customer, tableChairPosition.transform.position, wait).setOnComplete (()=>
		{
			LeanTween.move (customer, tableChairPosition.transform.position, 0.2f).setOnComplete (()=>
				{
					// Coins still on the chair from the previous customer are collected here,
					// before the new customer settles.
					if(coinsChairHas != null)
					{
						coinsChairHas.GetComponent<GetCoinsClick>().clickOnCoinsForGet();
					}
					customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, chairDirection);
					if(PlayerPrefs.GetInt("TutorialOfShopingRun" , 0 )==0)
					{
						PlayerPrefs.SetInt ("TutorialOfShopingRun", 1);
					}	
					customer.GetComponent<Customer> ().chair = this;
					customer.GetComponent<Customer>().isSeatedOnTable = true;
					customer.GetComponent<Customer>().isSeatedOnBench = false;
					customer.GetComponent<Customer>().isCustomerWaiting = true;
					customer.GetComponent<Canvas>().sortingOrder = 4;
					customer.transform.SetParent(this.transform);
					customer.transform.SetAsFirstSibling();
					customer.transform.position = customerDestinition.transform.position;
					customer.GetComponent<Animator>().SetInteger(GameConstants.stateOfPlayer,readNumber);
					// Any earlier reveal coroutine is stopped, so only one order reveal runs per
					// chair.
					if(thinkingOrderBoxCoroutine!=null)
					{
						StopCoroutine(thinkingOrderBoxCoroutine);
					}
					thinkingOrderBoxCoroutine = StartCoroutine(doThinkingAndshowOrder(customer));
				});
		});
	
	}

	public void patienceBarRatio(float time)
	{
		patienceBar.GetComponent<UnityEngine.UI.Image> ().fillAmount = time;
	}

	public void chairIsFree()
	{
		isFree = true;
		changeOrderITemName ();
		table.chairOccupy ();
		closeOrderBox ();
	}

	/// <summary>
	/// chairIsFree starts an animated close, and the LeanTween.cancel below stops that pulse so its
	/// completion callback never runs; the box and patience bar are hidden at once instead.
	/// </summary>
	public void resetChair()
	{
		chairIsFree ();
		if (thinkingOrderBoxCoroutine != null) {
			StopCoroutine (thinkingOrderBoxCoroutine);
		}
		LeanTween.cancel (orderBox);
		orderBox.SetActive (false);
		patienceBar.transform.parent.gameObject.SetActive (false);
		if (coinsChairHas != null) {
			coinsChairHas.GetComponent<GetCoinsClick> ().clickOnCoinsForGet ();
		}
	}
		

	IEnumerator doThinkingAndshowOrder(GameObject customer)
	{
		// Random.Range with int arguments excludes the maximum, so the think lasts 2, 3 or 4 whole
		// seconds.
		float randomWait = UnityEngine.Random.Range (2, 5);
		yield return new WaitForSeconds (randomWait);
		customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, sitNumber);
		orderBox.SetActive (true);
		SoundManager._instance.popDownSound (1);
		LeanTween.scale (orderBox, new Vector3(1.1f,1.1f,1.1f), 0.3f).setOnComplete(()=>
			{
				LeanTween.scale (orderBox, Vector3.one, 0.3f).setOnComplete(()=>
					{
						// Runs after the 0.6 second pulse. orderBoxItem needs at least as many
						// children as there are order items; slot i takes order item i's sprite
						// and name, and the chair is registered for serving before the order goes
						// to cooking.
						int orderItemNumber = customer.GetComponent<Customer>().orderListCustomer.Count;
						orderBoxItem.SetActive(true);
						table.tableManager.addChairOrderItemInList(this);
						for(int i = 0; i <orderItemNumber ; i++)
						{
							orderBoxItem.transform.GetChild(i).gameObject.SetActive(true);
							orderBoxItem.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = customer.GetComponent<Customer>().orderListCustomer[i].GetComponent<Item>().imagesToChange[1];
							orderBoxItem.transform.GetChild(i).GetComponent<Item>().nameOfItem = customer.GetComponent<Customer>().orderListCustomer[i].GetComponent<Item>().nameOfItem;
						}
						table.sendItemsToMAchineForCooking(customer.GetComponent<Customer>().orderListCustomer);
					});
			});
		// These two lines run straight after the pulse starts, not when it ends, so the patience
		// bar and the customer's wait begin while the box is still animating.
		patienceBar.transform.parent.gameObject.SetActive (true);
		customer.GetComponent<Customer> ().customerStartedWaiting ();
	}

	/// <summary>
	/// OrderNumber is the slot index chosen by the table manager; hiding that slot is what
	/// checkIfAllItemsGot counts.
	/// </summary>
	public void gotFood(GameObject item,int OrderNumber)
	{
		isGotFood = true;
		SoundManager._instance.itemThrowSound (1);
		orderBoxItem.transform.GetChild (OrderNumber).gameObject.SetActive (false);
		item.GetComponent<Item> ().itemsGot ();
		BitBenderGames.MobileTouchCamera.Instance.setDragMode (false);
		checkIfAllItemsGot ();
	}

	public void checkIfAllItemsGot()
	{
		// The order is done when every slot is inactive and an item was received. Example: with
		// slots 0 and 1 ordered, serving slot 0 leaves slot 1 active, and serving slot 1 completes
		// the order. With no children the loop is skipped and the order counts as done.
		bool allItemsGot = true;
		for(int i  =0 ;i<orderBoxItem.transform.childCount; i++)
		{
			if(orderBoxItem.transform.GetChild(i).gameObject.activeSelf==true || isGotFood == false)
			{
				allItemsGot = false;
				break;
			}
		}
		if(allItemsGot)
		{
			isGotFood = false;
			closeOrderBox ();
			table.tableManager.removechairFromListOfChairs (this);
			if(customerOnChair != null)
			{
				customerOnChair.GetComponent<Customer> ().customerHasEatenAll ();
			}
		}
	}

	public void closeOrderBox()
	{
		SoundManager._instance.popDownSound (1);
		LeanTween.scale (orderBox, new Vector3(1.1f,1.1f,1.1f), 0.3f).setOnComplete(()=>
			{
				LeanTween.scale (orderBox, Vector3.one, 0.3f).setOnComplete(()=>
					{
						orderBox.SetActive (false);
						orderBoxItem.SetActive (false);
						patienceBar.transform.parent.gameObject.SetActive (false);
						changeOrderITemName();
					});
			});
	}

	/// <summary>
	/// The clone is reparented to the table and its local scale is reset to one before the pulse.
	/// Storing it in coinsChairHas lets sitCustomer and resetChair collect it later.
	/// </summary>
	public void playPArticles(int reward)
	{
		GameObject coinsClone = Instantiate (coins, coinsPosition.transform.position, Quaternion.identity);
		coinsClone.transform.SetParent (table.transform);
		coinsClone.transform.localScale = Vector3.one;
		SoundManager._instance.coinsAddSound (1);
		coinsClone.SetActive (true);
		LeanTween.scale (coinsClone, new Vector3(1.1f,1.1f,1.1f), 0.2f).setOnComplete (()=>
			{
				LeanTween.scale (coinsClone, new Vector3(1,1,1), 0.2f);
			});
		coinsChairHas = coinsClone;
		coinsClone.GetComponent<GetCoinsClick> ().chair = this;
		coinsClone.GetComponent<GetCoinsClick> ().rewardOfCustomer = reward;
	}

	/// <summary>
	/// Renaming slots to Garbage keeps stale slots from matching tapped food in the table manager.
	/// </summary>
	public void changeOrderITemName()
	{
		for(int i =0 ;i<orderBoxItem.transform.childCount;i++)
		{
			orderBoxItem.transform.GetChild (i).GetComponent<Item> ().nameOfItem = "Garbage";
			orderBoxItem.transform.GetChild (i).gameObject.SetActive (false);
		}
	}


}
