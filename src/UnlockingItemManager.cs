/*
 * Runs the dialog for buying locked machines with the coin count stored in
 * ProfileAssistant.main.local_profile["seed"], and opens or restores machines for each level.
 * popInDialogueOfUnlockItem records the price and sets okStatus to 1 when the player can afford it
 * or 2 when they can't. clickOnOkButton then either unlocks the selected item and takes the coins,
 * or opens the Store page. Unlock state is kept in PlayerPrefs under the item GameObject's name
 * plus "ItemUnlocked" or "ItemAvailabletoUnlock", so those names must be unique and must not
 * change. selectedItemName must be set before the dialog opens, as
 * UnlokingItem.clickOnLockToUnlockItem does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using GameAnalyticsSDK;
public class UnlockingItemManager : MonoBehaviour
{
    public GameManager gameManager;
    [Header("GameObjects")]
    public GameObject[] objectsToUnlock;
    public GameObject unlockItemDialogue;
    public GameObject selectedItemName;
    public GameObject shopDialogue;


    [Header("UI Stuff")]
    public Text priceText;
    public Text totalPriceText;
    public Text UnlockingText;

    [Header("Other Variables")]
    public Image[] itemsImages;
    public int okStatus;
    public int totalCoins;
    public int itemPrice;




    /// <summary>
    /// totalCoins is a snapshot taken here; clickOnOkButton subtracts the price from this copy and
    /// does not read the profile again.
    /// </summary>
    public void popInDialogueOfUnlockItem(int priceOfItem)
    {
        SoundManager._instance.popDownSound(1f);
        totalCoins = ProfileAssistant.main.local_profile["seed"];
        Debug.Log(totalCoins + " are total Coins from unlock item");
        itemPrice = priceOfItem;
        // The loop runs over the selected item's sprites, so itemsImages needs at least that many
        // slots; any extra slots keep whatever they showed before.
        for (int i = 0; i < selectedItemName.GetComponent<UnlokingItem>().itemImages.Length; i++)
        {

            itemsImages[i].sprite = selectedItemName.GetComponent<UnlokingItem>().itemImages[i];
            itemsImages[i].gameObject.SetActive(true);
        }

        totalPriceText.text = totalCoins.ToString();


        // Example: a price of 500 with exactly 500 coins gives okStatus 1, because equal counts as
        // affordable; with 499 coins it gives 2.
        if (itemPrice <= totalCoins)
        {
            priceText.text = "You can unlock this machine by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock it?";
            okStatus = 1;

        }
        else
        {
            priceText.text = "You can unlock this machine by <color=blue>" + itemPrice + "</color> coins. You don't have enough coins, do you want to get coins?";
            okStatus = 2;
        }


        unlockItemDialogue.SetActive(true);


    }

    public void clickOnOkButton()
    {
        if (okStatus == 1)
        {
            gameManager.enableTouch();
            for (int j = 0; j < objectsToUnlock.Length; j++)
            {


                // Items are matched by GameObject name, and the first entry with the selected
                // object's name is unlocked. Example: 800 coins and a price of 500 store 300.
                if (objectsToUnlock[j].name == selectedItemName.name)
                {
                    objectsToUnlock[j].GetComponent<UnlokingItem>().unlockItem();
                    int total = totalCoins - itemPrice;
                    ProfileAssistant.main.local_profile["seed"] = total;
                    ItemCounter.RefreshAll();
                    totalPriceText.text = total.ToString();
                    break;
                }
            }
        }
        else if (okStatus == 2)
        {
            UIAssistant.main.ShowPage("Store");
        }
        // Every path, including an okStatus other than 1 or 2, ends by closing the dialog and
        // setting timeScale back to 1.
        popOutDialogue();
    }


    public void showShop()
    {
        UIAssistant.main.ShowPage("Store");
        GameManager.instance.disableTouch();
        popOutDialogue();
    }



    public void clickOnNotNowButton()
    {
        // Touch is turned back on here because clickOnLockToUnlockItem turned it off before
        // opening the dialog.
        gameManager.enableTouch();
        okStatus = 1;
        popOutDialogue();
    }

    void popOutDialogue()
    {
        Time.timeScale = 1f;
        SoundManager._instance.buttonSound(1f);
        SoundManager._instance.popUpSound(1f);
        unlockItemDialogue.SetActive(false);
    }

    /// <summary>
    /// Rebuilds state from PlayerPrefs. Bought items get their unlocked state applied, items marked
    /// only as available have their GameObject turned on, and all other items are left as they are.
    /// </summary>
    public void unlockItemsWhichAreUnlocked()
    {

        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemUnlocked", 0) == 1)
            {
                objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
            }
            else if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemAvailabletoUnlock", 0) == 1)
            {
                objectsToUnlock[i].gameObject.SetActive(true);
            }
        }

    }


    public void unlockAllThings()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {         
               objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
        }
    }

    /// <summary>
    /// Each value in indexesOfThings indexes objectsToUnlock and must be in range. Items that
    /// unlock automatically go through unlockItem for free. Any other item not yet bought is marked
    /// available in PlayerPrefs, has its machine's items fully unlocked, and gets its first child
    /// turned on.
    /// </summary>
    public void thingAvailableOfLevel(int[] indexesOfThings)
    {
        for (int i = 0; i < indexesOfThings.Length; i++)
        {
            if(objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().isUnlockAutometically)
            {

                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().unlockItem();
            }
            else
            {

            if (PlayerPrefs.GetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemAvailabletoUnlock", 1);
                for (int j = 0; j < objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items.Length; j++)
                {
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items[j].isLocked = false;
                    objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items[j].isPartialyLocked = false;
                }
                objectsToUnlock[indexesOfThings[i]].transform.GetChild(0).gameObject.SetActive(true);


            }
            }
        }


    }


    /// <summary>
    /// Marks every item of each listed machine as partly locked; nothing is saved to PlayerPrefs.
    /// </summary>
    public void itemsAvailableOnLevel(int[] indexesOfThings)
    {

        for (int i = 0; i < indexesOfThings.Length; i++)
        {
         
            Debug.Log("val2 : " + objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items.Length);
            Debug.Log("val1 : " + indexesOfThings.Length);
            for (int j = 0; j < objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items.Length; j++)
            {
                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().scriptToExcute.GetComponent<Machines>().items[j].isPartialyLocked = true;
            }


        }


    }

    public void clickOnCrossButtonOfShop()
    {
        gameManager.enableTouch();
        SoundManager._instance.buttonSound(1f);
        SoundManager._instance.popUpSound(1f);
        // Shrinks the shop to 0.3 scale over 0.3 s and only then hides it and its parent, so it is
        // left at that scale.
        LeanTween.scale(shopDialogue, new Vector3(0.3f, 0.3f, 0.3f), 0.3f).setOnComplete(() =>
        {
            shopDialogue.SetActive(false);
            shopDialogue.transform.parent.gameObject.SetActive(false);
        });

    }


    public void showInformativeDialogue(int levelNumberForUnlockMachine,Transform _pos)
    {
        // While the label is showing, further taps are ignored, so only one three-second message
        // runs at a time. Before it shows, the label is moved under the tapped transform.
        if(UnlockingText.gameObject.activeSelf == false)
        {
            UnlockingText.transform.SetParent(_pos);
            UnlockingText.text = "Unlocks at Lvl " + levelNumberForUnlockMachine.ToString();
            StartCoroutine(ShowInfoText());
        }
      
    }
    IEnumerator ShowInfoText()
    {
        UnlockingText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        UnlockingText.gameObject.SetActive(false);

    }
    void Update()
    {

    }
}
