/*
 * Shows customer progress in two labels, the served count followed by a slash and the total; the
 * first instance to run Awake becomes the static _instance that other code writes through.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerCount : MonoBehaviour {

	public static CustomerCount _instance;

	public Text totalCustomer;
	public Text customerCount;

	void Awake(){
		if(_instance == null){
			_instance = this;
		}
	}

	public void assignTotalCustomer(int totalCutomerFromGameManager){
		totalCustomer.text = totalCutomerFromGameManager.ToString();
	}

	public void assignCustomerCount(int customerCounter){
		customerCount.text = customerCounter.ToString () + "/";
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
