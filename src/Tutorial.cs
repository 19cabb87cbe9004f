/*
 * Types tutorial dialog text one character at a time; when the text is done it almost freezes game
 * time and shows the OK button. The first Tutorial to wake becomes the static instance, and later
 * ones don't replace it. HideDialog stops the typing and hides the background and the button, but
 * it leaves timeScale as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;




public class Tutorial : MonoBehaviour
{

    public static Tutorial instance;
    public GameObject Tutorial_BG;
    public GameObject Ok_Button;
    public Text textOfCharecter;
    public Button[] Buttons;

    public void EnableButtons()
    {
        foreach (Button button in Buttons)
        {
            button.gameObject.SetActive(true);
        }
    }
    public void DisableButtons()
    {
        foreach (Button button in Buttons)
        {
            button.gameObject.SetActive(false);
        }
    }

    public void HideDialog()
    {
        StopAllCoroutines();
        Tutorial_BG.SetActive(false);
        Ok_Button.SetActive(false);

    }

    void Start()
    {
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }


    void OnDestroy()
    {
    }

    public void typeWordOnDialogueOfCharacter(string text, int bgNumber = 0, bool shouldBGactive = true)
    {
        Tutorial_BG.SetActive(true);
        // Stopping first lets a new line replace one that is still being typed, instead of two
        // coroutines writing to the same Text.
        StopAllCoroutines();
        StartCoroutine(typeText(text));

    }

    IEnumerator typeText(string textOfCharacter)
    {

        textOfCharecter.enabled = true;
        string temp = string.Empty;
        textOfCharecter.text = string.Empty;
        char[] textToType = textOfCharacter.ToCharArray();
        for (int i = 0; i < textToType.Length; i++)
        {
            temp = temp + textToType[i];
            textOfCharecter.text = temp;
            yield return new WaitForSeconds(0.01f);
        }

        // With timeScale at 0.0001, scaled waits and movement almost stop without fully freezing.
        // This lasts until something sets timeScale back to 1, which
        // UnlockingItemManager.popOutDialogue does.
        Time.timeScale = 0.0001f;

        Ok_Button.SetActive(true);
    }
}
