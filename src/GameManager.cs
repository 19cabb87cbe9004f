/*
 * Runs a restaurant level. LevelManager fills the level fields and calls startLevel, which unlocks
 * items, passes totals to the UI and patience time to CustomerManager, then starts a coroutine
 * that prepares an order and sends a customer at random intervals. Customers report back through
 * the reward, served and timed-out methods. Each departure increments customerLeave, and once it
 * reaches totalCustomers the sending loop restarts with its counters reset. Most other methods
 * forward a call to a single manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BitBenderGames;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    [Header("Managers")]
    public TableManager tableManager;
    public CustomerManager customerManager;
    public BenchManager benchManager;
    public ItemManager itemManager;
    public UiManager uiManager;
    public MobileTouchCamera mobileTouchCamra;
    public MachineManager machineManager;
    public UnlockingItemManager unlockItemManager;
    public LevelManager levelManager;
    public Trash trash;
    [Header("GameObjects")]
    public GameObject rateDialogue;
    public GameObject zoomInImage;
    public GameObject playButton;
    public new Camera camera;
    [Header("Other Variables")]
    public string[] textToType;
    public List<GameObject> orderList = new List<GameObject>();
    public int totalCustomers;
    public int targetCustomers;
    public int customersCount;
    public int serveCustomers;
    public int customerLeave;
    public int [] unlockItemIdexNumbers;
    public int unlockItemNumberLength;
    public int unlockMachineItemNumberLength;
    public int[] unlockMachineItemIdexNumbers;
    public int levelNumber;
    public int earnedCoins;
    public int timeOfCustomer;
    public int timeOfLevel;
    bool pauseGameCheck;
    public float temp;
    public float msc;
    public float fps;
    public Animation adButton;
    
    public bool isLevelCleared;
    int nextMachineOrdersSent;
    private void Awake()
    {
        // Only the first GameManager to wake becomes instance. A later one keeps running but
        // cannot be reached through instance.
        if(instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
    }

    public void stopCafe()
    {
        // Sets the pause flag that customersSend checks: the loop keeps counting customers but
        // stops sending them. Every customer and machine is then reset.
        pauseGameCheck=true;
        customerManager.resetCustomers();
        machineManager.resetMachines();
    }
    public void startNewLevelOfCafe()
    {
        pauseGameCheck=false;
        SoundManager._instance.buttonSound(1f);
        levelManager.startNextLevel();
    }
    public void tapOnItemForServe(GameObject item)
    {
        tableManager.tapOnItemForServing(item);
    }
    public void trashItem(GameObject item)
    {
        trash.trashObject(item);
    }
    public void startLevel()
    {
        // A saved flag of 1 unlocks everything. Otherwise only the index lists that
        // LevelManager.startNextLevel copied in are applied, so those arrays must be set before
        // this call.
        if(PlayerPrefs.GetInt(GameConstants.isunlockAll,0)==1)
        {
            unlockAllITems();
        }
        else
        {
            unlockItemManager.thingAvailableOfLevel(unlockItemIdexNumbers);
            unlockItemManager.itemsAvailableOnLevel(unlockMachineItemIdexNumbers);
        }
        unlockItemManager.unlockItemsWhichAreUnlocked();

        uiManager.setTotalCustomers(totalCustomers);
        customerManager.setTimeOfCustomer(timeOfCustomer);
        startGame();
    }

    public void PlayMatch3()
    {
        SceneManager.LoadScene("Match3");
    }

    public void unlockAllITems()
    {
        unlockItemManager.unlockAllThings();
    }

    public void enableTouch()
    {
        mobileTouchCamra.enabled=true;
    }
    public void disableTouch()
    {
        resetCamera();
        mobileTouchCamra.enabled=false;
    }

    public void startGame()
    {
        uiManager.setTimerOfLevel(timeOfLevel);
        enableTouch();
        startSendingCustomers();

    }
    public void sendItemsToMAchineForCooking(List<GameObject> orderListCustomer)
    {

       
        machineManager.sendItemsToMAchineForCooking(orderListCustomer);
    }

    public void startSendingCustomers()
    {
        // Resetting both counters lets commonThingsOnGameComplete start a fresh wave:
        // customersSend counts from zero again, and customerLeave counts the new departures.
        customersCount=0;
        customerLeave = 0;
        StartCoroutine(customersSend());
       
        
    }

    public bool anyTableFree()
    {
       return tableManager.isAnyTableFree();
    }

    public int whichTableIsFree()
    {
        return tableManager.tableIsFree;
    }
    public bool anyBenchFree() {
        return benchManager.isAnyBenchFree();
    }
    public void playerReachedOnTable(int tableNumber,GameObject customer)
    {
        tableManager.playerReachedOnTable(tableNumber, customer);
    }
    public void playerReachedOnBench(GameObject customer)
    {
        benchManager.playerReachedOnBench(customer);
    }
    public void prepareOrder(bool isNextMAchineOrderLoad)
    {
        orderList = itemManager.prepareOrder(isNextMAchineOrderLoad);
    }
    IEnumerator customersSend()
    {
        int randomWait=0;
        while (customersCount < totalCustomers)
        {
            // Integer Random.Range excludes its upper bound, so the first wait is always 0 seconds
            // and each later wait is 5 to 9 seconds.
            if (customersCount < 1)
            {
                randomWait = Random.Range(0,1);
            }
            else
            {
                randomWait = Random.Range(5,10);
            }
            // At most two orders per GameManager use partially locked items; their customers count
            // in customerLeave when they leave, as the others do.
            int nextMachineOrder=Random.Range(0,2);
            // Range(0,2) returns 0 or 1, so each customer has an even chance of a partially locked
            // order until the cap is reached.
            if(nextMachineOrder==1 && nextMachineOrdersSent<2)
            {
                nextMachineOrdersSent ++;
                prepareOrder(true);
            }
            else
            {
                prepareOrder(false);
            }
            // The order is prepared before the wait and sent after it. While the game is paused
            // the prepared order is dropped, but customersCount still advances, so paused
            // customers still count toward totalCustomers.
            yield return new WaitForSeconds(randomWait);
            if(!pauseGameCheck)
            {
                customerManager.sendAvailabeCustomer(orderList);
                uiManager.updateCustomerCounter(customersCount);
            }
            customersCount++;
        }

    }

    public void giveRewardToCustomer(int reward)
    {
        uiManager.addCoins(reward);
        // Tutorial steps below 4 advance on each reward. In customerGoneSendNext, steps below 5
        // advance on each served customer.
        if (PlayerPrefs.GetInt("TutorialStep", 0) < 4)
            Match3_Loader.instance.NextStepOfTutorial(1f);

    }

    public void customerGoneSendNext()
    {
        if (PlayerPrefs.GetInt("TutorialStep", 0) < 5)
            Match3_Loader.instance.NextStepOfTutorial(1f);

        // A served customer also counts as a departure, so customerLeave covers both served and
        // timed-out customers.
        serveCustomers++;
        customerTimeOutAndLeave();
    } 

    public void customerTimeOutAndLeave()
    {
        customerLeave++;
        // Each departure starts its own 2-second check, and only a check that finds customerLeave
        // at or above totalCustomers restarts sending. With totalCustomers 5, the check started by
        // the fifth departure restarts the wave.
        StartCoroutine(commonThingsOnGameComplete(2));
    }

    public void callRateDialogue()
    {
        SoundManager._instance.popUpSound(1f);
        // Shown only while the saved flag is 0. The like and dislike buttons set it to 1; not now
        // leaves it unchanged, so the dialogue can appear again.
        if(PlayerPrefs.GetInt("callRateDialogue",0)==0)
        {
            rateDialogue.transform.parent.gameObject.SetActive(true);
            rateDialogue.SetActive(true);
            // Game time freezes only after the scale-in has finished.
            LeanTween.scale(rateDialogue,Vector3.one,0.3f).setOnComplete(()=>
            {
                Time.timeScale=0;
            });
        }
    }

    public void clickOnLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue",1);
        commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
    }

    public void clickOnDontLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue",1);
        commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
    }

    public void clickOnNotNow()
    {
        commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
    }
    public void commonThingsOnRateDialogue(string text)
    {
    
        Time.timeScale=1;
        SoundManager._instance.buttonSound(1f);
        // Cancelling the tween first stops a scale-in that is still running from firing its
        // callback and setting timeScale back to 0 after it was restored above.
        LeanTween.cancel(rateDialogue);
        LeanTween.scale(rateDialogue,new Vector3(0.5f,0.5f,0.5f),0.3f).setOnComplete(()=>{rateDialogue.SetActive(false);});
    }


    IEnumerator commonThingsOnGameComplete(int time)
    {
        yield return new WaitForSeconds(time);

        if (customerLeave >= totalCustomers){
        startSendingCustomers();
        }
    }
    /// <summary>
    /// Repeats without end. Each cycle draws a wait of 10 to 19 seconds, uses it for both the
    /// hidden phase and the shown phase, then starts a new copy of itself.
    /// </summary>
    IEnumerator playAnimationOfAdButton()
    {
        int randTime=Random.Range(10,20);
        yield return new WaitForSeconds(randTime);
        adButton.transform.GetChild(0).gameObject.SetActive(false);
        adButton.Stop();
        yield return new WaitForSeconds(randTime);
        adButton.Play();
        adButton.transform.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(playAnimationOfAdButton());
    }

    public void clickOnAdButton()
    {
        SoundManager._instance.buttonSound(1f);
    }

    void Update()
    {
        
    }

    public void resetCamera() {
    }

    IEnumerator OffTutorial()
    {
       yield return new WaitForSeconds(6f);
       
    }
   
}
