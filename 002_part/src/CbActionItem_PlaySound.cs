/*
 * Plays or stops an AudioSource a set delay after a trigger, with bPlayMode choosing between Play
 * and Stop. bSuccessAction decides whether StartSuccessAction or StartFailAction arms the timer,
 * while ActionStart always arms it. TimeCheck polls the flag each frame, waits delayTime, acts
 * once and clears the flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CbActionItem_PlaySound: MonoBehaviour
{
	public bool bSuccessAction;
	
	public bool bPlayMode;
	
	public float delayTime;
	
	bool bActionStart;

	public AudioSource sound_Action;
	public CbActionItem_PlaySound()
	{
		bSuccessAction = true;
		bPlayMode = true;
    }

    public virtual void Start() 
	{
		bActionStart = false;
	}

    public virtual void ResetData() {
        bActionStart = false;
    }

	public virtual void  Update ()
	{
		
	}

    public virtual System.Collections.IEnumerator TimeCheck() {
    
		while(true)
		{
			if(bActionStart)
			{
				yield return new WaitForSeconds(delayTime);
				 
				ActionPlay();
				bActionStart = false;
			}

			yield return null;
		}
	}

        public virtual void StartSuccessAction() {
        if(bSuccessAction)
            bActionStart = true;

        // The string form is needed because StopCoroutine by name only stops coroutines started by
        // name. The restart also drops a pending wait, so the delay counts again from this call.
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void  StartFailAction (){
        if(!bSuccessAction)
            bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionStart (){
		bActionStart = true;
		
		StopCoroutine("TimeCheck");
		StartCoroutine("TimeCheck");
	}
	
	public virtual void  ActionPlay (){
		if(bPlayMode)
			sound_Action.Play();
		else
			sound_Action.Stop();
	}
}
