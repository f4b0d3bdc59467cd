/*
 * Cycles the Image's sprite through images every 0.75 seconds and keeps looping while the object
 * stays enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanels : MonoBehaviour {

	[SerializeField] bool animatedImages;
	[SerializeField] Sprite[] images;
	/// <summary>
	/// numOfImages is set only in Start, and only when animatedImages is on. While it is 0 the loop
	/// ends at once.
	/// </summary>
	private int numOfImages;
	private Coroutine animatePanel;

	void Start () {
		if(animatedImages){
			numOfImages = images.Length;
			animatePanel = StartCoroutine (animatePanelCoroutine ());
		}
	}

	void OnEnable (){
		animatePanel = StartCoroutine (animatePanelCoroutine ());
	}

	private IEnumerator animatePanelCoroutine(){
		Image img = GetComponent<Image> ();
		for(int i = 0; i < numOfImages; i ++ ){
			img.sprite = images [i];
			yield return new WaitForSeconds (0.75f);
			// Setting i to -1 lets the loop's i++ restart at 0, so with 3 images the order is 0,
			// 1, 2, 0 and so on.
			if(i == numOfImages - 1){
				i = -1;
			}
		}
	}
}
