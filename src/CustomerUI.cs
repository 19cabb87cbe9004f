/*
 * Holds a UI manager reference, customer counts and two text labels, set in the inspector, for
 * showing customers entered against the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour {

	[Header("Managers")]
	public UiManager uiManager;


	[Header("Variables")]
	public int totalCustomers;
	public int customerEnter;


	[Header("UI Stuff")]
	public Text customerEnterText;
	public Text customerTotalText;

	// Use this for initialization
	void Start () {
		
	}

	public void setTotalcustomers(int customers){		

	}

	public void updateCustomer(int number){

	}
}
