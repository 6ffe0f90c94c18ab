using UnityEngine;

public class quiz111_medal_quiz111 : MonoBehaviour {
	public GameObject effSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		effSound.SetActive (true);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.015f, "y", 0.015f, "z", 0.015f
				                                                         , "time", 0.2, "delay", 0
		                                         ,"easetype", "bounceOut"));
	}
}
