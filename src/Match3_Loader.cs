/*
 * Runs the cafe-and-match-3 flow of one scene: it switches cameras and cafe UI between the cafe
 * and a match-3 level, handles pause, home and quit, and drives the cafe tutorial. Start claims
 * the static instance and calls LoadCafe, which fills the level labels and starts a timed
 * coroutine that swaps cameras, hides the loading screen, shows the level list, restarts the cafe
 * and may start the tutorial. PlayMatch3 loads the next saved level. Tutorial progress lives in
 * the "TutorialStep" PlayerPrefs key, which Tutorial_Ok_Clicked advances and StartTutorial reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class Match3_Loader : MonoBehaviour {

	/// <summary>
	/// Set in Start only while empty, so a later loader leaves the first one as instance but still
	/// runs its own LoadCafe.
	/// </summary>
	public static Match3_Loader instance;
	[SerializeField]
	private  GameObject LoadingScreen;
	[SerializeField]
	private  GameObject Match3_Cam;
	[SerializeField]
	private  GameObject Cafe;
	[SerializeField]
	private  GameObject Cafe_UI;
	[SerializeField]
	private  GameObject Match3_bg;
	[SerializeField]
	private  GameObject PauseDialog;
	[SerializeField]
	private  GameObject Cafe_cam;
	[SerializeField]
	private  GameObject PauseButton;
	[SerializeField]
	private  GameObject NextLevelDialog;

	[SerializeField]
	private  GraphicRaycaster Cafe_canvas;

	[SerializeField]
	private  Canvas Cafe_WorldSpace_canvas;

	[SerializeField]
	private  Text CurrentLevelNumber;

	[SerializeField]
	private  Text NextLevelNumber;



	// Use this for initialization
	void Start () {
	
		if (instance == null) {

			instance = this;	
		}

		LoadCafe ();
	
	}
		

	public void DisableTouch()
	{
		GameManager.instance.disableTouch ();
	}
	public void EnableTouch()
	{
		GameManager.instance.enableTouch ();
	}


	public void QuitGame()
	{
		PlayerPrefs.Save ();

		Application.Quit ();
	}


	public void TargetIsReached() //Hide Pause Button
	{
		PauseButton.SetActive (false);
	}

	//---- Pause Call ------

	public void PauseClicked()
	{
		ConsoliGSSUtills. showAd (3);

		ConsoliGSSUtills.logScreen ("Pause Game");

		PauseDialog.SetActive (true);

		DisableTouch ();

		// Time scale is set near zero rather than to zero, and ResumeClicked sets it back to 1.
		Time.timeScale = 0.0001f;
	
	}
	public void ResumeClicked()
	{
		Time.timeScale = 1;

		PauseDialog.SetActive (false);
	}
	//------ Pause Call --------
		
	public void TurnOnFieldCamera()
	{
		Match3_Cam.SetActive (true);

		Cafe_cam.SetActive (false);
	}
	public void ShowCafeUI()
	{
		Cafe_UI.SetActive (true);
	}
	public void ShowMatch3_bg()
	{
		Match3_bg.SetActive (true);
	}


	//------- Load Cafe Call -----
	public void LoadCafe()
	{
		GameManager.instance.machineManager.CanShowDialog = true;

		// Both labels show the saved level number plus one; with nothing saved the default 0 shows
		// "1", and a saved 4 shows "5".
		NextLevelNumber.text = (PlayerPrefs.GetInt (GameConstants.levelNumber, 0) + 1).ToString();

		CurrentLevelNumber.text = (PlayerPrefs.GetInt (GameConstants.levelNumber, 0) + 1).ToString();

		// The coroutine's first step is a 1.5 second wait, so the canvases enabled below are
		// already on when it continues.
		StartCoroutine (Load_Cafe_after_Loading ());


		Cafe_WorldSpace_canvas.enabled = true;

		Cafe_canvas.enabled = true;
	}



	IEnumerator Load_Cafe_after_Loading()
	{
		// Waits use scaled time: cameras swap after 1.5 seconds, and the loading screen hides one
		// second later.
		yield return new WaitForSeconds (1.5f);

		Match3_Cam.SetActive (false);

		Cafe_cam.SetActive (true);

		yield return new WaitForSeconds (1);

		LoadingScreen.SetActive (false);

		Cafe_UI.SetActive (true);

		UIAssistant.main.ShowPage ("LevelList");

		GameManager.instance.enableTouch ();

		// The cafe is restarted before the tutorial check runs.
		ResumeCafe ();

		AutoPlay_Tutorial ();
	}



	public void PlayMatch3()
	{
		// The counter persists across sessions and shows an ad on every second call: stored 0
		// becomes 1 with no ad, then 1 becomes 2, shows the ad and is stored as 0.
		int adCounter = PlayerPrefs.GetInt ("SelecrionCardAd", 0);

		adCounter++;
		if (adCounter == 2) {
		    adCounter = 0;
			ConsoliGSSUtills.logScreen ("Level Selction ad call");
			ConsoliGSSUtills.showAd (5);

		}
		PlayerPrefs.SetInt ("SelecrionCardAd", adCounter);

		StartCoroutine (Level_of_Match3_Dialog ());
	
	}
	IEnumerator Level_of_Match3_Dialog()
	{
		// Levels past 69 fall back to level 10: saved 69 gives 70 and loads 10, while saved 68
		// loads 69.
		if(PlayerPrefs.GetInt(GameConstants.levelNumber,0)+1 >69)
		{
			Level.LoadLevel(10);
		}
		else
		{
			Level.LoadLevel(PlayerPrefs.GetInt(GameConstants.levelNumber,0)+1);
	     }
		Cafe_UI.SetActive (false);

		PauseButton.SetActive (true);

		yield return new WaitForSeconds (1);

		GameManager.instance.machineManager.StopShowNextLevelCoroutine();


	}
	public void HomeClicked()
	{

		ConsoliGSSUtills.showAd (1);
	
		ConsoliGSSUtills.logScreen ("Back to Home Clicked");

		Time.timeScale = 1;

		// Time scale is global and survives scene loads, so it is reset here to keep a paused game
		// from carrying near-zero time into scene 0.
		SceneManager.LoadScene (0);
	}

	public void StopCafe()
	{
		Cafe_WorldSpace_canvas.enabled = false;

		Cafe_canvas.enabled = false; //disbable Cafe ui updates etc.

		GameManager.instance.stopCafe (); //disable Cafe UI
	}
	void ResumeCafe()
	{
		GameManager.instance.startNewLevelOfCafe ();
	}
	public void CloseLevelSelectedPopup()
	{
	   StartCoroutine (ShowLevelList_CafeUI ());
	}
	IEnumerator ShowLevelList_CafeUI()
	{
		UIAssistant.main.ShowPage ("LevelList");

		GameManager.instance.enableTouch ();

		yield return new WaitForSeconds (0.7f);

		Cafe_UI.SetActive (true);

	}

	void AutoPlay_Tutorial()
	{
		// Starts only when the stored step is below 1; after a one second wait, step 0, the
		// welcome text, is shown.
		if (PlayerPrefs.GetInt ("TutorialStep", 0) < 1) {		

			NextStepOfTutorial (1);
		
		} 

	}

	public void Tutorial_Ok_Clicked()
	{
		Time.timeScale = 1.0f;
		// Each confirmation advances the stored step by one and saves it at once.
		PlayerPrefs.SetInt ("TutorialStep", PlayerPrefs.GetInt ("TutorialStep", 0) + 1);
		PlayerPrefs.Save ();
		Tutorial.instance.HideDialog ();
	}
	public void NextStepOfTutorial(float _time)
	{
		// If a tutorial dialog is still showing, it is confirmed first, which advances the stored
		// step before the coroutine reads it.
		if (Tutorial.instance.Tutorial_BG.activeSelf) {
			Tutorial_Ok_Clicked ();
		}
		StartCoroutine (Next_Step(_time));
	}
	IEnumerator Next_Step(float _time)
	{
		yield return new WaitForSeconds (_time);


		// The step is read after the wait, so a confirmation made during the wait is picked up.
		StartTutorial (PlayerPrefs.GetInt ("TutorialStep", 0));


	}
		

	void StartTutorial(int Step)
	{
		// Only steps 0 to 5 show text; any other value does nothing. Step 0 disables the tutorial
		// buttons and step 4 enables them again.
		switch (Step) {
		case 0:
			Tutorial.instance.DisableButtons ();
			Tutorial.instance.typeWordOnDialogueOfCharacter ("Welcome to the Cafe. Earn coins by playing Match-3 and expand your Bakery business.",0,true);
			break;

		case 1:
			// Steps 1 and 2 move the cafe camera to the same fixed position.
			Cafe_cam.transform.position = new Vector3 (-134.68f, -86f, -44.46f);
			Tutorial.instance.typeWordOnDialogueOfCharacter ("Once the Customers have placed the order the makers will start generating orders automatically.",0,true);
			break;

		case 2:
			Cafe_cam.transform.position = new Vector3 (-134.68f, -86f, -44.46f);
			Tutorial.instance.typeWordOnDialogueOfCharacter ("Once the Order is completed you can serve it by tapping that item",0,true);
			break;
		case 3:		
			Tutorial.instance.typeWordOnDialogueOfCharacter ("Collect coins once the customer is gone.",0,true);
			break;

		case 4:
		   Tutorial.instance.EnableButtons();
		   Tutorial.instance.typeWordOnDialogueOfCharacter ("Click on play button in the bottom right corner to Play match 3 game",0,true);
			break;

		case 5:		
			Tutorial.instance.typeWordOnDialogueOfCharacter ("You can buy decorations by cliking them.",0,true);
			break;
		}
	}

	/// <summary>
	/// Shows the next level dialog.
	/// </summary>
	public void ShowNextLevelDilaog(){
		NextLevelDialog.SetActive(true);
	}
	/// <summary>
	/// Hides the next level dialog.
	/// </summary>
	public void HideNextLevelDilaog(){
		NextLevelDialog.SetActive(false);
		// Closing the next-level dialog also brings back the cafe UI and re-enables touch.
		ShowCafeUI();
		EnableTouch();
	}
}
