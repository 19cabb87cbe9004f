/*
 * Runs the shop screen. Start reads the coin total and the bought-product flags from PlayerPrefs
 * to set up the label and buttons, and each buy button sends its product id to GSSInAppPurchases
 * with this object as the callback target. PurchaseSuccessful then grants whatever was bought. A
 * rewarded-video handler is subscribed in Start and removed in OnDestroy; it adds 20 coins only
 * when clickOnGetFreeCoins has set GameConstants.checkForWatchVideo to "ShopCheck". The coin total
 * lives only in PlayerPrefs under GameConstants.totalCoins, and the text label just shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GameAnalyticsSDK;

public class Shop : MonoBehaviour, IGSSInAppPurchases
{
    [Header("GameObject")]
    public GameManager gameManager;
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton;

    [Header("UI Stuff")]
    public Text coinsText;


    void Start()
    {
        // The event is static and outlives this object, so the matching unsubscribe in OnDestroy
        // keeps a destroyed Shop from being called.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;
        int total = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = total.ToString();

        // A flag of 0 means not yet bought. Any other value greys the button and disables its
        // Button component, so it stays visible but can't be clicked.
        if(PlayerPrefs.GetInt(GameConstants.isunlockAll,0)==0)
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }


        if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
        }
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
    }

    public void clickonUnlockAllButton()
    {
        SoundManager._instance.buttonSound(1f);
        GSSInAppPurchases.PurchaseItem(GameConstants.unlockEverything, this);
    }

    public void clickonBuySmallPackButton()
    {
        SoundManager._instance.buttonSound(1f);
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf300, this);
    }
    public void clickonBuyMediumPackButton()
    {
        SoundManager._instance.buttonSound(1f);
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1000, this);
    }

    public void clickonBuyLargePackButton()
    {
        SoundManager._instance.buttonSound(1f);
        GSSInAppPurchases.PurchaseItem(GameConstants.coinPackOf1500, this);
    }

    public void clickOnRemoveAdsButton()
    {
        SoundManager._instance.buttonSound(1f);
        GSSInAppPurchases.PurchaseItem(GameConstants.removeAds, this);
    }

    public void clickOnGetFreeCoins()
    {
        // The shared flag marks this request as the shop's, so the handler can tell it apart from
        // other requests that raise the same static completion event.
        GameConstants.checkForWatchVideo = "ShopCheck";
        SoundManager._instance.buttonSound(1f);
        Debug.Log("Reward Given after watch Video");
        ConsoliGSSUtills.showRewardedVideo();

    }

    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");
        // Example: 150 saved coins become 170, which is saved and shown at once, without the
        // counting animation that addCoins uses.
        if (GameConstants.checkForWatchVideo == "ShopCheck")
        {
            int total = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            total= total +  20;
            PlayerPrefs.SetInt(GameConstants.totalCoins, total);
            coinsText.text = total.ToString();
            SoundManager._instance.coinsAddSound(1f);
            Debug.Log("Reward Given "  + total);
        }
    }

    public void addCoins(int coins)
    {
        // The new total is saved before the animation starts, so the stored value is already
        // correct if the Shop is destroyed while it is still counting.
        int total = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        total = total + coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, total);
        StartCoroutine(countCoins(total));

    }

    public void showCoins()
    {
        int total = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = total.ToString();
    }

    /// <summary>
    /// Flashes random numbers below the final total every 0.1 s for about two seconds, then writes
    /// the exact total. With an int range the maximum is excluded, and a total of 0 gives 0 on each
    /// tick.
    /// </summary>
    IEnumerator countCoins(int coins)
    {
        float time = 2f;
        while (true)
        {
            int randomCoins = Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager._instance.coinsAddSound(1f);
            time -= 0.1f;

            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }

        coinsText.text = coins.ToString();

    }
    /// <summary>
    /// sku is compared with each GameConstants product id in turn, and an unknown sku changes
    /// nothing. Coin packs go through addCoins. The two unlock products set a PlayerPrefs flag to 1
    /// and grey their button the same way Start does.
    /// </summary>
    public void PurchaseSuccessful(string sku)
    {
        if (sku.Equals(GameConstants.unlockEverything))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);

            // gameManager may be unassigned; the flag is still saved above, so the unlock is not
            // lost.
            if(gameManager != null)
            {
                gameManager.unlockAllITems();
            }
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }
        else if (sku.Equals(GameConstants.coinPackOf300))
        {
            addCoins(300);
        }
        else if (sku.Equals(GameConstants.coinPackOf1000))
        {
            addCoins(1000);
        }
        else if (sku.Equals(GameConstants.coinPackOf1500))
        {
            addCoins(1500);
        }
        else if (sku.Equals(GameConstants.removeAds))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;

        }
    }
    public void PurchaseFailed(string sku)
    {
        
    }
    public void PurchaseCanceled(string sku)
    {
        
    }



}
