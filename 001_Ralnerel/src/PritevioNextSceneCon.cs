/*
 * Waits fTime seconds after Start, then loads the PritevioManagerTestScene scene from a coroutine that
 * is started by name.
 */
using UnityEngine;
using System.Collections;

public class PritevioNextSceneCon : MonoBehaviour {
	
	public float fTime;	
	
	// Use this for initialization
	void Start () {
		StartCoroutine("WaitTime");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void CheckEpConSetting()
	{			
	}

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(fTime);
        Application.LoadLevel("PritevioManagerTestScene"); 
    }
}
