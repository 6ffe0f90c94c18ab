/*
 * When LoadScene is called and bCheckFirstWebApiEnd is true, waits delayTime seconds and then
 * loads NextSceneName. With the flag false, the call does nothing.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneCon : MonoBehaviour {
	
	public string NextSceneName;
	public float delayTime;
	public bool bCheckFirstWebApiEnd = true;

	// Use this for initialization
	void Start () {
	
	}
	
	public void LoadScene()
	{
		if (bCheckFirstWebApiEnd)
		{
			Debug.Log("LoadScene");
			StartCoroutine ("DelayAfterLoadScene");
		}
	}
	
	IEnumerator DelayAfterLoadScene()
	{
		yield return new WaitForSeconds (delayTime);
		
		Application.LoadLevel (NextSceneName);
	}
}
