/*
 * Stores an array of transforms and a loop flag; its update methods do nothing.
 */
using UnityEngine;

public class LcPath : MonoBehaviour {
	public Transform[] forms;
	public bool loop; //true면 loop, fasle면 once.

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
