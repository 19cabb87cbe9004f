/*
 * Shows the level target screen using the game manager's values and pauses play while it is open.
 * It starts the game when play is pressed, and it also adds coins to the local profile.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour {

	[Header("Managers")]
	public GameManager gameManager;

	[Header("GameObjects")]
	public GameObject targetScreen;

	[Header("UI Stuff")]
	public Text levelTextNumber;
	public Text totalCustomerText;
	public Text targetCustomerText;
	public Text totalTimeText;
	public Timer timer;
	public Coins coins;
	public CustomerUI customerUI;

	public void addCoins(int coinsForAdd)
	{
		// Coins are added to the profile's seed entry, then ItemCounter.RefreshAll is called.
		ProfileAssistant.main.local_profile["seed"]+=coinsForAdd;
		ItemCounter.RefreshAll();
	}

	public void setTotalCustomers(int customers)
	{
	}

	public void timeEndOfLevel()
	{
	}

	public void setTimerOfLevel(int timeOfLevel)
	{
	}

	public void updateCustomerCounter(int number)
	{
	}

	public void showTargetScreen()
	{
		levelTextNumber.text = gameManager.levelNumber.ToString();
		totalCustomerText.text = gameManager.totalCustomers.ToString();
		targetCustomerText.text = gameManager.targetCustomers.ToString ();
		totalTimeText.text = gameManager.timeOfLevel.ToString ();
		SoundManager._instance.popDownSound (1);
		targetScreen.transform.parent.gameObject.SetActive (true);
		targetScreen.SetActive (true);
		// Time is paused only once the scale-in finishes.
		LeanTween.scale (targetScreen, Vector3.one, 0.3f).setOnComplete(()=>
			{
				Time.timeScale =0;
			});
	}


	public void clickOnPlayButton()
	{
		Time.timeScale = 1;
		SoundManager._instance.buttonSound (1);
		SoundManager._instance.popUpSound (1);
		// Cancelling the scale-in stops its callback from pausing time again after play is
		// pressed.
		LeanTween.cancel (targetScreen);
		LeanTween.scale (targetScreen, new Vector3(0.3f,0.3f,0.3f), 0.3f).setOnComplete(()=>
			{
				targetScreen.transform.parent.gameObject.SetActive (false);
				targetScreen.SetActive (false);
				gameManager.startGame ();
			});
	}

	public void clickOnHomeButton()
	{
		// Time.timeScale is global and survives scene loads, so it is reset before returning to
		// scene 0.
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	public int totalCustomers()
	{
		return 0;
	}
	public void stopTimeOfLevel()
	{
	}

	public void levelTimeUp()
	{
	}


}
