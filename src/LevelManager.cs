/*
 * Reads the saved level choice, copies that level's settings into GameManager and starts it. It
 * also runs the level-select screen: it refreshes every level button and plays a timed loading
 * sequence before changing scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LevelManager : MonoBehaviour
{
    public GameManager gameManager;
    [Header("GameObjects")]
    public GameObject loadingScreen;
    public GameObject pizza;
    public Transform pizzaPosition;
    public Text loadingText;
    [Header("Scripts")]
    public Levels[] level;
    

    [Header("Other Variables")]
    public bool isPressed;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void playAnimationsOfLevel()
    {
        for (int i = 0; i < level.Length; i++)
        {
            level[i].playAnimations();
        }
    }

    public void startNextLevel()
    {
       
        // Uses the saved LevelNumber value directly as the array index, defaulting to entry 0; it
        // must be below level.Length.
        int i=PlayerPrefs.GetInt(GameConstants.levelNumber,0);
        gameManager.levelNumber = level[i].levelNumber;
        gameManager.timeOfCustomer=level[i].timeOfcustomer;

        gameManager.totalCustomers = level[i].totalCustomers;
        gameManager.targetCustomers = level[i].targetCustomers;
        gameManager.timeOfLevel = level[i].levelTime;
        gameManager.unlockItemNumberLength=level[i].numberOfItemsToUnlockByThisLevel;
        // Arrays are sized from the count fields, so each level's index array must hold at least
        // that many entries. A count of 0 gives an empty array, and no item is unlocked from that
        // list.
        gameManager.unlockItemIdexNumbers=new int[gameManager.unlockItemNumberLength];
        for (int j = 0; j < level[i].numberOfItemsToUnlockByThisLevel; j++)
        {
            gameManager.unlockItemIdexNumbers[j]=level[i].indexesOfUnlockingItem[j];
        }

        gameManager.unlockMachineItemNumberLength=level[i].numberOfMachineItemsToUnlockByThisLevel;
        gameManager.unlockMachineItemIdexNumbers=new int[gameManager.unlockMachineItemNumberLength];
        for (int j = 0; j < level[i].numberOfMachineItemsToUnlockByThisLevel; j++)
        {
            gameManager.unlockMachineItemIdexNumbers[j]=level[i].indexesOfUnlockingMachineItem[j];
        }


        gameManager.startLevel();


    }
    public void LoadingScreen()
    {
        // isPressed makes repeated taps start only one loading sequence.
        if (!isPressed)
        {
            isPressed = true;
            loadingScreen.SetActive(true);
            StartCoroutine(startLoading());
        }
    }
    IEnumerator startLoading()
    {
        yield return new WaitForSeconds(2f);
        int counter = 0;
        SoundManager._instance.popDownSound(1f);
        LeanTween.move(pizza, pizzaPosition.position, 0.3f).setOnComplete(() =>{pizza.GetComponent<Animation>().Play();});

        // Four passes of five 0.2-second steps give 4 seconds of animated text. Counting the first
        // 2-second wait, the scene loads about 6 seconds after the tap.
        while (true)
        {
            if (counter < 4)
            {
                loadingText.text = "Loading";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading.";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading..";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading...";
                yield return new WaitForSeconds(0.2f);
                loadingText.text = "Loading....";
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                break;
            }

            counter++;
        }
        // Loads by build index 1, so the scene order in the build settings decides which scene
        // opens.
        SceneManager.LoadScene(1);
    }
}
