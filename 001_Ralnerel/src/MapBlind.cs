/*
 * Exposes SetActiveGob, which hides the GameObject this component sits on.
 */
using UnityEngine;

public class MapBlind : MonoBehaviour {
	void Start () {	}
	
	public void SetActiveGob()
	{
		gameObject.SetActive(false);
	}
}
