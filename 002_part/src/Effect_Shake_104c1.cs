/*
 * Swings obj_Target back and forth about its Y axis, or its Z axis after RotateZChange, in bursts
 * driven by the TimeCheck coroutine. SetEnable resets the state and restarts the coroutine. The
 * coroutine waits startDelayTime once, then alternates a delayTime pause with a burst of steps
 * spaced speed seconds apart. Each step rotates out by rotation, then swings across by twice
 * rotation. The last step returns the target to its starting angle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Effect_Shake_104c1 : MonoBehaviour
{
	public GameObject obj_Target;
	public float speed;
	public float rotation;
	public float delayTime;
	public int totalCount;
	public float startDelayTime;
	
	private bool bSpeedCheck;
	private bool bDelayTime;
	private bool bStartAction;
	private bool bStart;
	private bool bRotateZ;
	
	private int count;
	
	public Effect_Shake_104c1 ()
	{
		speed = 0.5f;
		delayTime = 2.0f;
		totalCount = 10;
		bDelayTime = true;
		bStartAction = true;
	}
	
	public virtual void SetEnable ()
	{
		bStartAction = true;
		bDelayTime = true;
		bSpeedCheck = false;
		bStart = true;
		count = 0;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void SetDisable()
	{
		bStart = false;
	}
	
	public virtual void RotateZChange()
	{
		bRotateZ = true;
	}
	
	public virtual void Start()
	{
		// Doubles the count so it counts single swings; the default of 10 becomes 20 steps per
		// burst.
		totalCount *= 2;
	}
	
	public virtual void UpdateMotion ()
	{
		if(bStart)
		{
			// Steps only after the coroutine has waited speed at least once and while no pause is
			// pending.
			if(!bSpeedCheck || bDelayTime)
				return;
			
			// Traced with rotation r: step 0 turns -r, odd steps +2r and even steps -2r, so the
			// target alternates between -r and +r. At count 20 it sits at -r, and the extra +r
			// below returns it to 0. The count is then reset to -1, which becomes 0 for the next
			// burst, and a delayTime pause is set.
			if (count == 0)
			{
				obj_Target.transform.Rotate (0f, -rotation, 0f);
			}
			else if (count % 2 == 0)
			{
				obj_Target.transform.Rotate (0f, -rotation * 2f, 0f);
			}
			else
	        {
				obj_Target.transform.Rotate (0f, rotation * 2f, 0f);
			}
			
			if(totalCount <= count)
			{
				obj_Target.transform.Rotate (0f, rotation, 0f);
				count = -1;
				bDelayTime = true;
			}
			count++;
		}
	}
	
	public virtual void UpdateMotion_z ()
	{
		if(bStart)
		{
			if(!bSpeedCheck || bDelayTime)
				return;
			
			// Same sequence as UpdateMotion, applied about the Z axis.
			if (count == 0)
			{
				obj_Target.transform.Rotate (0f, 0f,  -rotation);
			}
			else if (count % 2 == 0)
			{
				obj_Target.transform.Rotate (0f, 0f, -rotation * 2f);
			}
			else
	        {
				obj_Target.transform.Rotate (0f,0f, rotation * 2f);
			}
			
			if(totalCount <= count)
			{
				obj_Target.transform.Rotate (0f, 0f, rotation);
				count = -1;
				bDelayTime = true;
			}
			count++;
		}
	}
	
	
	
	public virtual IEnumerator TimeCheck ()
	{
		while(true)
		{
			// Runs only once per SetEnable, delaying the first pause by startDelayTime.
			if (bStartAction)
			{
				yield return new WaitForSeconds(startDelayTime);
				bStartAction = false;
			}
			else if (!bDelayTime )
			{
				yield return new WaitForSeconds(speed);
				bSpeedCheck = true;
				
				if(bRotateZ)
					UpdateMotion_z ();
				else
					UpdateMotion ();
			}
			else
			{
				yield return new WaitForSeconds(delayTime);
				bDelayTime = false;
			}
			yield return null;
		}
	}
}
