/*
 * Shows the lock popup, child 1, for three seconds when clicked, and ignores further clicks until
 * it hides again.
 */
using UnityEngine;
using System.Collections;

public class PlatformMapClickPopup : MonoBehaviour 
{	
	GameObject lockPopup;
	
	public bool check = true;
	
	void Awake()
	{
		lockPopup = transform.GetChild(1).gameObject;
	}
	
	void OnClick()
	{
		Debug.Log ("PlatformMapClickPopup : click  : ");
		ClickPopup();
	}
	
	void OnEnable()
	{
		Debug.Log ("PlatformMapClickPopup : OnEnable  : ");
		lockPopup.SetActive(false);
	}

	void OnDisable()
	{
		Debug.Log ("PlatformMapClickPopup : OnDisable  : ");
		// Disabling stops the coroutine that would reset check, so it is reset here; otherwise
		// later clicks would stay ignored.
		check = true;
		
		lockPopup.gameObject.SetActive(false);
		StopAllCoroutines();
	}

	void ClickPopup()
	{
		if(check)
		{
			check = false;
			lockPopup.SetActive(true);			
			StartCoroutine(MapPopup());
		}
		
	}
	
	IEnumerator MapPopup()
	{
		yield return new WaitForSeconds(3f);
		lockPopup.SetActive(false);
		check = true;
	}
}
