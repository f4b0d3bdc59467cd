/*
 * Plays the "introduction" state on the assigned light Animator.
 */
using UnityEngine;

public class LightsManager : MonoBehaviour {

	[SerializeField] private Animator lightAnimator;

	public void introduction(){
		lightAnimator.Play ("introduction");
	}

}
