/*
 * Drives the main menu screen. Its button handlers open and close the about, consent and exit
 * dialogs, play a shared click sound, open links and load scene index 1 to start play. Start shows
 * the banner, Escape hides it and opens the exit dialog, and clickOnPlayOn reverses both, so the
 * banner and the exit dialog are kept in opposite states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject LoadingScreen;
    public GameObject consentDialog;
    public AudioSource Music ,ButtonSound;
    public GameObject exitDialogue;
    [SerializeField]
    GameObject AboutUsDialog;
    /// <summary>
    /// Every handler that calls this needs ButtonSound assigned in the Inspector, or it throws
    /// before doing its own work.
    /// </summary>
    private void ButtonClickedSound()
    {

        ButtonSound.Play();
    }

    void Start()
    {
        ConsoliGSSUtills.showBanner();
    }

    public void PlayClicked()
    {
       
        ButtonClickedSound();
        ConsoliGSSUtills.hideBanner();
        // The loading screen is turned on just before scene index 1 loads; that load replaces this
        // scene, so nothing here turns the screen off again.
        LoadingScreen.SetActive(true);
        SceneManager.LoadScene(1);
    }
    IEnumerator LoadGame()
    {

        LoadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(1);
    }

    public void clickOnLeaderBoardButton()
    {
    }

    public void clickOnAchievementButton()
    {
    }

    public void AboutUsClicked()
    {
        ButtonClickedSound();
        AboutUsDialog.SetActive(true);
    }
    public void closeAboutUs()
    {
        ButtonClickedSound();
        AboutUsDialog.SetActive(false);
    }
    public void clickOnLinkButtons(string link)
    {
        
        ButtonClickedSound();
        // The click sound starts before OpenURL hands the link to the platform, which may take
        // focus away from the app.
        Application.OpenURL(link);


    }

    IEnumerator doOffObjects(GameObject button)
    {
        yield return new WaitForSeconds(0.3f);

        button.SetActive(false);

    }
    public void showConsentDialog()
    {
        ButtonClickedSound();
     

            consentDialog.SetActive(true);
        

    }
    void Update()
    {


        // GetKeyDown is true only on the frame the key goes down, so the calls run once a press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape hides the banner before the exit dialog appears; clickOnPlayOn shows the
            // banner again when the dialog is closed.
            ConsoliGSSUtills.showAd(0);
            ConsoliGSSUtills.logScreen("Exit Ad Shown");
            ConsoliGSSUtills.logScreen("Banner hide, exit dialogue shown");
            ConsoliGSSUtills.hideBanner();
            exitDialogue.SetActive(true);

        }
    }

    public void clickOnMoreApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void clickOnPlayOn()
    {
        ButtonClickedSound();

        exitDialogue.SetActive(false);
        ConsoliGSSUtills.logScreen("BAnner shown, exit dialogue hide");
        ConsoliGSSUtills.showBanner();


    }
    /// <summary>
    /// Application.Quit has no effect in the Editor; it only closes a built player.
    /// </summary>
    public void clickOnQuitButton()
    {
        Application.Quit();
    }
}
