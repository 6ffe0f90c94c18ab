/*
 * After a delay, moves each object in obj_Move from target_Transform's position (or the origin if
 * none is set) back to where it is, using iTween.MoveFrom. ActionStart always arms the move;
 * StartSuccessAction and StartFailAction arm it only when bSuccessAction is true or false
 * respectively. Every call restarts the TimeCheck coroutine, which checks the flag each frame.
 */
using UnityEngine;
using System.Collections;

public class Move_from_object_S202_C2 : MonoBehaviour {
	
	//딜레이 이후 지정된 오브젝트 위에서 내려가는 움직임을 수행하는 기능
	
	public bool bSuccessAction = true;
	public float delayTime = 0f;

	private bool bActionStart;
	
	public float movingTime = 1.5f;
	public GameObject[] obj_Move;
	public Transform target_Transform;
	
	void Start () {
		bActionStart = false;
	}
	
	void ResetData () {
		bActionStart = false;
	}
	
	void Update () {
	}
	
	IEnumerator TimeCheck () {
		while (true) {
			// The flag is cleared only after the move plays, so a restart during the delay drops
			// the pending move, and the new coroutine waits the full delay again.
			if(bActionStart) {
				yield return new WaitForSeconds (delayTime);
				ActionPlay();
				bActionStart = false;
			}
			yield return null;
		}
	}
	
	public void StartSuccessAction () {
		if(bSuccessAction) bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	void StartFailAction () {
		if(!bSuccessAction) bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	void ActionStart () {
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	void ActionPlay() {
		Vector3 target = new Vector3();
		// With no target_Transform the start point stays at (0, 0, 0).
		if(target_Transform != null) target = target_Transform.position;
		
		for(int count=0; count<obj_Move.Length; count++)
			iTween.MoveFrom(obj_Move[count], iTween.Hash("position", target, "time", movingTime));
	}
}
