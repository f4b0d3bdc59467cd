/*
 * Shows, hides and turns the artefact that sits under this panel, using an Animator with
 * artefactUp and artefactDown states. Start finds the child named "artefact", hides it and caches
 * its Animator. showArtefact and hideArtefact instead take child 0, so the artefact must stay the
 * first child for both lookups to reach the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArtefactPanel : MonoBehaviour {
	
	private Animator animator;

	void Start(){
		GameObject artefact = transform.Find ("artefact").gameObject;
		artefact.SetActive (false);
		animator = artefact.GetComponent<Animator> ();
	}

	public void showArtefact(){
		GameObject artefact = transform.GetChild (0).gameObject;
		// The artefact appears 2 seconds after this call and then plays its up animation.
		StartCoroutine (showArtefactCoroutine (artefact, 2f, 0f));
	}

	public void hideArtefact(){
		GameObject artefact = transform.GetChild (0).gameObject;
		// Plays the down animation at once and deactivates the artefact 1 second later, after the
		// animation has had that second to run.
		StartCoroutine (hideArtefactCoroutine (artefact, 0f, 1f));
	}

	private IEnumerator showArtefactCoroutine(GameObject artefact, float delay, float duration){
		
		yield return new WaitForSeconds(delay);
		artefact.SetActive (true);
		animator.Play ("artefactUp");
	}

	private IEnumerator hideArtefactCoroutine(GameObject artefact, float delay, float duration){
	
		yield return new WaitForSeconds(delay);
		animator.Play ("artefactDown");
		yield return new WaitForSeconds(duration);
		artefact.SetActive (false);
	}

	public void rotateRight(){
		// Each call turns the artefact 10 degrees about its local z axis, and rotateLeft turns it
		// back by the same step.
		transform.Find ("artefact").Rotate (0, 0, 10);
	}

	public void rotateLeft(){
		transform.Find ("artefact").Rotate (0, 0, -10);
	}
}
