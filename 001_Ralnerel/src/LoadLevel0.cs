/*
 * Loads the scene at build index 0 as soon as this component starts.
 */
using UnityEngine;

public class LoadLevel0 : MonoBehaviour {

    public LoadLevel0() { }


	// Use this for initialization
	void Start () {
        Application.LoadLevel(0);
	
	}

	// Update is called once per frame
	void Update () {
	
	}


}
