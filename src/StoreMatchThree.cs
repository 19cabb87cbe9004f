/*
 * Grants coins from two sources: coin-pack in-app purchases made through GSSInAppPurchases, and
 * completed rewarded videos. Both go through RewardCoins, which plays the coin effects, waits 2.5
 * seconds, then adds the amount to the profile's "seed" entry and saves the inventory.
 */
using UnityEngine;
using System.Collections;

public class StoreMatchThree : MonoBehaviour,IGSSInAppPurchases {

	public StoreMatchThree ()
	{}

	// Use this for initialization
	void Start ()
	{
		// Subscribed in Start and removed in OnDestroy, so a destroyed store no longer receives
		// the event.
		ConsoliAds.onRewardedVideoAdCompletedEvent += rewardToUser;
	}

	void OnDestroy ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardToUser;
	}


	public void clickOnCoins (string id)
	{


		ConsoliGSSUtills. logScreen ("Coins Call for purchase "+ id);

		GSSInAppPurchases.PurchaseItem (id,this);
	}

	//------------ IAP

	public void PurchaseSuccessful (string sku)
	{
		// Each known SKU maps to a fixed coin amount; any other SKU grants nothing.
		if(sku.Equals ("com.ids.bakery.shop.building.story.match3.20coins"))
		{			
			StartCoroutine(RewardCoins(50));
		}
		else if(sku.Equals ("com.ids.bakery.shop.building.story.match3.50coins"))
		{
			StartCoroutine(RewardCoins(150));
		}
		else if(sku.Equals ("com.ids.bakery.shop.building.story.match3.100coins"))
		{			
			StartCoroutine(RewardCoins(350));
		}
		else if(sku.Equals ("com.ids.bakery.shop.building.story.match3.500coins"))
		{			
			StartCoroutine(RewardCoins(800));
		}



	}


	IEnumerator RewardCoins(int TotalCoins)
	{
		Debug.Log("Rewarding Coins");
		// coins 
		SoundManager._instance.coinsAddSound (1);

		BezierAnimationHandler.instance.InstantiateBezierFromCanvas(new Vector3(0,0,0),TotalCoins);
		yield return new WaitForSeconds (2.5f);
		// sound
		SoundManager._instance.coinsCountSound (1);
		// Coins are added only after the wait. A coroutine stops when its object is destroyed, so
		// destroying the store during the wait leaves the coins unadded.
		ProfileAssistant.main.local_profile ["seed"] += TotalCoins;

		ItemCounter.RefreshAll ();
		ProfileAssistant.main.SaveUserInventory ();


	}



	//UI 


	public void WatchVideoClicked()
	{
			ConsoliGSSUtills.showRewardedVideo ();

	}

	void rewardToUser()
	{
	    // A completed rewarded video grants 5 coins.
	    StartCoroutine (RewardCoins (5));
	}

	public void PurchaseFailed (string sku)
	{
	}
}
