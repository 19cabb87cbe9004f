/*
 * Acts as the lock over one machine. A tap opens the purchase dialog through UnlockingItemManager
 * when PlayerPrefs marks the item available and not yet unlocked; otherwise it shows the level the
 * machine unlocks at. unlockItem and itemHasBeenUnlocked both end in commonThings, which unlocks
 * the linked Machines component and its items, shows the machine, hides this lock and starts
 * cooking. Only unlockItem saves the flag, plays the sound and runs the scale animation.
 */
using UnityEngine.UI;
using UnityEngine;
using GameAnalyticsSDK;
public class UnlokingItem : MonoBehaviour
{
    [Header("Manager")]
    public UnlockingItemManager unlockingItemManager;
    [Header("GameObjects")]
    public GameObject objectToUnlock;
    public GameObject scriptToExcute;
    public GameObject particles;


    [Header("Other Variables")]
    public int itemOfPrice;
    public int levelNumberForUnlockMachine;
    public bool isUnlockAutometically;
    public bool isAlreadyAvaliable;
    public Sprite[] itemImages;
    void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(clickOnLockToUnlockItem);
    }


    public void unlockItem()
    {
        Debug.Log("Item Unlocked");
        // Only the first unlock saves the flag and animates; the tutorial check below runs on
        // every call.
        if(PlayerPrefs.GetInt(transform.name + "ItemUnlocked", 0) == 0)
        {
            // commonThings sets objectToUnlock's scale to one and turns the particles off. The
            // tween then grows it to 1.1 and back and turns the particles on.
            commonThings();
            SoundManager._instance.itemUnlockSound(1f);
            PlayerPrefs.SetInt(transform.name + "ItemUnlocked", 1);

            LeanTween.scale(objectToUnlock, new Vector3(1.1f, 1.1f, 1.1f), 0.5f).setOnComplete(() => {

                LeanTween.scale(objectToUnlock, Vector3.one, 0.3f);
                particles.SetActive(true);
            });

        }
       
        {
           
            // While the tutorial is below step 6, each call passes 1 to NextStepOfTutorial,
            // whether or not this call did the unlock.
            if (PlayerPrefs.GetInt("TutorialStep", 0) < 6)
            {
                Match3_Loader.instance.NextStepOfTutorial(1f);

            }
                

        }


    }






    public void clickOnLockToUnlockItem()
    {
     
        if (PlayerPrefs.GetInt(transform.name + "ItemAvailabletoUnlock", 0) == 1 && PlayerPrefs.GetInt(transform.name + "ItemUnlocked", 0) == 0)
        {
            
           
                unlockingItemManager.gameManager.disableTouch();
                SoundManager._instance.buttonSound(1f);
                unlockingItemManager.selectedItemName = transform.gameObject;
                unlockingItemManager.popInDialogueOfUnlockItem(itemOfPrice);
            
        }
        else
        {
            unlockingItemManager.showInformativeDialogue(levelNumberForUnlockMachine, transform);

        }




    }


    public void itemHasBeenUnlocked()
    {
        commonThings();
    }




    public void commonThings()
    {
        for (int i = 0; i < scriptToExcute.GetComponent<Machines>().items.Length; i++)
        {
            scriptToExcute.GetComponent<Machines>().items[i].isLocked = false;
            scriptToExcute.GetComponent<Machines>().items[i].isPartialyLocked = false;
        }
        scriptToExcute.GetComponent<Machines>().isLocked = false;
        objectToUnlock.SetActive(true);
        // Once this lock object is turned off, its button stops receiving taps.
        transform.gameObject.SetActive(false);
        objectToUnlock.transform.localScale = Vector3.one;
        particles.SetActive(false);
        scriptToExcute.GetComponent<Machines>().startCooking();
    }

}
