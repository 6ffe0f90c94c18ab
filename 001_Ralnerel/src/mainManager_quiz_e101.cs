/*
 * Counts medal numbers into cntArr and saves each count on MedalEnd; shows userFace when bUser is
 * false.
 */
using UnityEngine;

public class mainManager_quiz_e101 : MonoBehaviour {

	public int rCnt;
	public int turnCnt;

	public int[] rQuizNum;

	public bool bUser;
	public GameObject userFace;

	public int medalLength;

	private int[] cntArr;

	// Use this for initialization
	void Start () {
		cntArr = new int[medalLength];

		if(!bUser && userFace != null){
			userFace.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void MedalCheck(int num){
		// Numbers start at 9001, so 9001 lands in slot 0 and 9003 in slot 2.
		int n = num - 9001;
		
		cntArr[n] ++;
		
	}

	void MedalEnd(){
		for(int i = 1 ; i <= medalLength ; i++){
			// Slot i-1 is saved under 9000+i, mirroring MedalCheck's offset.
			EngQuizResultCon.SaveMedalInfo(9000+ i, cntArr[i-1]);
		}	
	}
}
