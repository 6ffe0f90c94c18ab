/*
 * Reveals the earned medals one at a time on the medal screen. It reads the success count saved by
 * the quiz, shows one medal per repeating tick, and then shows the effect and the next-scene
 * object.
 */
using UnityEngine;

public class GameController_medal_quiz111 : MonoBehaviour {

	public GameObject[] medals;
	public GameObject effect;
	public GameObject nextScene;

	int successNumber;
	int iter;

	// Use this for initialization
	void Start () {
		iter = 0;
		successNumber = PlayerPrefs.GetInt("SuccessCount_quiz111");
		InvokeRepeating ("ActiveShowMedal", 0.5f, 0.7f);
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// First tick at 0.5s, then every 0.7s. With a count of 3, medals appear at 0.5s, 1.2s and
	/// 1.9s, and the 2.6s tick cancels the repeat and shows the effect. A count of 0 shows the
	/// effect on the first tick.
	/// </summary>
	void ActiveShowMedal(){
		if(iter < successNumber){
			medals[iter++].SetActive(true);
		}else{
            CancelInvoke("ActiveShowMedal");
			effect.SetActive(true);
			nextScene.SetActive(true);
		}
	}
}
