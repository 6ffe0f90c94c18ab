/*
 * Light-spawning game. After ActionStart, a coroutine calls AnimationStart about once a second,
 * and each call sends Create to one of prefab_lights: from guideFellDownIndex in guide mode,
 * otherwise a random idle light. SetSuccess counts outcomes and fires step actions at the
 * thresholds in successStepCount. After the last step, the coroutine fires the end action and
 * sends GameEnd to every light.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s203C3_controller_grow_tree : MonoBehaviour {
	
	public GameObject[]	prefab_lights;
	
	public bool bGuide = true;
	public int guideCount = 1;
	public int[] guideFellDownIndex;
	
	public int successTotalCount = 10;
	public int[] successStepCount;

	public GameObject[] successActionItem;
	public GameObject startActionItem;
	public GameObject endActionItem;

	public string itemScriptName;
	
	
	bool bActionStart = true;
	bool bGameEnd;
	
	int curLightCount;
	int successCount;

	int curIndex;
	// Use this for initialization
	public virtual void Start () 
	{
		
		
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		
	}
	
	public void ActionStart()
	{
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
				for( int i = 0; i < prefab_lights.Length; i++ ) prefab_lights[i].SendMessage("GameEnd",SendMessageOptions.DontRequireReceiver);
				bGameEnd = false;
				bActionStart = false;
				StopCoroutine("TimeCheck");
				break;
			}
			
			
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
		if( bGameEnd )
			return;
		
		int index = 0;
		if( bGuide )
		{
			if( curLightCount >0 )
				return;
			index = guideFellDownIndex[successCount];	
			curLightCount++;
		}
		else
		{
			// The allowed number of lights at once is rolled again on every call, as 2, 3 or 4.
			if( curLightCount >= Random.Range(2,5) )
				return;
			
			while(true)
			{
				index = Random.Range(0,prefab_lights.Length);
				
				// A light counts as idle when bAnimationStart is false on its component named
				// itemScriptName. The loop ends only if some light is idle.
				s203C3_creator_sunlight itemScript = (s203C3_creator_sunlight)prefab_lights[index].GetComponent(itemScriptName);
				
				if( !itemScript.bAnimationStart )
				{
					break;
				}
			}

			curLightCount++;
		}
		
		prefab_lights[index].SendMessage("Create",SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetSuccess(bool bSuccess)
	{
		if( bGameEnd )
			return;
		
		if( bGuide )
		{
			// In guide mode successCount advances only on a success, so a missed guide light is
			// sent again at the same index.
			curLightCount--;
			if( bSuccess )
			{
				successCount++;
				
				if( successCount >= guideCount )
					bGuide = false;
				
				
			}
		}
		else
		{ 
			if( bSuccess )
				successCount++;
			if( !bGameEnd )
				curLightCount--;
		}
		
		// Thresholds build on each other and are changed in place. For example, with {2,3}, step 0
		// fires at 2 successes, entry 1 then becomes 5, and step 1 fires at 5 successes in total.
		if( bSuccess && curIndex < successStepCount.Length )
		{
			if( successCount >= successStepCount[curIndex] )
			{
				successActionItem[curIndex].SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				if( curIndex < successStepCount.Length-1)
					successStepCount[curIndex+1] += successStepCount[curIndex];
				
				curIndex++;
				// Once this flag is set, SetSuccess and AnimationStart return early, and TimeCheck
				// finishes the game on its next pass.
				if( curIndex >= successStepCount.Length ) 
					bGameEnd = true;
			}
		}
	}
	
	public void TimerStart()
	{
	}

	public void TimerStop()
	{
	}
}
