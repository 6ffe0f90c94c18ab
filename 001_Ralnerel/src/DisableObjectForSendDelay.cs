/*
 * When ActionStart arrives, waits time_delay seconds, then deactivates this object and, if
 * bDestroy is set, destroys it.
 */
using UnityEngine;
using System.Collections;

public class DisableObjectForSendDelay : MonoBehaviour {

	public float time_delay = 1f;
	public bool bDestroy;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ActionStart()
	{
		if (gameObject == null)return;
		StartCoroutine ("DisableStart");
	}

	IEnumerator DisableStart()
	{	
		yield return new WaitForSeconds (time_delay);

		gameObject.SetActive (false);
		if (bDestroy)
			Destroy (gameObject);
	}
}
