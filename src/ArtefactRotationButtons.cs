/*
 * Turns an artefact in 5 degree steps while a pointer holds the button down. A press starts a
 * looping coroutine and a release stops it. The inspector strings choose the sign, with "left"
 * giving negative and anything else positive, and the axis, with "x", "y" and anything else
 * meaning z.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ArtefactRotationButtons : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	[SerializeField] private GameObject artefact;
	[SerializeField] private string direction;
	[SerializeField] private string axis;
	private Coroutine rotation;

	public void OnPointerDown(PointerEventData eventData){
		// A second finger on the button replaces the turn that the first one started, so a release
		// stops the only one.
		if (rotation != null) {
			StopCoroutine (rotation);
		}
		rotation = StartCoroutine (rotationCoroutine ());
	}

	public void OnPointerUp(PointerEventData eventData){
		// Release stops the coroutine stored by the most recent press.
		StopCoroutine (rotation);
	}

	private IEnumerator rotationCoroutine(){
		while (true) {
			// One step every 0.05 seconds is about 20 steps a second, so holding the button turns
			// the artefact about 100 degrees per second.
			yield return new WaitForSeconds (0.05f);
			if (direction == "left") {
				if (axis == "y") {
					artefact.transform.Rotate (0, -5, 0);
				} else if (axis == "x") {
					artefact.transform.Rotate (-5, 0, 0);
				} else {
					artefact.transform.Rotate (0, 0, -5);
				}
			} else {
				if (axis == "y") {
					artefact.transform.Rotate(0, 5, 0);
				} else if (axis == "x") {
					artefact.transform.Rotate (5, 0, 0);
				} else {
					artefact.transform.Rotate (0, 0, 5);
				}
			}
		}
	}
}
