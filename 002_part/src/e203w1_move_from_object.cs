/*
 * Slides every object in obj_Move from a target position to where it currently stands, using
 * iTween.MoveFrom after delayTime seconds. The position is the world origin when no target is set.
 * Each start message restarts the TimeCheck coroutine, which waits while the flag is set, then
 * plays the move and clears the flag.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class e203w1_move_from_object : MonoBehaviour {
    public bool bSuccessAction = true;
    public float delayTime;
    public GameObject[] obj_Move;
    public Transform target_Transform; 
    public float movingTime = 1.5f;
    private bool bActionStart = false;
    public virtual void Start() { bActionStart = false; }
    public virtual void ResetData() { bActionStart = false; }
    public virtual void Update () { }
    public virtual IEnumerator TimeCheck() {
        while(true)
        {
            if(bActionStart)
            {
                yield return new WaitForSeconds (delayTime);
                ActionPlay();
                bActionStart = false;
            }  
            yield return null;
        }
    }
    /// <summary>
    /// bSuccessAction decides whether the success or the fail message arms the move, and the other
    /// message only restarts the waiting coroutine.
    /// </summary>
    public virtual void StartSuccessAction() { if(bSuccessAction) bActionStart = true; StopCoroutine("TimeCheck"); StartCoroutine("TimeCheck"); }
    public virtual void StartFailAction() { if(!bSuccessAction) bActionStart = true; StopCoroutine("TimeCheck"); StartCoroutine("TimeCheck"); }
    public virtual void ActionStart() { bActionStart = true; StopCoroutine("TimeCheck"); StartCoroutine("TimeCheck"); }
    public virtual void ActionPlay() {
        Vector3 toPosition = Vector3.zero;
        if(target_Transform != null) toPosition = target_Transform.position;
        for(int i = 0; i < obj_Move.Length; i++)
            iTween.MoveFrom(obj_Move[i],iTween.Hash("position",toPosition,"time",movingTime));
    }
}
