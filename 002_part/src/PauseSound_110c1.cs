/*
 * Plays or pauses sound_Action after delayTime, once armed by ActionStart or, depending on
 * bSuccessAction, by the success or fail entry point; every entry point restarts the TimeCheck
 * coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PauseSound_110c1 : MonoBehaviour{
    public bool bSuccessAction = true;    // Success:True, Fail:False
    public bool bPlayMode = true;         // True:Play, False:Pause
    public float delayTime;

    bool bActionStart;

    public AudioSource sound_Action;

    public virtual void Start(){
        bActionStart = false;
    }
    public virtual void ResetData(){
        bActionStart = false;
    }
    public virtual void Update(){}
    /// <summary>
    /// Polls the armed flag every frame; once it is set, waits delayTime, acts, disarms, and keeps
    /// polling.
    /// </summary>
    public virtual IEnumerator TimeCheck(){
        while(true){
            if(bActionStart){
                // Delay Time Set
                yield return new WaitForSeconds(delayTime);

                ActionPlay();

                bActionStart = false;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Restarting the coroutine drops any wait in progress, so a repeated call restarts the delay;
    /// when bSuccessAction is false the flag is not set, but an already armed flag still fires
    /// after a full delay.
    /// </summary>
    public virtual void StartSuccessAction(){
        if(bSuccessAction) bActionStart = true;  
        
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }
    public virtual void StartFailAction(){
        if(!bSuccessAction) bActionStart = true;

        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }
    public virtual void ActionStart(){
        bActionStart = true;

        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }
    public virtual void ActionPlay(){
        if(bPlayMode){
            // Play
            sound_Action.Play();
        } else {
            // Pause
            sound_Action.Pause();
        }
    }
    public virtual void Main(){}
}
