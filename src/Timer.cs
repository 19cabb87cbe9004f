/*
 * Counts a level down once per second in a label and calls the UI manager's levelTimeUp when the
 * count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public UiManager uiMAnager;

	public int timer;
	public Text timeText;

	public Coroutine timerCoroutine;



	// Use this for initialization
	void Start () {
		
	}

	public void setTime(int time){
		timer = time;

		timerCoroutine = StartCoroutine (startTimeCount ());


	}

	IEnumerator startTimeCount(){
		while (true) {
			timeText.text = timer.ToString();
			yield return new WaitForSeconds (1);
			timer--;

			// Example: setTime(3) shows 3, 2, 1 and then calls levelTimeUp, so 0 is never
			// displayed.
			if (timer <= 0) {
				break;
			}

		}

		uiMAnager.levelTimeUp ();

	}

	public void stopTime(){
		StopCoroutine (timerCoroutine);
	}

	// Update is called once per frame
	void Update () {

	}
}
