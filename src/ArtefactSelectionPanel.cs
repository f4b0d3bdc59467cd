/*
 * Runs a carousel of artefact images in which the outgoing image slides off and the incoming one
 * slides in over about one second. nextArtefact and previousArtefact move the shared index with
 * wrap-around and start two slide coroutines. getArtefactPanel returns the panel at that same
 * index, so artefactPanels must be in the same order as artefactsImages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArtefactSelectionPanel : MonoBehaviour {
	
	[SerializeField] GameObject[] artefactsImages;
	[SerializeField] GameObject[] artefactPanels;

	private int currentArtefact = 0;
	private int prevArtefact;

	public void nextArtefact(){
		prevArtefact = currentArtefact;
		currentArtefact ++;
		// With 3 images, index 2 becomes 3, which is past Length - 1, so it wraps to 0.
		if (currentArtefact > artefactsImages.Length - 1) {
			currentArtefact = 0;
		}

		// The outgoing image moves from x 0 to -86 and is deactivated at the end. The incoming one
		// is activated first and moves from 86 to 0.
		SlidePanel (artefactsImages [prevArtefact], 0, -86, false);
		SlidePanel (artefactsImages [currentArtefact], 86, 0, true);
	}

	public void previousArtefact(){
		prevArtefact = currentArtefact;
		currentArtefact --;
		if (currentArtefact == -1) {
			currentArtefact = artefactsImages.Length - 1;
		}

		// Going back mirrors the step forward: the old image leaves towards +86 and the new one
		// enters from -86.
		SlidePanel (artefactsImages [prevArtefact], 0, 86, false);
		SlidePanel (artefactsImages [currentArtefact], -86, 0, true);
	}

	private void SlidePanel(GameObject objToMove, int start, int end, bool next){
		StartCoroutine (SlidePanelCoroutine (objToMove, start, end, next));
	}

	private IEnumerator SlidePanelCoroutine(GameObject objToMove, int start, int end, bool next){
		if (next) {
			objToMove.SetActive (true);
		}

		float endX = 0;
		// Because duration is 1, t grows by Time.deltaTime each frame, so the slide lasts about
		// one second. The last frame stops with t below 1, so the position is snapped to end after
		// the loop.
		for (float duration = 1, t = 0; t < duration; t += Time.deltaTime / duration) {
			float x = Mathf.Lerp (start, end, t);
			endX = end;
			objToMove.transform.localPosition = new Vector3 (x, objToMove.transform.localPosition.y, objToMove.transform.localPosition.z);
			yield return null;
		}
		objToMove.transform.localPosition = new Vector3 (endX, objToMove.transform.localPosition.y, objToMove.transform.localPosition.z);
		if (!next) {
			objToMove.SetActive (false);
		}
	}

	public GameObject getArtefactPanel(){
		return artefactPanels [currentArtefact];
	}
}
