using UnityEngine;

public class SelectResult_quiz111_end : MonoBehaviour {
	public GameObject[] resultScene;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable(){
		if (PlayerPrefs.HasKey ("SuccessCount_quiz111") && PlayerPrefs.GetInt ("SuccessCount_quiz111") > 2) {
			resultScene [1].SetActive (false);
			resultScene [0].SetActive (true);
		} else {
			resultScene [0].SetActive (false);
			resultScene [1].SetActive (true);
		}
	}
}
