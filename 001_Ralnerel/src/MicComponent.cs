/*
 * Listens to the child through the microphone while the mic panel is on: enabling it opens the
 * microphone, and isSounded turns true once the voice is as loud as soundLevel. EndMic closes the
 * microphone and stops listening; switching the panel off does the same.
 */
using UnityEngine;
using System.Collections;

public class MicComponent : MonoBehaviour {

	public float soundLevel = 0.1f;
	public bool isSounded = false;

	bool isMicOpen = false;

	void OnEnable()
	{
		isSounded = false;
		if(!isMicOpen)
		{
			isMicOpen = true;
			MicDevice.Open();
		}
		StartCoroutine("CheckSound");
	}

	IEnumerator CheckSound()
	{
		while(isMicOpen)
		{
			if(MicDevice.Level >= soundLevel)
				isSounded = true;
			yield return null;
		}
	}

	public void EndMic()
	{
		StopCoroutine("CheckSound");
		if(isMicOpen)
		{
			isMicOpen = false;
			MicDevice.Close();
		}
	}

	void OnDisable()
	{
		EndMic();
	}
}
