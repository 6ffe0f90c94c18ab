/*
 * Counts hits toward a series of steps and sends ActionStart to the matching objects. Start waits
 * startDelayTime before triggering startActionItem. AddCount only counts between CountStart and
 * CountStop, and stops counting for good once the last step is done.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controller_step_touch_game : MonoBehaviour
{
	public int[]				count_checkItem_steps;
	public int 					step;
	public GameObject[]			successActionItem;
	public GameObject			startActionItem;
	public GameObject			waitingActionItem;
	public float				startDelayTime;
	public GameObject			endActionItem;
	int							count;
	bool						bEndStep;
	bool						bStart;

	public IEnumerator Start()
	{
		yield return new WaitForSeconds(startDelayTime);

		startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);

		yield return null;
	}

	public virtual void Update () {
	}
	

	public virtual void AddStep()
	{
		step++;
		count = 0;
	}
	
	public virtual void AddCount()
	{
		if( bEndStep )
			return;
		if (!bStart) return;
		count++;
		Debug.Log("=== count L " + count +"step :"+step);
		
		// For example, with count_checkItem_steps {3,2}, the third hit fires successActionItem[0]
		// and moves to step 1. Two more hits then fire successActionItem[1] and endActionItem.
		if( count >= count_checkItem_steps[step] )
		{
			successActionItem[step].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			
			if( step < count_checkItem_steps.Length-1 )
			{
				AddStep();
			}
			else
			{
				bEndStep = true;
				endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}

	public void CountStart()
	{	
		bStart = true;
	}

	public void CountStop()
	{
		bStart = false;
	}
}
