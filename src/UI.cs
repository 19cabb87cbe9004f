using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Attached to UI in First Scene and used as a Singleton
/// </summary>
public class UI : MonoBehaviour {
    public static UI _instance;//Instance in the frist scene of 'UI'
    public UiManager uiManager;
    public GameObject pauseDailogue;
    public Image[] soundAndMusicImages;
    public Sprite[] soundAndMusicSprites;

    private void Start()
    {

    }
        
    private void Awake()
    {
        // Only the first copy to wake becomes the instance; later copies leave it unchanged and
        // are not destroyed.
        if (_instance == null)
        {
            _instance = this;
        }
    }
}
