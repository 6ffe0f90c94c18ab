/*
 * Runs a catching game. After ActionStart, a coroutine calls AnimationStart about once a second,
 * and each call sends FellDown to an acorn or an interaction item. Each falling object reports
 * back through SetSuccess, which counts catches, fires success actions and frees the object's
 * slot. Guide mode drops the fixed sequence in guideFellDownIndex until guideCount catches are
 * made. After successTotalCount catches, the end action fires.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s203C1_controller_fell_down_object : MonoBehaviour {
	
	
	public GameObject[]	acorns;
	public GameObject[]	interactionItem;
	public GameObject[]	successActionItem;
	public GameObject	interactionActionItem;
	public GameObject	startActionItem;
	public GameObject	endActionItem;

	public bool bGuide;
	public int[] guideFellDownIndex;
	public int guideCount;

	public int interactionItemCount = 4;
	public int successTotalCount = 10;
	int successCount;
	int fallingTotalCount;
	int interactionTotalCount;
	int curFallingObjCount;
	
	int minFallObjCount = 1;
	int maxFallObjCount = 2;

	
	GameObject particleClone;
	
	bool bGameEnd;
	bool bActionStart = true;

	bool[]	bFallingState;

	// Use this for initialization
	public virtual void Start () {
		// Both acorn and interaction indexes share these five flags, so indexes from either array
		// must be below 5.
		bFallingState = new bool[5];
		startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		
	}
	
	public void ActionStart()
	{
		// Stopping first means that a repeated ActionStart leaves only one TimeCheck loop running.
		StopCoroutine("TimeCheck");
		bActionStart = true;
		StartCoroutine("TimeCheck");
	}
	
	public IEnumerator TimeCheck()
	{
		while(true)
		{
			if( bGameEnd )
			{
				endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				bGameEnd = false;
				bActionStart = false;
				StopCoroutine("TimeCheck");
				break;
			}
			
			// Each pass drops at most one object and then waits one second. The flag is set back
			// to true after the wait so that the next pass can drop again.
			if( bActionStart ) {
				bActionStart = false;
				AnimationStart();
				yield return new WaitForSeconds(1.0f);
				bActionStart = true;
			}
			
		}
	}

	public void AnimationStart()
	{
		int index = 0;
		bool bAcorns = true;
		
		if( bGuide )
		{
			if( curFallingObjCount >0 )
				return;
			// Guide mode always drops an acorn and does not change curFallingObjCount here. The
			// acorn path of SetSuccess does not change it either.
			index = guideFellDownIndex[successCount];	
		}
		else
		{
			// Random.Range with ints excludes the upper bound, so the limit is rolled as 1 or 2
			// objects on each call.
			if( curFallingObjCount >= Random.Range(minFallObjCount,maxFallObjCount+1) )
				return;
			
			// Every fourth drop (fallingTotalCount 3, 7, 11, ...) is an interaction item, until
			// interactionItemCount of them have landed or been caught.
			if ( (fallingTotalCount%4 == 3) && ( interactionTotalCount < interactionItemCount) )
				bAcorns = false;
			
			// Random indexes are retried until one is found that is not already falling. The loop
			// ends only if such a free slot exists.
			while(true)
			{
				if( bAcorns )
					index = Random.Range(0,acorns.Length);
				else 
					index = Random.Range(0,interactionItem.Length);
				
				if( !bFallingState[index] )
				{
					break;
				}
					
			}
			curFallingObjCount++;
			fallingTotalCount++;
		}
		
		
		bFallingState[index] = true;
		
		if( bAcorns )
			acorns[index].SendMessage("FellDown",SendMessageOptions.DontRequireReceiver);
		else
			interactionItem[index].SendMessage("FellDown",SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetSuccess(int index, bool bSuccess, bool bInteraction)
	{
		if( bInteraction )
		{
			if( bSuccess )
				interactionActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			interactionTotalCount++;
			curFallingObjCount--;
		}
		else
		{
			if( bGuide )
			{
				if( bSuccess )
				{
					successActionItem[successCount].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
					successCount++;
					if( successCount >= guideCount )
						bGuide = false;
				}
			}
			else
			{
				if( bSuccess )
				{
					successActionItem[successCount].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
					successCount++;
					
					if( successCount >= successTotalCount )
						bGameEnd = true;
				}
				// After the final catch the counter is left as it is, and TimeCheck ends on its
				// next pass.
				if( !bGameEnd )
					curFallingObjCount--;
			}
		}
		// The slot is freed whatever the outcome, so random picks can use this index again.
		bFallingState[index] = false;
	}

}
