using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Singleton-style coin counter; earnCoins counts coins gained this session, totalCoins mirrors the
/// saved total in PlayerPrefs.
/// </summary>
public class Coins : MonoBehaviour {

	public static Coins _instance;
	public int totalCoins;
	public int earnCoins;

	public Animation coinsAnimation;
	public ParticleSystem coinsParticles;

	void Awake(){
		if(_instance == null){
			_instance = this;
		}
	}

	// Use this for initialization
	void Start () {

		totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		transform.GetChild (0).GetComponent<Text> ().text = totalCoins.ToString ();


		// Overwrites the saved total just written, so the label starts at zero and shows only this
		// session's coins.
		transform.GetChild (0).GetComponent<Text> ().text = "0";
	}

	public void addCoins(int coins){

		SoundManager._instance.coinsAddSound (1);

		earnCoins = earnCoins +  coins;

		// Reloads the saved total before adding, so the stored value is the base, not the field.
		totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		totalCoins = totalCoins + coins;

		coinsParticles.gameObject.SetActive (true);
		coinsParticles.Play ();

		PlayerPrefs.SetInt (GameConstants.totalCoins, totalCoins);

		showCoins ();

	}

	public void SubtractCoins(int coins){

		SoundManager._instance.coinsSubtractSound (1);

		totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);


		// The saved total always drops by the cost; session coins drop too when the cost fits in
		// them, and are left unchanged otherwise. Example: earnCoins 5, cost 8 takes 8 from the
		// saved total and leaves earnCoins at 5.
		if (coins <= earnCoins) {
			earnCoins = earnCoins - coins;
		}
		totalCoins = totalCoins - coins;


		PlayerPrefs.SetInt (GameConstants.totalCoins, totalCoins);

		showCoins ();

	}

	public void showCoins(){
		// Shows earnCoins, not totalCoins.
		transform.GetChild (0).GetComponent<Text> ().text = earnCoins.ToString ();

		coinsAnimation.Play ();

	}	

	// Update is called once per frame
	void Update () {

	}
}
