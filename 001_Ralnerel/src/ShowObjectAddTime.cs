/*
 * Activates the objects in showObejcts in order, waiting showBetweenTime seconds after each one.
 */
using UnityEngine;
using System.Collections;

public class ShowObjectAddTime : MonoBehaviour {

	public GameObject[] showObejcts;
	public float showBetweenTime = 1f;
	/// <summary>
	/// Kept across calls, so a later ActionStart carries on after the last object shown instead of
	/// starting again.
	/// </summary>
	private int state;

	// Use this for initialization
	void Start () {
		state = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ActionStart()
	{
		StartCoroutine("ShowObjects");
	}

	IEnumerator ShowObjects()
	{
		while ((showObejcts.Length - state) > 0)
		{
			showObejcts [state].SetActive (true);
			state++;
			yield return new WaitForSeconds(showBetweenTime);
		}
	}
}
