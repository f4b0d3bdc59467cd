/*
 * Button handlers that load the scene named Exhibit and open or close a given panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour {

	public void starExhibition(){
		SceneManager.LoadScene ("Exhibit");
	}

	public void closePanel(GameObject panel){
		panel.SetActive (false);
	}

	public void openPanel(GameObject panel){
		panel.SetActive (true);
	}
}
