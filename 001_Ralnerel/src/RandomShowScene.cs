/*
 * Picks one scene object at random on Start and activates that same one on every ActionStart.
 */
using UnityEngine;

public class RandomShowScene : MonoBehaviour {
	public GameObject[] scene;
	private int playNumber;
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Init()
	{
		// Integer Range excludes the upper bound, so the index stays inside scene.
		playNumber = Random.Range(0, scene.Length);
		Debug.Log ("playNumber : " + playNumber);
	}

	void ActionStart()
	{
		scene [playNumber].SetActive (true);
	}
}
