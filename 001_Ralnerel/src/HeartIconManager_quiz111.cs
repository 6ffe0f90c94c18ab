/*
 * Shows a heart for each correctly answered question and keeps the saved success count in step
 * with the hearts lit. Init hides all hearts and resets the stored count to 0 at scene start.
 */
using UnityEngine;

public class HeartIconManager_quiz111 : MonoBehaviour {
	public GameObject[] heartOn;
	public GameObject[] heartOff;
	int iter;
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Init(){
		iter = 0;
		PlayerPrefs.SetInt ("SuccessCount_quiz111", iter);
		foreach(GameObject go in heartOn){
			go.SetActive(false);
		}
	}

	public void AddHeartIcon(int i){
		foreach(GameObject go in heartOn){
			if(i == go.GetComponent<Heart_quiz111>().GetID()){
				go.SetActive(true);
				// iter is incremented before it is stored, so after the first correct answer
				// SuccessCount_quiz111 is 1. It increases once for each heart whose ID matches i.
				PlayerPrefs.SetInt ("SuccessCount_quiz111", iter+=1);
			}

		}
	}
}
