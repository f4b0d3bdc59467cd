/*
 * Lets the keyboard switch between views. Keys 1 to 4 activate the matching entry of cams and
 * deactivate all the others. They also point the table canvas's world camera at the matching entry
 * of eventCams, so touches on the table are handled from that view. Escape frees the cursor, and
 * only key 4 shows the escape message.
 */
using UnityEngine;

public class UICameras : MonoBehaviour {
	
	[SerializeField] GameObject[] cams;
	[SerializeField] Camera[] eventCams;
	[SerializeField] Camera[] cameras;
	[SerializeField] GameObject tableCanvas;
	[SerializeField] GameObject escMessage;
	
	/// <summary>
	/// Each key is checked on its own every frame, so pressing key n needs at least n entries in
	/// both cams and eventCams.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			hideEscMessage ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			switchViewCam (cams [0]);
			switchEventCam (eventCams [0]);
			hideEscMessage ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			switchViewCam (cams [1]);
			switchEventCam (eventCams [1]);
			hideEscMessage ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			switchViewCam (cams [2]);
			switchEventCam (eventCams [2]);
			hideEscMessage ();
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			switchViewCam (cams [3]);
			switchEventCam (eventCams [3]);
			showEscMessage ();
		}
	}

	public void switchViewCam(GameObject cam){
		for(int i = 0; i < cams.Length; i++){
			// Every view is switched off first so that only the chosen one stays active.
			cams[i].SetActive(false);
		}
		cam.SetActive(true);
		// The object named FPSController locks and hides the cursor, and any other view frees it.
		if(cam.name == "FPSController") {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		} else {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}

	public void switchEventCam(Camera cam){
		tableCanvas.GetComponent<Canvas>().worldCamera = cam;
	}

	public void showEscMessage(){
		escMessage.SetActive (true);
	}

	public void hideEscMessage(){
		escMessage.SetActive (false);
	}
}
