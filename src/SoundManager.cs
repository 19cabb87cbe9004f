using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Scene-persistent audio hub; gameplay scripts reach it through the static _instance and every
/// play method is gated on the sound setting.
/// </summary>
public class SoundManager : MonoBehaviour {

	[Header("Managers")]
	public static SoundManager _instance;

	[Header("Audio Sources")]
	public AudioSource soundAudioSource;

	[Header("Tracks")]
	public AudioClip[] gamePlayMusic;
	public AudioClip mainMenuMusic;
	public AudioClip levelSelectionMusic;

	[Header("Game Complete Sounds")]
	public AudioClip[] levelComplete;
	public AudioClip[] levelFail;

	[Header("Pop Ups")]
	public AudioClip[] popUp;
	public AudioClip[] popDown;

	[Header("UI Sounds")]
	public AudioClip[] buttons;
	public AudioClip[] coinsAdd;
	public AudioClip coinsCount;
	public AudioClip coinsThrough;
	public AudioClip[] coinsSubtract;
	public AudioClip[] clock;
	public AudioClip[] customerEnter;
	public AudioClip[] customerLeave;
	public AudioClip[] sparckels;

	[Header("Game Play Sounds")]
	public AudioClip itemCook;
	public AudioClip itemBurnt;
	public AudioClip[] trash;
	public AudioClip itemPick;
	public AudioClip boiling;
	public AudioClip frying;
	public AudioClip[] itemPlaced;
	public AudioClip itemTap;
	public AudioClip[] itemUnlock;
	public AudioClip wrongPick;
	public AudioClip pouring;
	public AudioClip ovenDoorOpen;
	public AudioClip ovenDoorClose;
	public AudioClip oven;
	public AudioClip saucePouring;
	public AudioClip itemThrow;
	public AudioClip truck;
	public AudioClip typing;
	public AudioClip calculator;

	float MusicVolume;
	float SFXVolume;

	void Awake()
	{
		// Only the first instance registers and is kept by DontDestroyOnLoad; a second copy in a
		// reloaded scene is destroyed.
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	
		DontDestroyOnLoad(gameObject);

		// Volumes are cached here; after AudioAssistant changes them, UpdateVolume must be called
		// again or sounds keep the old level.
		UpdateVolume();
	}

	/// <summary>
	/// Copies music and effect volume from AudioAssistant.main, which must exist before this Awake
	/// runs.
	/// </summary>
	public void UpdateVolume()
	{
		MusicVolume = AudioAssistant.main.musicVolume;
		SFXVolume = AudioAssistant.main.sfxVolume;
	}

	/// <summary>
	/// Reads the music flag, defaulting to 1 (on) when the key was never saved.
	/// </summary>
	public void playMusic()
	{
		if(PlayerPrefs.GetInt(GameConstants.musicStatus,1)==1)				//1 if sound is on or 0 if is off
		{
		}
	}

	/// <summary>
	/// Every play method below ignores its volume argument and uses the cached SFXVolume instead,
	/// so callers passing 1 get the player's setting.
	/// </summary>
	public void levelCompleteSound(float volume)
	{
		// The sound flag defaults to 1, so sound is on until the player turns it off.
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			// Random.Range with ints excludes the upper bound, so i is 0 to Length-1; an empty
			// array makes it 0 and the index throws.
			int i = Random.Range (0, levelComplete.Length);
			soundAudioSource.PlayOneShot (levelComplete [i], SFXVolume);
		}
	}

	public void levelFailSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, levelFail.Length);
			soundAudioSource.PlayOneShot (levelFail [i],SFXVolume);
		}
	}

	public void popUpSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, popUp.Length);
			soundAudioSource.PlayOneShot (popUp [i], SFXVolume);
		}
	}

	public void popDownSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, popDown.Length);
			soundAudioSource.PlayOneShot (popDown [i], SFXVolume);
		}
	}

	public void buttonSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, buttons.Length);
			soundAudioSource.PlayOneShot (buttons [i], SFXVolume);
		}
	}

	public void coinsAddSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, coinsAdd.Length);
			soundAudioSource.PlayOneShot (coinsAdd [i], SFXVolume);
		}
	}

	public void coinsSubtractSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, coinsSubtract.Length);
			soundAudioSource.PlayOneShot (coinsSubtract [i], SFXVolume);
		}
	}

	public void clockSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, clock.Length);
			soundAudioSource.PlayOneShot (clock [i], SFXVolume);
		}
	}

	public void customerEnterSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, customerEnter.Length);
			soundAudioSource.PlayOneShot (customerEnter [i], SFXVolume);
		}
	}

	public void customerLeaveSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, customerLeave.Length);
			soundAudioSource.PlayOneShot (customerLeave [i], SFXVolume);
		}
	}

	/// <summary>
	/// Single clip, so no random pick; a null clip here is passed straight to PlayOneShot.
	/// </summary>
	public void coinsCountSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(coinsCount, SFXVolume);
		}
	}

	public void sparcklesSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, sparckels.Length);
			soundAudioSource.PlayOneShot (sparckels [i], SFXVolume);
		}
	}

	public void itemCookSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(itemCook,SFXVolume);
		}
	}

	public void itemBurntSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(itemBurnt,SFXVolume);
		}
	}

	public void itemPickSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(itemPick,SFXVolume);
		}
	}

	public void itemUnlockSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, itemUnlock.Length);
			soundAudioSource.PlayOneShot (itemUnlock [i], SFXVolume);
		}
	}

	public void itemTapSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(itemTap,SFXVolume);
		}
	}

	public void trashSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, trash.Length);
			soundAudioSource.PlayOneShot (trash [i], SFXVolume);
		}
	}

	public void wrongPickSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(wrongPick,SFXVolume);
		}
	}

	public void pouringSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(pouring,SFXVolume);
		}
	}

	public void ovenDoorOpenSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(ovenDoorOpen,SFXVolume);
		}
	}

	public void ovenDoorCloseSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(ovenDoorClose,SFXVolume);
		}
	}

	public void ovenSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(oven,SFXVolume);
		}
	}

	public void saucePouringSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(saucePouring,SFXVolume);
		}
	}

	public void itemThrowSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(itemThrow,SFXVolume);
		}
	}

	public void itemPlacedSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)				//1 if sound is on or 0 if is off
		{
			int i = Random.Range (0, itemPlaced.Length);
			soundAudioSource.PlayOneShot (itemPlaced [i], SFXVolume);
		}
	}

	public void truckSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(truck,SFXVolume);
		}
	}

	public void fryingSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(frying,SFXVolume);
		}
	}

	public void boilingSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(boiling,SFXVolume);
		}
	}

	public void coinsThroughSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(coinsThrough,SFXVolume);
		}
	}


	public void typingSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(typing,SFXVolume);
		}
	}

	public void calculatorSound(float volume)
	{
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1)							//1 if sound is on or 0 if is off
		{
			soundAudioSource.PlayOneShot(calculator,SFXVolume);
		}
	}

}
