/*
 * Repeatedly picks a random target whose matching obj_Collision entry is active and swings it back
 * and forth about y. It then waits delayTime and picks again. obj_Target and obj_Collision are
 * paired by index. Once every collision object is inactive, bGameEnd stops all further picking and
 * swinging.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_SelectLeading : MonoBehaviour {

	public GameObject[]	obj_Target;
	public GameObject[]	obj_Collision;
	public float 		speed = 0.5f;
	public float 		rotation = 0.0f;
	public float		delayTime = 2.0f;
	public int 			totalCount = 10;
	
	bool bSpeedCheck = false;
	bool bDelayTime = true;
	bool bGameEnd = false;

	int count = 0;
	int selectedID;	
	int disable_Item_Count = 0;
	int num;
	
	public void OnAwake() {
		Debug.Log("----------awake");	
	}
	
	public void OnStop() {
		Debug.Log("----------stop");	
	}

	public void OnDisable () {
		Debug.Log("---------disable");
	}
	
	public void OnEnable () {
		Debug.Log("-------------enable");
	}
		
	public void Start () {
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
		
		// Doubled once here, so it is always even. Each count is a half-swing: after an even count
		// the net turn is -rotation, and after an odd count it is +rotation.
		totalCount *= 2;
	}
		
	public void UpdateMotion () {		
		if(!bSpeedCheck || bDelayTime) return;
		
		// Count 0 turns -r, then steps alternate +2r and -2r, keeping the target within ±r of its
		// start.
		if(count == 0) obj_Target[selectedID].transform.Rotate(0,-rotation,0);
		else if(count%2 == 0) obj_Target[selectedID].transform.Rotate(0,-rotation*2,0);
		else obj_Target[selectedID].transform.Rotate(0,rotation*2,0);
		
		// At the final even count the net turn is -r, so adding +r returns the target to its
		// start. For example, totalCount 10 becomes 20, giving 21 steps of speed seconds (10.5 s
		// at 0.5).
		if ( totalCount <= count ) {
			obj_Target[selectedID].transform.Rotate(0,rotation,0);	
			// Reset to -1 so the increment below leaves count at 0 for the next target.
			count = -1;
			bDelayTime = true;
		}
		
		count++;
	}
	
	public IEnumerator TimeCheck() {
		while(true) {			
			// After the game ends, the loop only yields each frame.
			if(!bGameEnd) {
				if(!bDelayTime) {
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					UpdateMotion();
				}
				else {
					yield return new WaitForSeconds(delayTime);
					// bDelayTime stays true until SetRandomValue finds an enabled target, so
					// swinging resumes only after the pick succeeds.
					StartCoroutine("SetRandomValue");
				}
			}
				
			yield return null;
		}
	}
	
	public IEnumerator SetRandomValue() {
		selectedID = Random.Range(0, obj_Target.Length);
					
		// Retries once a second. The game-end check comes after each new pick.
		while( !CheckEnableItem(selectedID) ) {	
			yield return new WaitForSeconds(1.0f);
			
			selectedID = Random.Range(0, obj_Target.Length);				
			if(bGameEnd) break;
		
			yield return null;
		}
		
		bDelayTime = false;	
	}
	
	public bool CheckEnableItem(int index) {
		bool result = obj_Collision[index].active;
		
		if(!result) {
			disable_Item_Count = 0;
			// Counts inactive collision objects across obj_Target.Length. When all are inactive,
			// the game is over.
			for(int i = 0; i < obj_Target.Length; i++) if(!obj_Collision[i].active) disable_Item_Count++;
			if(disable_Item_Count >= obj_Target.Length) {
				bGameEnd = true;
			}
		}
		
		return result;
	}
}
