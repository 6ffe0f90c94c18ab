/*
 * Tracks medal and win counts, persists them with PlayerPrefs, and picks a result scene.
 * MedalCount increments one of three medal slots, which SetMedalData and GetMedalData save and
 * load under setMedalName keys. The win methods do the same with setWinName, where indexes 0 and 1
 * hold the two actor counts and index 2 holds the user's. MedalShow sends "ActionStart" to each
 * medal object whose count equals its total.
 */
using UnityEngine;

public class medalManager_quiz_e101 : MonoBehaviour {

	public int[] medalCnt;

	public int numMedalTot;
	public int alphaMedalTot;
	public int senMedalTot;

	public int userWinCnt;
	public int[] actorWinCnt;

	public GameObject numMedal;
	public GameObject alphaMedal;
	public GameObject senMedal;

	public GameObject userScene;
	public GameObject ticoScene;
	public GameObject bennyScene;

	public string[] setMedalName;
	public string[] setWinName;

	public string[] deleteKeyName;
	
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}

	void MedalCount(int medalNum){
		switch(medalNum){
			// Zero only logs; values outside 0–3 change nothing.
			case 0 :
			Debug.Log("medalZero");
			break;

			case 1 :
			medalCnt[0] += 1;
			break;

			case 2 :
			medalCnt[1] += 1;
			break;

			case 3 :
			medalCnt[2] += 1;
			break;
		}
	}
		
	void SetMedalData(){
		for(int i = 0 ; i < setMedalName.Length ; i++){
			PlayerPrefs.SetInt(setMedalName[i], medalCnt[i]);
			PlayerPrefs.Save();
		}
	}
	
	void GetMedalData(){
		for(int i = 0 ; i < setMedalName.Length ; i++){
			// Missing keys read as 0.
			medalCnt[i] = PlayerPrefs.GetInt(setMedalName[i]);
		}
	}


	void SetWinData(){
		for(int i = 0 ; i < actorWinCnt.Length ; i++){
			PlayerPrefs.SetInt(setWinName[i], actorWinCnt[i]);
			PlayerPrefs.Save();
		}
		PlayerPrefs.SetInt(setWinName[2], userWinCnt);
		PlayerPrefs.Save();
	}

	void GetWinData(){
		for(int i = 0 ; i < actorWinCnt.Length ; i++){
			actorWinCnt[i] = PlayerPrefs.GetInt(setWinName[i]);
		}
		userWinCnt = PlayerPrefs.GetInt(setWinName[2]);
	}

	void ReSetWinData(){
		for(int i = 0 ; i < actorWinCnt.Length ; i++){
			actorWinCnt[i] = 0;
			PlayerPrefs.SetInt(setWinName[i], actorWinCnt[i]);
		}
		userWinCnt = 0;
		PlayerPrefs.SetInt(setWinName[2], userWinCnt);
		PlayerPrefs.Save();
	}

	void MedalShow(){
		if(numMedalTot == medalCnt[0]){
			numMedal.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		if(alphaMedalTot == medalCnt[1]){
			alphaMedal.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		if(senMedalTot == medalCnt[2]){
			senMedal.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}

	void NextScene(){
		// The user scene needs a strict win over both actors. Otherwise bennyScene is shown when
		// actor 0 beats actor 1, and ticoScene on a tie or when actor 1 leads. With user 2 and
		// actors 2 and 1, the user isn't strictly ahead, so bennyScene is shown.
		if( (userWinCnt > actorWinCnt[0]) && (userWinCnt > actorWinCnt[1]) ){
			userScene.SetActive(true);
		}else if( (actorWinCnt[0] > actorWinCnt[1]) ){
			bennyScene.SetActive(true);
		}else{ 
			ticoScene.SetActive(true);
		}
	}


	void DeleteData(){
		for(int i = 0 ; i < deleteKeyName.Length ; i++){
			PlayerPrefs.DeleteKey(deleteKeyName[i]);
		}
	}
}
