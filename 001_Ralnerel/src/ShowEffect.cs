/*
 * Each ActionStart clones the effect template under the same parent, activates the copy and puts
 * it at the template's position.
 */
using UnityEngine;

public class ShowEffect : MonoBehaviour {

	public GameObject effect;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ActionStart()
	{
		GameObject obj = Instantiate (effect) as GameObject;
		obj.transform.parent = effect.transform.parent;
		obj.SetActive(true);
		obj.transform.position = effect.transform.position;
	}
}
