/*
 * Shows the level-complete and level-failed dialogs, saves progress in PlayerPrefs and animates
 * the coin and score counters. levelCompleted and levelFailed record unlocks, stars and a
 * consecutive-failure count, scale the dialog in over 0.3 seconds, and then start the counter
 * coroutines. countTotalCoins also advances the ad and rating counters. The button handlers set
 * Time.timeScale back to 1 before loading a scene, because the failure path freezes time 7 seconds
 * after its score count. The rewarded-video handler is subscribed in Start and removed in
 * OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("GameObjects")]
    public GameObject levelCompleteDialogue;
    public GameObject levelFailDialogue;
    public GameObject[] blinkingStars;
    public GameObject WatchVedioButton;

    //Stars Images
    [Header("UI Stuff")]
    public Image[] starImages;
    public Text[] levelText;
    public Text[] totalCoinsText;
    public Text[] scoreText;
    public Text[] customersText;
    [Header("Particles")]
    public ParticleSystem starsParticles;

	void Start ()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;

	}

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
    }

    public void levelCompleted(int stars)
    {
       // Level 30 gets no next-level unlock; for example, finishing level 4 sets the key for level
       // 5 to 1.
       if(gameManager != null && gameManager.levelNumber != 30)
      {
        PlayerPrefs.SetInt(GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
      }

      SoundManager._instance.levelCompleteSound(1);
      // The stored star count is only raised: a 2-star replay of a 3-star level keeps 3.
      if (gameManager!= null && stars > PlayerPrefs.GetInt(GameConstants.levelStar + gameManager.levelNumber, 0))
        {
         PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, stars);
        }

      levelText[0].text = "Level " + gameManager.levelNumber + " Completed";
      customersText[0].text = " ";
      levelCompleteDialogue.transform.parent.gameObject.SetActive(true);
      levelCompleteDialogue.SetActive(true);
      LeanTween.scale(levelCompleteDialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(() =>
      {
          StartCoroutine (animateAndShowStars (stars));
          StartCoroutine(countTotalCoins());
      });

      // Completing a level resets the failure streak that levelFailed increments.
      PlayerPrefs.SetInt("LevelFailedConsegtive",0);
    }

    /// <summary>
    /// Reveals one star image every half second; stars must not exceed starImages.Length.
    /// </summary>
    IEnumerator animateAndShowStars(int stars)
    {
        for (int i = 0; i < stars; i++)
        {
            yield return new WaitForSeconds(0.5f);
            SoundManager._instance.sparcklesSound(0.5f);
            starImages[i].enabled = true;
            starImages[i].GetComponent<Animation>().Play();
        }
    }

    public void levelFailed()
    {
      customersText[1].text = string.Empty;
      levelText[1].text = "Level " + gameManager.levelNumber + " Failed";
      SoundManager._instance.levelFailSound(1);
      if (gameManager != null)
        {
         // Writes back the stored value, so the key exists (0 if never set) without changing an
         // earlier record.
         PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, PlayerPrefs.GetInt(GameConstants.levelStar + gameManager.levelNumber, 0));
        }
      levelFailDialogue.transform.parent.gameObject.SetActive(true);
      levelFailDialogue.SetActive(true);
      LeanTween.scale(levelFailDialogue, new Vector3(1.0f, 1.0f, 1.0f), 0.3f).setOnComplete(() =>
      {
          StartCoroutine (countTotalCoins ());
          StartCoroutine(countTotalScore());
      });
    int consequtiveCounter = PlayerPrefs.GetInt("LevelFailedConsegtive", 0);
    // Counts the failures since the last completed level.
    consequtiveCounter = consequtiveCounter + 1;
    PlayerPrefs.SetInt("LevelFailedConsegtive",consequtiveCounter);

    }

    /// <summary>
    /// Shows random values below the real total every 0.05 seconds while counter falls from 1.0 in
    /// steps of 0.05, about 20 frames. It then shows the real total and the served/total customer
    /// count.
    /// </summary>
    IEnumerator countTotalCoins()
    {
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        float counter = 1.0f;
        while (true)
        {
            SoundManager._instance.coinsCountSound(0.5f);
            int randomNumber = UnityEngine.Random.Range(0, coins);
            totalCoinsText[0].text = randomNumber.ToString();
            totalCoinsText[1].text = randomNumber.ToString();
            counter -= 0.05f;
            if (counter <= 0)
            {
                    break;
            }

            yield return new WaitForSeconds(0.05f);
        }
                    callAd();
                    totalCoinsText[0].text = coins.ToString();
                    totalCoinsText[1].text = coins.ToString();
                    SoundManager._instance.sparcklesSound(1f);
                    customersText[0].text = gameManager.serveCustomers.ToString()+"/"+gameManager.totalCustomers.ToString();
                    customersText[1].text = gameManager.serveCustomers.ToString()+"/"+gameManager.totalCustomers.ToString();
                    callRatingDialogue();

    }

    /// <summary>
    /// Same flicker for the score, skipped when the score is 0 or less; it then schedules stopGame,
    /// which is reached only from levelFailed.
    /// </summary>
    IEnumerator countTotalScore()
    {
        int score = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        Debug.Log("Total Score"+score);

    float counter = 1.0f;
      if (score>0)
      {
            while (true)
                {
                    SoundManager._instance.coinsCountSound(0.3f);
                    int randomNumber = UnityEngine.Random.Range(0, score);
                    scoreText[1].text = randomNumber.ToString();
                    counter -= 0.05f;

                    if (counter <= 0)
                    {

                            break;
                    }
                    yield return new WaitForSeconds(0.05f);
                }
      }
            scoreText[1].text = score.ToString();

            StartCoroutine(stopGame(7));
    }

    /// <summary>
    /// Shows the rate dialog when the stored counter reads 5 and then stores 1; otherwise it
    /// increments the counter. Starting from 0, the sixth call shows it, and every fifth call after
    /// that.
    /// </summary>
    public void callRatingDialogue()
    {

      int dialogueCounter = PlayerPrefs.GetInt(GameConstants.dialogueCounter, 0);
      if(dialogueCounter == 5)
      {

        gameManager.callRateDialogue();
        dialogueCounter = 0;
        PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter);

      }

      dialogueCounter = dialogueCounter + 1;
      PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter);


    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the 7 seconds pass before the freeze; timeScale 0 then
    /// holds until commonThings sets it back to 1.
    /// </summary>
    IEnumerator stopGame(int wait)
    {
        yield return new WaitForSeconds(wait);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Starting from the default 1, the stored value goes 2, 1, 2 and so on, because reading 2
    /// resets it to 0 before the increment.
    /// </summary>
    public void callAd()
    {
        int adCounter = PlayerPrefs.GetInt("AdCounter", 1);
        if(adCounter == 2)
        {
          adCounter = 0;
        }
        adCounter = adCounter + 1;
        PlayerPrefs.SetInt("AdCounter", adCounter);

    }

    /// <summary>
    /// Reloads scene 1; the home and next buttons both load scene 0 and differ only in the
    /// shouldLevelScreenActive value (0 or 1).
    /// </summary>
    public void clickOnReplay()
    {
        SoundManager._instance.buttonSound(1);
        commonThings("Replay Button Clicked From Game Complete");
        Application.LoadLevel(1);
    }

    public void clickOnHome()
    {
        SoundManager._instance.buttonSound(1);
        commonThings("Home Button Clicked From Game Complete");
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);
        Application.LoadLevel(0);
    }

    public void clickOnNext()
    {
        commonThings("Next Button Clicked From Game Complete");
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Sets the shared tag that giveRewardOnVideo checks before granting coins.
    /// </summary>
    public void clickOnWatch()
    {
      GameConstants.checkForWatchVideo = "GameComplete";
      SoundManager._instance.buttonSound(1);
      ConsoliGSSUtills.showRewardedVideo();
    }

    public void calickOnSkipLevelWatchVedio()
    {
      SoundManager._instance.buttonSound(1);
    }

    /// <summary>
    /// Sets Time.timeScale back to 1 because stopGame may have set it to 0 before a button is
    /// pressed.
    /// </summary>
    public void commonThings(string text)
    {
        Time.timeScale = 1;
        SoundManager._instance.buttonSound(1);
    }

    /// <summary>
    /// Grants coins only when the tag set by clickOnWatch is present; for example, 100 stored coins
    /// become 120 and both coin texts show 120.
    /// </summary>
    public void giveRewardOnVideo()
    {
      Debug.Log("In Game Complete giveRewardOnVideo");
      if (GameConstants.checkForWatchVideo == "GameComplete") {
        Debug.Log("In Game Complete Watch Video");
        int reward = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        reward = reward + 20;
        PlayerPrefs.SetInt(GameConstants.totalCoins, reward);
        totalCoinsText[0].text = reward.ToString();
        totalCoinsText[1].text = reward.ToString();
        SoundManager._instance.coinsCountSound(1);
        Debug.Log(reward+" are total coins");
      }
    }
}
