/*
 * Handles the buttons on the final result screen: opening and closing a popup with a click sound,
 * and leaving for the start scene.
 */
using UnityEngine;

public class Result_quiz111_result2 : MonoBehaviour {

	public GameObject popupWindow;
	public GameObject clickSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void GotoNextScene(){
		clickSound.SetActive (true);
		// The completion flag is written before the scene change, so it is stored even though
		// LoadLevel replaces this scene.
		PlayerPrefs.SetInt ("Complete_quiz111", 1);
		Application.LoadLevel("GoToStart");
	}
	
	public void ViewPopup() {
		popupWindow.SetActive (true);
		clickSound.SetActive(true);
	}
	
	public void PopupClose() {
		popupWindow.SetActive (false);
		clickSound.SetActive (true);
	}

}
