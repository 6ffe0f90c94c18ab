/*
 * Keeps three four-slot flag arrays, clears them on enable and in InitialData, and sets slot id in
 * one array per action message.
 */
using UnityEngine;

public class stateManager_quiz_e101 : MonoBehaviour {

	public int id;

	public bool[] bChoice;
	public bool[] bArr;
	public bool[] bRight;
	
	void OnEnable () {
		// The loop assumes every array has at least 4 elements, and id must index within them.
		for(int i = 0 ; i < 4 ; i++){
			bChoice[i] = false;
			bArr[i] = false;
			bRight[i] = false;
		}
	}
	
	void Update () {
	
	}

	void ChoiceAction(){
		Debug.Log("bChoice : " + id.ToString());
		bChoice[id] = true;
	}

	void RightAction(){
		Debug.Log("bRight : " + id.ToString());
		bRight[id] = true;
	}

	void ArrAction(){
		bArr[id] = true;
	}

	void InitialData(){
		for(int i = 0 ; i < 4 ; i++){
			bChoice[i] = false;
			bArr[i] = false;
			bRight[i] = false;
		}
	}
		
}
