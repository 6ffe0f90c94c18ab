/*
 * Exposes a head Transform field that can be assigned in the Unity inspector.
 */
using UnityEngine;

public class PritevioHead : MonoBehaviour {
	
	
	public Transform head;
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void LateUpdate()
	{
		
	}
}
