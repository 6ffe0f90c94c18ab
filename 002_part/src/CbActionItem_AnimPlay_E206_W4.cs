/*
 * Plays a named clip on target_Anim after delayTime, but only once armed. StartSuccessAction and
 * StartFailAction arm it according to bSuccessAction, and AnimPlay always arms it. Each of these
 * restarts the polling coroutine, which plays the clip once and disarms.
 */
using System.Collections;
using UnityEngine;

public class CbActionItem_AnimPlay_E206_W4 : MonoBehaviour
{
	public bool bSuccessAction = true;
	public float delayTime;

	private bool bActionStart = false;

	public Animation target_Anim;
	public string index_Anim;

	public void Start () 
	{
		bActionStart = false;
	}

	public void ResetData () 
	{
		bActionStart = false;
	}

	public void Update () {
	}

	public IEnumerator TimeCheck()
	{
		while(true)
		{
			if( bActionStart )
			{
				yield return new WaitForSeconds(delayTime);
				ActionPlay();
				bActionStart = false;
			}
		
			yield return null;
		}
	}

	public void StartSuccessAction()
	{
		if( bSuccessAction )
			bActionStart = true;

		// StopCoroutine with a string only stops coroutines started by the same string, so the
		// restart pairs with the string StartCoroutine below.
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	public void StartFailAction()
	{
		if( !bSuccessAction )
			bActionStart = true;
			
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}

	public void ActionPlay()
	{
		if( target_Anim == null ) return;
		// This looks the clip up by name on the Animation component, so a name with no matching
		// clip plays nothing.
		if( target_Anim.animation[index_Anim] == null ) return;
		
		target_Anim.Play(index_Anim);
	}

	public void AnimPlay (string index)
	{
		index_Anim = index;
		
		bActionStart = true;
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
}
