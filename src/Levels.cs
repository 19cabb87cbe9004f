/*
 * Drives one level button on the select screen. It shows the level as locked, current or completed
 * from per-level PlayerPrefs flags and saved stars. On click it stores that level's settings in
 * PlayerPrefs and asks LevelManager to show the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class Levels : MonoBehaviour
{
    [Header("Managers")]
    public LevelManager levelManager;
    [Header("GameObjects")]
    public GameObject starParent;
    public GameObject text;
    [Header("Variables")]
    public int levelNumber;
    public int levelTime;
    public int stars;
    public int totalCustomers;
    public int targetCustomers;
    public int numberForGiveData;
    public int envoirmentEffect;
    public float valueOfScroll;
    public int timeOfcustomer;
    public int numberOfItemsToUnlockByThisLevel;
    public int []indexesOfUnlockingItem;
    public int numberOfMachineItemsToUnlockByThisLevel;
    public int []indexesOfUnlockingMachineItem;
    [Header("UI Stuff")]
    public Sprite star;
    public Image[] starsImage;
    public Sprite completeLevelStone;
    public Sprite unlockLevelStone;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void playAnimations()
    {
        // Marks level 1 as unlocked on every call, so the first level is always playable.
        PlayerPrefs.SetInt(GameConstants.levelNumber+1,1);

        if(PlayerPrefs.GetInt(GameConstants.levelNumber+levelNumber,0)==1)
        {
            text.SetActive(true);
            // starsImage needs at least as many entries as the saved star count.
            int savedStars = PlayerPrefs.GetInt(GameConstants.levelStar +levelNumber, 0);
            starParent.SetActive(true);
            for (int j = 0; j < savedStars; j++)
            {
                starsImage[j].sprite=star;
            }
            // The parentheses make this addition numeric, so level 3 checks LevelNumber4. If the
            // next level is still locked, this is the newest unlocked level and is shown red and
            // animated; otherwise it is shown blue as completed.
            if(PlayerPrefs.GetInt(GameConstants.levelNumber+(levelNumber+1),0)!=1)
            {
                transform.GetComponent<Animation>().Play();
                text.GetComponent<Text>().color=Color.red;
                transform.GetComponent<Image>().sprite=unlockLevelStone;
            }
            else
            {
                text.GetComponent<Text>().color=Color.blue;
                transform.GetComponent<Image>().sprite=completeLevelStone;
            }
            transform.GetComponent<Button>().enabled=true;
        }
        else
        {
          
            text.SetActive(false);
            text.GetComponent<Text>().color=Color.gray;
            starParent.SetActive(false);
        }
        text.GetComponent<Text>().text=levelNumber.ToString();
        // AddListener keeps any earlier listeners, so each call to playAnimations adds one more
        // selectLevel run per click.
        transform.GetComponent<Button>().onClick.AddListener(selectLevel);
        
    }

    public void selectLevel()
    {
        SoundManager._instance.buttonSound(1f);
        // LevelManager.startNextLevel later reads this value as its array index.
        PlayerPrefs.SetInt(GameConstants.levelNumber, levelNumber);
        PlayerPrefs.SetInt(GameConstants.timerOfLEvel, levelTime);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTimeOfCustomer, timeOfcustomer);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTargetCustomers, targetCustomers);    
        PlayerPrefs.SetInt(GameConstants.selectedLevelTotalCustomers, totalCustomers);   
        
        PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlock+levelNumber, numberOfItemsToUnlockByThisLevel);
        // The loop bound is the count field, so indexesOfUnlockingItem must hold at least that
        // many entries.
        for (int i = 0; i < numberOfItemsToUnlockByThisLevel; i++)
        {
            PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlockIndex+levelNumber+i, indexesOfUnlockingItem[i]);
        }
        levelManager.LoadingScreen();
    }
}
