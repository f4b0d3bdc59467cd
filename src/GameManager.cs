/*
 * Keeps one persistent manager that restarts the exhibition after a period with no input. Each
 * click over a UI object restarts a 120 second countdown and hides the table's warning overlay.
 * The overlay returns for the last 10 seconds, and when the count runs out
 * TouchTable.restartExhibition is called. Nothing starts the countdown before the first such
 * click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager> {

	[SerializeField] GameObject screenScreenSaverOverlay;
	[SerializeField] GameObject tableScreenSaverOverlay;
	[SerializeField] GameObject touchTable;
	private Coroutine screenSaverTimer;

	private int timeToScreenSaver = 120; // seconds
	private int remainingTimeWarning = 10; // seconds


	private void Start(){
		
	}

	private void Update(){
		if (Input.GetMouseButtonDown (0)) {
			if (EventSystem.current.IsPointerOverGameObject()) {
				stopScreenSaverTime ();
			}
		}
	}

	public void stopScreenSaverTime(){
		if(screenSaverTimer != null){
			StopCoroutine (screenSaverTimer);
		}
		screenSaverTimer = StartCoroutine (screenSaverCountDown ());
		tableScreenSaverOverlay.SetActive (false);
	}

	private IEnumerator screenSaverCountDown(){
		// The loop runs 121 times, for i from 120 down to 0, and waits one second before each
		// check. The warning therefore appears about 111 seconds after the last click, and the
		// restart comes at about 121 seconds.
		for (int i = timeToScreenSaver; i >= 0; i--) {
			yield return new WaitForSeconds (1);
			if (i == remainingTimeWarning) {
				tableScreenSaverOverlay.SetActive (true);
			}
		}
		tableScreenSaverOverlay.SetActive (false);
		touchTable.GetComponent<TouchTable> ().restartExhibition ();
	}
}
