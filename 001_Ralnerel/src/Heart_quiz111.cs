/*
 * Gives each heart icon an ID and a pop animation that plays whenever the heart is activated.
 */
using UnityEngine;

public class Heart_quiz111 : MonoBehaviour {
	public int id;
	Vector3 myScale;

	void Awake(){
		// The resting scale is stored once so that PopUp always settles back to it, even if it is
		// triggered again mid-animation.
		myScale = transform.localScale ;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		PopUp ();
	}

	public void PopUp(){
		// Grows by 0.3 on every axis over 0.2s. The ScaleTo below is delayed by 0.2s, so it starts
		// as the growth ends and brings the heart back to myScale.
		iTween.ScaleAdd (this.gameObject, iTween.Hash ("x", 0.3f, "y", 0.3f, "z", 0.3f,
		                                               "time", 0.2, "delay", 0.0f, "easetype", "linear"));
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", myScale,
		                                              "time", 0.2, "delay", 0.2f, "easetype", "linear"));
	}

	public int GetID(){
		return id;
	}
}
