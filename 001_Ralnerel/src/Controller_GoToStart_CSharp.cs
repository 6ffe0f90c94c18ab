/*
 * On start, resets the caption-hiding preference and destroys every object tagged
 * DontDestroyObject. It then waits half a second and loads the first landing scene.
 */
using UnityEngine;
using System.Collections;

public class Controller_GoToStart_CSharp : MonoBehaviour {

	// Use this for initialization
	public string goToScene_01 = "DLA_Landing_Korea";
	public string goToScene_02 = "DLA_Landing_English";

	public string goToDevVersion = "SelectEpisode_Download";

	void Start () {
		StartCoroutine("InitCoroutine");
	}

	IEnumerator InitCoroutine(){
		PlayerPrefs.SetInt("HideCaptionOption", 0);
		DestroyObject();
		// Destroy takes effect at the end of the frame, so the wait lets the tagged objects go
		// before the new scene loads.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(goToScene_01);
	}

	private void DestroyObject(){
		GameObject[] destroyObjects = GameObject.FindGameObjectsWithTag("DontDestroyObject");
		if(destroyObjects != null){
			foreach(GameObject destroyObject in destroyObjects){
				Destroy(destroyObject);
				print("Destroy==");
			}
		}
	}
}
