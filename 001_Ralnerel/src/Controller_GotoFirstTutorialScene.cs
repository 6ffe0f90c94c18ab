/*
 * Routes at start. A first launch, with no OpenedTutorialScene preference, marks the tutorial as
 * opened, resets the level test result to 0 and loads the tutorial scene. Every later launch loads
 * the main scene.
 */
using UnityEngine;

public class Controller_GotoFirstTutorialScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SetGotoScene();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetGotoScene(){
		if(!PlayerPrefs.HasKey("OpenedTutorialScene")){
			PlayerPrefs.SetInt("OpenedTutorialScene", 1);
			PlayerPrefs.SetInt("LevelTestResult", 0);
			Debug.Log("SLP_Tutorial");
			Application.LoadLevel("SLP_Tutorial");
		}else{
			Debug.Log("SLP_Main_new");
			Application.LoadLevel("SLP_Main_new");
		}
	}
}
