using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FarmCashier{
	/// <summary>
	/// Handles the refresh-time and candy power-ups, their confirm dialog and the coin shop;
	/// powerUpNumber picks what OK does: 1 refresh, 2 candy, 3 open shop.
	/// </summary>
	public class PowerUp : MonoBehaviour {
		public static PowerUp _instance;

		public Customer customer;

		public int costOfRefreshTime;
		public int costOfCandy;

		public GameObject[] robotPositions;
		public Sprite[] candyImages;
		public ParticleSystem particles;

		public GameObject dialogue;

		public Text priceText;
		public Text totalText;

		public int powerUpNumber;

		public GameObject shop;
		public bool isUsed;

		// Use this for initialization
		void Start () {
			
		}

		void Awake(){

			if (_instance == null) {
				_instance = this;
			}
		}

		public void refreshTime(){
			//check if player has enough money to buy the item;
			int totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);


			totalText.text = "You Have <color=blue>" + totalCoins.ToString () + "</color> coins";

			// The price check reads saved coins from PlayerPrefs, while the purchase itself checks
			// the profile's "seed" value.
			if (costOfRefreshTime <= totalCoins) {

				priceText.text = "You can refresh the time of customer with this power up by <color=blue>" + costOfRefreshTime.ToString () + " </color> Coins. Do you Want use this?";


				// Once the power-up was used in this scene, or the robot dialog flag is 1, a waiting
				// customer is refreshed straight away without confirming.
				if (isUsed || PlayerPrefs.GetInt (GameConstants.isRobotDialogueShown, 0) == 1) {
					if (customer.isCustomerWaiting) {
						robotRefreshTime ();
					}
				} 

				powerUpNumber = 1;

			} else {
				//not enough coin
			
				priceText.text = "You don't have enough coins. Do you want to get more coins?";

				powerUpNumber = 3;

				dialogue.transform.parent.gameObject.SetActive (true);
				dialogue.SetActive (true);


				// Pauses only after the open animation finishes; LeanTween is assumed to keep
				// running while timeScale is 0 so closing can still animate.
				LeanTween.scale (dialogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
			}

			//check if power up is already used and show tutorial again
			if (isUsed == false) {
				isUsed = true;

				dialogue.transform.parent.gameObject.SetActive (true);
				dialogue.SetActive (true);

				LeanTween.scale (dialogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
			}

			//sound


			SoundManager._instance.buttonSound (1);
		

		}

		public void stopGame(){
			Time.timeScale = 0;
		}


		//time from customer from candy
		public void stopTime(){
			//check if player has enough money to buy the item;
			int totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);

			if (costOfCandy <= totalCoins) {

				priceText.text = "You can stop the time of customer with this power up by " + costOfCandy.ToString () + " Coins. Do you Want use this?";

				if (PlayerPrefs.GetInt (GameConstants.isCandyDialogueShown, 0) == 1) {
					if (customer.isCustomerWaiting) {
						candyStopTime ();
					}
				} 

				powerUpNumber = 2;

			} else {
				priceText.text = "You don't have enough coins. Do you want to get more coins?";
				powerUpNumber = 3;

				dialogue.transform.parent.gameObject.SetActive (true);
				dialogue.SetActive (true);
				LeanTween.scale (dialogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
			}

			// The candy dialog is shown the first time only; its OK does what the branch above
			// chose, candy (2) or the shop (3).
			if (PlayerPrefs.GetInt (GameConstants.isCandyDialogueShown, 0) == 0) {
				PlayerPrefs.SetInt (GameConstants.isCandyDialogueShown, 1);

				dialogue.transform.parent.gameObject.SetActive (true);
				dialogue.SetActive (true);
				LeanTween.scale (dialogue, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
			}

			SoundManager._instance.buttonSound (1);
		}

		public void clickOnOK(){


			SoundManager._instance.buttonSound (1);


			// Resumes time before any tween, so the closing animations play.
			Time.timeScale = 1;
			LeanTween.cancel (dialogue);
			if (powerUpNumber == 1) {
				//check if player has enough money to buy the item;
				int totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);

				if (costOfRefreshTime <= totalCoins) {
					if (customer.isCustomerWaiting) {
						robotRefreshTime ();
					}

				} 
				runGame ();

			} else if (powerUpNumber == 2) {

				//check if player has enough money to buy the item;
				int totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);

				if (costOfCandy <= totalCoins) {
					if (customer.isCustomerWaiting) {
						candyStopTime ();
					}

				} 
				runGame ();
			} else if (powerUpNumber == 3) {

				shop.transform.parent.gameObject.SetActive (true);
				// Shrinks the dialog and opens the shop only after that finishes, then pauses
				// again.
				LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (
					() => {
						dialogue.SetActive (false);
						shop.SetActive (true);
						LeanTween.scale (shop, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (stopGame);
					}
				);


			} else {
				runGame ();
			}

		}

		public void clickOnNotOk(){
			Time.timeScale = 1;
			LeanTween.cancel (dialogue);

			LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (runGame);

		}

		public void runGame(){
			LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (
				() => {
					dialogue.transform.parent.gameObject.SetActive (false);
					dialogue.SetActive (false);
				}
			);
		}

		public void robotRefreshTime(){
			//play robot animation
			transform.GetComponent<Animation> ().Play ();




			// Deducts the cost only when the profile holds enough seed; otherwise it opens the
			// store and blocks touches.
			if (ProfileAssistant.main.local_profile ["seed"] >= costOfRefreshTime) {
				//buy work
				ProfileAssistant.main.local_profile ["seed"] -= costOfRefreshTime;
				ItemCounter.RefreshAll ();


			} else {
				UIAssistant.main.ShowPage ("Store");
				GameManager.instance.disableTouch ();
			}
		}

		public void candyStopTime(){

			Animation candyAnimation = transform.GetChild (1).GetComponent<Animation> ();
			candyAnimation.Play();

			if (ProfileAssistant.main.local_profile ["seed"] >= costOfCandy) {
				//buy work
				ProfileAssistant.main.local_profile ["seed"] -= costOfCandy;
				ItemCounter.RefreshAll ();				

			} else {
				UIAssistant.main.ShowPage ("Store");
				GameManager.instance.disableTouch ();
			}

			StartCoroutine (changeImageOfCandy ());

		}

		IEnumerator changeImageOfCandy(){

			// Runs 29 waits of 0.08 s, about 2.3 s, choosing a random candy index each step.
			int time = 30;
			float delay = 0.08f;

			while (true) {
				int randomImages = Random.Range (0, candyImages.Length);

				time--;
				if (time == 0) {
					break;
				}

				yield return new WaitForSeconds (delay);
			}

		}

		public void clickOnCrossButtonOfShop(){
			Time.timeScale = 1;
			LeanTween.cancel (shop);
			SoundManager._instance.buttonSound (1);

		
				// Shrinks the dialog object, not the shop, before hiding the shop.
				LeanTween.scale (dialogue, new Vector3 (0.3f, 0.3f, 0.3f), 0.3f).setOnComplete (
					() => {
						shop.transform.parent.gameObject.SetActive (false);
						shop.SetActive (false);
					}
				);
			

		}


		// Update is called once per frame
		void Update () {
			
		}


	}
}
