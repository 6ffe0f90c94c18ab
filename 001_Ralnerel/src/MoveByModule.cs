/*
 * Moves this object with an iTween MoveBy after startDelay, using the amount, speed, ease, loop
 * and space set in the inspector; ActionStart restarts the move from scratch and ActionStop
 * cancels both the tween and any delayed start still waiting.
 */
using UnityEngine;
using System.Collections;

public class MoveByModule : MonoBehaviour {

	/* ITWEEN을 gameObject.MoveBy()로 사용하기 위하여 적합하게 만들어진 모듈입니다. */
	
	public Vector3 amount;
	public float speed;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	public Space space;
	public bool isLocal;
	public float startDelay;
	
	public bool isStart;

	void Start () {
	
		if(isStart)
		{
			ActionStart();
		}
	}

	void ActionStart()
	{
		// Stopping first keeps repeated starts from stacking tweens.
		iTween.Stop(gameObject);
		StopCoroutine("Scheduler_moveStart");
		StartCoroutine("Scheduler_moveStart");

	}

	void ActionStop()
	{
		iTween.Stop(gameObject);
		StopCoroutine("Scheduler_moveStart");
	}


	IEnumerator Scheduler_moveStart()
	{
		yield return new WaitForSeconds(startDelay);
		iTween.MoveBy(gameObject, iTween.Hash("amount", amount, "speed", speed, "easeType", easeType, "looptype", loopType, "space", space, "isLocal", isLocal));
	}
}
