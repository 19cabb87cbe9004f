/*
 * Seats a customer on a bench. It marks the bench taken, walks the customer to a destination
 * point, then parents the customer under the bench and starts its wait. benchIsFree releases the
 * bench again.
 */
using UnityEngine;

public class Bench : MonoBehaviour {

	[Header("Manager")]
	public BenchManager benchManager;

	[Header("GameObject")]
	public GameObject customerDestinition;

	[Header("Other Variables")]
	public bool isFree;
	public float timeToReach;
	public float timeToLeave;
	public int benchDirectionNumber;

	public void sitCustomer(GameObject customer)
	{
		isFree = false;
		customer.GetComponent<Customer> ().bench = this;
		Debug.Log (customer.name + this.name);
		customer.GetComponent<Animator> ().SetInteger (GameConstants.stateOfPlayer, benchDirectionNumber);
		// The customer keeps the walking state from benchDirectionNumber for timeToReach seconds.
		// Only on arrival is it flagged as waiting and snapped to the bench's own position rather
		// than the destination point.
		LeanTween.move (customer, customerDestinition.transform.position, timeToReach).setOnComplete (()=>
			{
				customer.GetComponent<Customer>().isSeatedOnBench = true;
				customer.GetComponent<Customer>().isSeatedOnTable = false;
				customer.GetComponent<Customer>().isCustomerWaiting = true;
				customer.transform.SetParent(this.transform);
				customer.transform.SetAsFirstSibling();
				customer.transform.position = this.transform.position;
				customer.GetComponent<Animator>().SetInteger(GameConstants.stateOfPlayer,GameConstants.sitBack);
				customer.GetComponent<Customer>().customerStartedWaiting();
			});
	}

	public void benchIsFree()
	{
		Debug.Log ("Yes");
		isFree = true;
	}
}
