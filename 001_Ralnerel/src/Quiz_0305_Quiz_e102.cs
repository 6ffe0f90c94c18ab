/*
 * Records which of three clothes items were answered, with E, F and G mapping to slots 0–2. It
 * reveals the current item 0.25 s after a correct answer, and shows or hides every recorded item
 * on "View" or "Hidden".
 */
using UnityEngine;

public class Quiz_0305_Quiz_e102 : MonoBehaviour {
	public GameObject[] clothes;
	public GameObject clothes_A;

	private string[] goodAnswerClothes = { "none", "none", "none" };
	private int iter;
	
	void Start () {
		// -1 means no item is pending, so SettingClothes does nothing.
		iter = -1;
	}
	
	void Update () {
	
	}

	public void GetQuestionQuiz(string s){
		switch(s){
			case "E": iter = 0; break;
			case "F": iter = 1; break;
			case "G": iter = 2; break;
		}
		goodAnswerClothes[iter] = "V";
	}
	
	public void IsGoodAnswer(int i){
		Invoke("SettingClothes", 0.25f);
	}

	public void SettingClothes(){
		if(iter >= 0){
			clothes[iter].SetActive(true);
			// Resetting here means a second SettingClothes call before the next question shows
			// nothing more.
			iter = -1;
		}
	}

	private void ActiveGoodAnswerObjectList(bool b){
		for(int i=0;i<goodAnswerClothes.Length;i++){
			if(goodAnswerClothes[i].ToString() == "V") clothes[i].SetActive(b);
		}
	}

	public void Com_Messange(string s){
		switch(s.ToString()){
			case "View": ActiveGoodAnswerObjectList(true); break;
			case "Hidden": ActiveGoodAnswerObjectList(false); break;
		}
	}
}
