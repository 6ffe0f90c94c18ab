/*
 * Marks an object as a choice that OXTouchController's raycast can pick up.
 */
using UnityEngine;

public class OXTouchTarget : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log (string.Empty);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
