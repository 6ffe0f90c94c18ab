/*
 * On an ActionStart message, waits delayTime, then has Pritevio jump jumpPos_z along z from wherever
 * she stands at that moment, passing speed to JumpTo.
 */
using UnityEngine;
using System.Collections;

public class Controller_Pritevio_Jumping : MonoBehaviour {

    public ActorBase Pritevio;

	public float jumpPos_z; //도라가 뛸 거리
	public float speed; //도라 속도
	public float delayTime; //도라가 뛰어가기 전 딜레이 시간
    
	float startJumpingTime;

	IEnumerator ActionStart ()
	{
		yield return new WaitForSeconds (delayTime);
		
		JumpAction ();
	}

	void JumpAction ()
	{
        Vector3 jumpPos = Pritevio.transform.position;
        jumpPos.z = jumpPos.z + jumpPos_z;

		startJumpingTime = Time.time;

        Pritevio.JumpTo (jumpPos, speed);
	}

}
