/*
 * Holds the inspector settings for one touch table button, which TouchTable.toucheTable reads
 * through these accessor methods. The hide and show enums are returned as their names, and
 * TouchTable compares those names with its case strings, so renaming an enum value stops it from
 * matching. When isNextPanelDynamic is set, panelToShow asks the parent's ArtefactSelectionPanel
 * for the current artefact's panel and stores it in nextPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class TouchTablePanel : MonoBehaviour {

	// panel variables
	[SerializeField] GameObject currentPanel;
	[SerializeField] bool switchPanel = false;
	[SerializeField] hideMethods hideMethode;
	[SerializeField] float hidePanelDelay;
	[SerializeField] float hidePanelDuration;
	[SerializeField] GameObject nextPanel;
	[SerializeField] bool isNextPanelDynamic;
	[SerializeField] showMethods showMethode;
	[SerializeField] float showPanelDelay;
	[SerializeField] float showPanelDuration;
	[SerializeField] AudioClip panelAudio;
	// screen variables
	[SerializeField] VideoClip toScreen;
	[SerializeField] float toScreenDelay;
	[SerializeField] AudioClip audioToScreen;
	[SerializeField] float audioToScreenDelay;
	/// <summary>
	/// Makes this button's show skippable and also displays skipPanel while that show waits.
	/// </summary>
	[SerializeField] bool skipOption;
	[SerializeField] GameObject skipPanel;
	/// <summary>
	/// Marks a skip button. TouchTable then blanks the screen, fades the audio and stops the
	/// pending skippable show.
	/// </summary>
	[SerializeField] bool isSkipPanel;
	[SerializeField] VideoClip emptyVideo;
	// lights
	[SerializeField] Animator lightsAnimator;
	/// <summary>
	/// Played by name on lightsAnimator, which therefore needs a state with the clip's name.
	/// </summary>
	[SerializeField] AnimationClip lightsAnimationToPlay;

	/// <summary>
	/// The value names are the strings TouchTable switches on. toBottom and fromBottom have no case
	/// there.
	/// </summary>
	enum hideMethods{alpha, toTop, toLeft, toBottom, toRight};
	enum showMethods{alpha, fromTop, fromLeft, fromBottom, fromRight};

	// panel section
	public GameObject panel(){
		return currentPanel;
	}

	public bool panelToSwitch(){
		return switchPanel;
	}

	public string methodToHide(){
		return hideMethode.ToString ();
	}

	public float hideDelay(){
		return hidePanelDelay;
	}

	public float hideDuration(){
		return hidePanelDuration;
	}

	public GameObject panelToShow(){
		if (isNextPanelDynamic) {
			// Needs an ArtefactSelectionPanel on the parent object. Each call overwrites the
			// stored nextPanel.
			nextPanel = transform.parent.gameObject.GetComponent<ArtefactSelectionPanel> ().getArtefactPanel ();
		}
		return nextPanel;
	}

	public string methodToShow(){
		return showMethode.ToString ();
	}

	public float showDelay(){
		return showPanelDelay;
	}

	public float showDuration(){
		return showPanelDuration;
	}

	public AudioClip panelAudioClip(){
		return panelAudio;
	}

	// screen section
	public VideoClip screenVideoClip(){
		return toScreen;
	}

	public float screenVideoClipDelay(){
		return toScreenDelay;
	}

	public AudioClip screenAudioClip(){
		return audioToScreen;
	}

	public float screenAudioClipDelay(){
		return audioToScreenDelay;
	}

	public bool skipOpt(){
		return skipOption;
	}

	public GameObject skipPan(){
		return skipPanel;
	}

	public bool isSkipPan(){
		return isSkipPanel;
	}

	public VideoClip skipVideo(){
		return emptyVideo;
	}

	// lights section
	public Animator lightsAnim(){
		return lightsAnimator;
	}

	public AnimationClip lightsAnimation(){
		return lightsAnimationToPlay;
	}

}
