/*
 * Wobbles obj_Target back and forth by fixed rotation offsets when OnEnableShake is called. The
 * TimeCheck coroutine waits startDelayTime and then paces each step by speed seconds. UpdateMotion
 * applies each step and counts totalcheckCount down; when it reaches zero, Update stops the
 * coroutine and clears isShaking so the shake can be started again.
 */
using UnityEngine;
using System.Collections;

public class e211_w2_game3_shakeObject : MonoBehaviour {
	
	public GameObject obj_Target;
	
	public float speed = 0.15f;
	public float rotationX;
	public float rotationY = 0.3f;
	public float rotationZ;
	public float delayTime = 2.0f;
	bool bDelayTime = true;
	
	public int shakeCount = 3;
	int totalcheckCount;
	
	public float startDelayTime;
	bool bSpeedCheck = false;
	bool bStartAction = false;
	
	bool isAlreadyDone;
	bool isShaking;
	
	int count;
	
	void OnEnableShake()
	{
		if(isShaking)
			return;
		
		isShaking = true;
		
		bStartAction = true;
		bDelayTime = true;
		bSpeedCheck = false;
		count = 0;
		totalcheckCount = shakeCount;
		isAlreadyDone = false;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	void OnDisableShake()
	{
		StopCoroutine("TimeCheck");
	}
	
	// Use this for initialication
	void Start () 
	{
		if(obj_Target == null)
			obj_Target = gameObject;
		
		StopCoroutine("TimeCheck");
		
		// Each shake is two swings, so shakeCount is doubled once here, and OnEnableShake reuses
		// the doubled value.
		shakeCount *= 2;
		
		totalcheckCount = shakeCount;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isAlreadyDone)
		{
			if(totalcheckCount <= 0)
			{
				isShaking = false;
				totalcheckCount = 0;
				isAlreadyDone = true;
				OnDisableShake();
			}
		}
	}
	
	void SetOrigin()
	{
		obj_Target.transform.Rotate(-rotationX, -rotationY, -rotationZ);
	}
	
	void UpdateMotion()
	{
		if(!bSpeedCheck || bDelayTime)
			return;
		
		// With offset r and shakeCount 3 (six steps), the rotation goes to -r, +r, -r, +r, -r, +r;
		// the last step drops totalcheckCount to 0, and SetOrigin rotates by -r back to rest.
		if(count == 0)
		{
			obj_Target.transform.Rotate(-rotationX, -rotationY, -rotationZ);
		}
		else if(count % 2 == 0)
		{
			obj_Target.transform.Rotate(-rotationX * 2, -rotationY * 2, -rotationZ * 2);
		}
		else
		{
			obj_Target.transform.Rotate(rotationX * 2, rotationY * 2, rotationZ * 2);
		}
		
		if(shakeCount <= count)
		{
			obj_Target.transform.Rotate(rotationX, rotationY, rotationZ);
			count = -1;
			bDelayTime = true;
		}
		
		totalcheckCount--;
		count++;
		
		if(totalcheckCount <= 0)
		{
			SetOrigin();
		}
	}
	
	IEnumerator TimeCheck()
	{
		while (true) 
		{
			if(bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
			}
			else 
			{
				if(!bDelayTime)
				{
					yield return new WaitForSeconds(speed);
					bSpeedCheck = true;
					UpdateMotion();
				}
				else
				{
					if(isAlreadyDone)
						yield return new WaitForSeconds(delayTime);
					
					// bDelayTime starts true, so the first pass after the start delay only clears
					// it, and the swings begin on the next loop.
					bDelayTime = false;
				}
			}
			yield return 0;	
		}
	}
}
