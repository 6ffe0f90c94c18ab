/*
 * Loads the scene named by nextSceneName when LoadScene is invoked.
 */
using UnityEngine;

public class LoadNextScene : MonoBehaviour {

	public string nextSceneName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadScene()
	{
		Application.LoadLevel (nextSceneName);
	}
}
