/*
 * Drives transitions on the touch table. A pressed button's TouchTablePanel says which panel to
 * hide and which to show, whether to fade or slide, the delays, and the video, audio and light
 * animation that go with the change. toucheTable reads these settings, maps the method strings
 * onto the hide and show helpers, and starts delayed coroutines for the screen media. When a
 * show's delay ends it clears the shared screen VideoPlayer and fades out the AudioSource, except
 * for a panel named SkipIntro. Shows are kept in their coroutine fields so that a skip button can
 * stop the pending skippable show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class TouchTable : MonoBehaviour {

	[SerializeField] VideoPlayer screenVideoPlayer;
	[SerializeField] AudioSource screenAudioSource;
	[SerializeField] Animator houseLightsAnimator;
	[SerializeField] GameObject defaultPanel;
	[SerializeField] VideoClip defaultVideo;
	[SerializeField] VideoClip emptyVideo;

	/// <summary>
	/// These hold the most recent coroutines started by the hide and show helpers. Only
	/// showCoroutineToSkip is ever stopped, and a skip press is what stops it.
	/// </summary>
	private Coroutine hideCoroutine;
	private Coroutine showCoroutine;
	private Coroutine showCoroutineToSkip;
	/// <summary>
	/// Slide offsets in the panels' local units: tableW moves a panel one table width sideways, and
	/// -tableH is the y a shown panel rests at.
	/// </summary>
	private int tableW = 96;
	private int tableH = 54;

	/// <summary>
	/// Handles a press on a button that carries a TouchTablePanel. All settings are read first, and
	/// panelToShow may swap in the carousel's current artefact panel at this point.
	/// </summary>
	public void toucheTable(GameObject button){
		
		
		// get Current panel's components
		GameObject panel = button.GetComponent<TouchTablePanel> ().panel ();
		bool switchPanel = button.GetComponent<TouchTablePanel> ().panelToSwitch ();
		string hideMethode = button.GetComponent<TouchTablePanel> ().methodToHide ();
		float hideDelay = button.GetComponent<TouchTablePanel> ().hideDelay ();
		float hideDuration = button.GetComponent<TouchTablePanel> ().hideDuration ();
		// get Next panel's components
		GameObject nextPanel = button.GetComponent<TouchTablePanel> ().panelToShow ();
		string showMethode = button.GetComponent<TouchTablePanel> ().methodToShow ();
		float showDelay = button.GetComponent<TouchTablePanel> ().showDelay ();
		float showDuration = button.GetComponent<TouchTablePanel> ().showDuration ();
		// get panel's audio
		AudioClip panelAudio = button.GetComponent<TouchTablePanel> ().panelAudioClip ();
		//get screen's components
		VideoClip toScreen = button.GetComponent<TouchTablePanel> ().screenVideoClip ();
		float toScreenDelay = button.GetComponent<TouchTablePanel>().screenVideoClipDelay();
		AudioClip audioToScreen = button.GetComponent<TouchTablePanel> ().screenAudioClip ();
		float audioToScreenDelay = button.GetComponent<TouchTablePanel> ().screenAudioClipDelay ();
		bool skipOption = button.GetComponent<TouchTablePanel> ().skipOpt ();
		GameObject skipPanel = button.GetComponent<TouchTablePanel> ().skipPan ();
		bool isSkipPanel = button.GetComponent<TouchTablePanel> ().isSkipPan ();
		VideoClip empty = button.GetComponent<TouchTablePanel> ().skipVideo ();
		//get lights components
		Animator lightsAnimator = button.GetComponent<TouchTablePanel> ().lightsAnim ();
		AnimationClip lightsAnimation = button.GetComponent<TouchTablePanel> ().lightsAnimation ();

		// hide section
		if (switchPanel) {
			switch (hideMethode) {
			case "alpha":
				hideAlpha (panel, hideDelay, hideDuration);
				break;

			case "toRight":
				// toRight moves the panel from x 0 to 96 while y stays at -54.
				hideSlide (panel, hideDelay, hideDuration, 0, tableW, "x");
				break;

			case "toLeft":
				hideSlide (panel, hideDelay, hideDuration, 0, -tableW, "x");
				break;

			case "toTop":
				// toTop slides along y from the resting -54 up to 0, so start and end are y values
				// here.
				hideSlide (panel, hideDelay, hideDuration, -tableH, 0, "y");
				break;
			}
			// show section
			switch (showMethode) {
			case "alpha":
				showAlpha (nextPanel, showDelay, showDuration, skipOption);
				break;

			case "fromRight":
				showSlide (nextPanel, showDelay, showDuration, tableW, 0, "x", skipOption);
				break;

			case "fromLeft":
				showSlide (nextPanel, showDelay, showDuration, -tableW, 0, "x", skipOption);
				break;

			case "fromTop":
				// fromTop starts at y 0 and ends at -54, the resting height.
				showSlide (nextPanel, showDelay, showDuration, 0, -tableH, "y", skipOption);
				break;
			}
		}

		// lights
		if (lightsAnimation != null){
			// The clip is played by name on the button's light Animator, so that Animator must be
			// set and must have a state with that name.
			lightsAnimator.Play (lightsAnimation.name);
		}

		// skip panel
		if (skipOption) {
			// The skip panel fades in when the hide ends and starts fading out 1 second before the
			// next panel's show delay runs out. For example, hideDelay 0, hideDuration 1 and
			// showDelay 10 show it at 1 s and fade it out from 9 s to 10 s.
			float toSkipShowDelay = hideDelay + hideDuration;
			float toSkipHideDuration = showDelay - 1;
			StartCoroutine (skipPanelDisplay (skipPanel, toSkipShowDelay, toSkipHideDuration));
		}

		// screen video
		if (toScreen != null) {
			StartCoroutine (toScreenVideoCoroutine (toScreen, toScreenDelay));
		}

		// screen audio
		if (audioToScreen != null) {
			StartCoroutine (toScreenAudioCoroutine (audioToScreen, audioToScreenDelay));
		}

		// panel audio
		if(panelAudio != null){
			// Panel audio waits until 1 second after the next panel has fully appeared. For
			// example, showDelay 2 and showDuration 1 give a 4 second wait.
			float delay = showDelay + showDuration + 1;
			StartCoroutine (toScreenAudioCoroutine (panelAudio, delay));
		}

		//skip panels
		if(isSkipPanel){
			// A skip button blanks the screen with its own empty clip and fades the audio out.
			StartCoroutine (videoShutDownCoroutine (empty));
			StartCoroutine (audioShutDownCoroutine (false));
			// Cancels the pending show started with skipOption so that the skipped panel never
			// shows.
			StopCoroutine (showCoroutineToSkip);
			// Returns the light Animator to its base state.
			lightsAnimator.Play ("base");
		}

	}

	/// <summary>
	/// Stops the screen audio, deactivates every child panel, then fades the default panel in; the
	/// default video goes on the screen once the fade, which clears the screen, has ended.
	/// </summary>
	public void restartExhibition(){
		// This runs alongside the fade below. Its 1 second delay ends after showAlpha's zero
		// delay, when the fade has already cleared the screen, so the default clip is what remains
		// on it.
		StartCoroutine (toScreenVideoCoroutine (defaultVideo, 1f));
		StartCoroutine (audioShutDownCoroutine (false));
		// Every child of the table is deactivated, whether shown or not. showAlpha then activates
		// the default panel again.
		for (int i = 0; i < this.transform.childCount; i++) {
			GameObject child = transform.GetChild (i).gameObject;
			if (child != null) {
				child.SetActive (false);
			}
		}
		showAlpha (defaultPanel, 0f, 1f, false);
	}

	/// <summary>
	/// After the delay the player first gets emptyVideo and then the requested clip in the same
	/// frame, because videoShutDownCoroutine sets its clip before its first yield.
	/// </summary>
	private IEnumerator toScreenVideoCoroutine(VideoClip toScreenClip, float delay){
		yield return new WaitForSeconds (delay);
		StartCoroutine (videoShutDownCoroutine (emptyVideo));
		screenVideoPlayer.clip = toScreenClip;
	}
	/// <summary>
	/// The shutdown runs up to its first yield during this call: it mutes the source, clears its
	/// clip and sets the volume back to 1. After the delay the new clip plays at full volume.
	/// </summary>
	private IEnumerator toScreenAudioCoroutine(AudioClip toScreenClip, float delay){
		StartCoroutine (audioShutDownCoroutine (true));
		yield return new WaitForSeconds (delay);
		screenAudioSource.clip = toScreenClip;
		screenAudioSource.Play ();
	}

	/// <summary>
	/// Starts the fade in and the later fade out together, so both delays count from this call.
	/// </summary>
	private IEnumerator skipPanelDisplay(GameObject panel, float showDelay, float hideDelay){
		showAlpha (panel, showDelay, 1f, false);
		hideAlpha (panel, hideDelay, 1f);
		yield return false;
	}

	/// <summary>
	/// Sets the player's clip right away, since the coroutine's body runs before its yield.
	/// </summary>
	private IEnumerator videoShutDownCoroutine(VideoClip empty){
		screenVideoPlayer.clip = empty;
		yield return false;
	}

	/// <summary>
	/// With noFadeOut set, the source drops straight to silence. Otherwise the volume falls by 0.1
	/// every 0.1 seconds, about one second in total. Either way the clip is then cleared and the
	/// volume reset to 1 for the next clip.
	/// </summary>
	private IEnumerator audioShutDownCoroutine(bool noFadeOut){
		if (noFadeOut) {
			screenAudioSource.volume = 0;
		} else {
			for (float i = 1; i >= 0; i -= 0.1f) {
				screenAudioSource.volume = i;
				yield return new WaitForSeconds (0.1f);
			}
		}
		screenAudioSource.clip = null;
		screenAudioSource.volume = 1f;
		yield return false;
	}

	public void hideAlpha(GameObject objToHide, float delay, float duration){
		hideCoroutine = StartCoroutine (hideAlphaCoroutine (objToHide, delay, duration));
	}

	/// <summary>
	/// The artefact inside is sent down at once, before the delay, so it begins leaving before the
	/// panel fades.
	/// </summary>
	private IEnumerator hideAlphaCoroutine(GameObject objToHide, float delay, float duration){
		
		if(objToHide.transform.Find ("artefact")){
			objToHide.transform.Find ("artefact").gameObject.GetComponent<ArtefactPanel> ().hideArtefact ();
		}
		yield return new WaitForSeconds (delay);
		float t = 0;
		// t grows by deltaTime / duration after each frame, so a duration of 2 takes about two
		// seconds. A duration of 0 makes t infinite after one frame, which ends the loop.
		while (t < 1) {
			objToHide.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (1, 0, t);
			yield return null;
			t += Time.deltaTime / duration;
		}
		// The panel ends inactive, with alpha left at the last step. Both show helpers set alpha
		// again before showing.
		objToHide.SetActive (false);
	}

	/// <summary>
	/// Activates the panel at once, invisible at alpha 0 and placed at (0, -54), then fades it in
	/// after the delay. Its artefact's 2 second timer starts here, not when the delay ends.
	/// </summary>
	public void showAlpha(GameObject objToShow, float delay, float duration, bool skip){
		objToShow.SetActive (true);
		if(objToShow.transform.Find ("artefact")){
			objToShow.transform.Find ("artefact").gameObject.GetComponent<ArtefactPanel> ().showArtefact ();
		}
		objToShow.GetComponent<CanvasGroup> ().alpha = 0;
		objToShow.transform.localPosition = new Vector3 (0, -tableH, objToShow.transform.localPosition.z);
		// Shows that can be skipped are tracked on their own so a skip step can stop them.
		if (skip) {
			// Shows that can be skipped are tracked on their own so a skip step can stop them.
			showCoroutineToSkip = StartCoroutine (showAlphaCoroutine (objToShow, delay, duration, skip));
		} else {
			showCoroutine = StartCoroutine (showAlphaCoroutine (objToShow, delay, duration, skip));
		}
	}

	private IEnumerator showAlphaCoroutine(GameObject objToShow, float delay, float duration, bool skip){
		yield return new WaitForSeconds (delay);
		// A panel named SkipIntro leaves the screen video and audio playing. Any other panel
		// blanks the video and fades out the audio as its fade begins.
		if(objToShow.name != "SkipIntro"){
			StartCoroutine (videoShutDownCoroutine (emptyVideo));
			StartCoroutine (audioShutDownCoroutine (false));
		}
		float t = 0;
		while (t < 1) {
			objToShow.GetComponent<CanvasGroup> ().alpha = Mathf.Lerp (0, 1, t);
			yield return null;
			t += Time.deltaTime / duration;
		}
		// Pins alpha at exactly 1, because the last step of the loop stops below it.
		objToShow.GetComponent<CanvasGroup> ().alpha = 1;
	}

	/// <summary>
	/// Used for the current panel. The artefact is sent down first. After the delay the panel is
	/// activated, moved from start to end along one axis, and left invisible and inactive at the
	/// end.
	/// </summary>
	public void hideSlide(GameObject objToHide, float delay, float duration, int start, int end, string axis){
		hideCoroutine = StartCoroutine (hideSlideCoroutine (objToHide, delay, duration, start, end, axis));
	}

	private IEnumerator hideSlideCoroutine(GameObject objToMove, float delay, float duration, int start, int end, string axis){
		if(objToMove.transform.Find ("artefact")){
			objToMove.transform.Find ("artefact").gameObject.GetComponent<ArtefactPanel> ().hideArtefact ();
		}
		yield return new WaitForSeconds(delay);

		objToMove.SetActive (true);
		if(objToMove.transform.Find ("artefact")){
			objToMove.transform.Find ("artefact").gameObject.GetComponent<ArtefactPanel> ().showArtefact ();
		}
		CanvasGroup group = objToMove.GetComponent<CanvasGroup> ();
		float endX = 0;
		float endY = 0;
		float t = 0;
		while (t < 1) {
			float x;
			float y;
			if (axis == "x") {
				x = Mathf.Lerp (start, end, t);
				// On the x axis, y stays at the resting -54. On the y axis, x stays at 0.
				y = -tableH;
				endX = end;
				endY = -tableH;
			} else {
				x = 0;
				y = Mathf.Lerp (start, end, t);
				endX = 0;
				endY = end;
			}
			objToMove.transform.localPosition = new Vector3 (x, y, objToMove.transform.localPosition.z);
			yield return null;
			t += Time.deltaTime / duration;
		}
		objToMove.transform.localPosition = new Vector3 (endX, endY, objToMove.transform.localPosition.z);
		group.alpha = 0;
		objToMove.SetActive (false);
	}

	/// <summary>
	/// As in showAlpha, a skippable slide is stored in showCoroutineToSkip so that a skip button
	/// can stop it.
	/// </summary>
	public void showSlide(GameObject objToShow, float delay, float duration, int start, int end, string axis, bool skip){
		if (skip) {
			showCoroutineToSkip = StartCoroutine (showSlideCoroutine (objToShow, delay, duration, start, end, axis, skip));
		} else {
			showCoroutine = StartCoroutine (showSlideCoroutine (objToShow, delay, duration, start, end, axis, skip));
		}
	}

	/// <summary>
	/// Unlike showAlpha, the panel keeps its place and state until the delay ends. It then appears
	/// fully opaque at start and slides to end. For example, fromRight goes from x 96 to 0 at y
	/// -54.
	/// </summary>
	private IEnumerator showSlideCoroutine(GameObject objToMove, float delay, float duration, int start, int end, string axis, bool skip){	
		yield return new WaitForSeconds(delay);
		if(objToMove.name != "SkipIntro"){
			StartCoroutine (videoShutDownCoroutine (emptyVideo));
			StartCoroutine (audioShutDownCoroutine (false));
		}
		objToMove.SetActive (true);
		if(objToMove.transform.Find ("artefact")){
			objToMove.transform.Find ("artefact").gameObject.GetComponent<ArtefactPanel> ().showArtefact ();
		}
		objToMove.GetComponent<CanvasGroup> ().alpha = 1;
		float endX = 0;
		float endY = 0;
		float t = 0;
		while (t < 1) {
			float x;
			float y;
			if (axis == "x") {
				x = Mathf.Lerp (start, end, t);
				y = -tableH;
				endX = end;
				endY = -tableH;
			} else {
				x = 0;
				y = Mathf.Lerp (start, end, t);
				endX = 0;
				endY = end;
			}
			objToMove.transform.localPosition = new Vector3 (x, y, objToMove.transform.localPosition.z);
			yield return null;
			t += Time.deltaTime / duration;
		}
		objToMove.transform.localPosition = new Vector3 (endX, endY, objToMove.transform.localPosition.z);
	}
}
