/*
 * Sets every Animator in AnimatorItems to enabled or disabled, per bEnalbe, delayTime seconds
 * after an action is armed. Callers arm it with ActionStart, or with StartSuccessAction or
 * StartFailAction, which arm only when bSuccessAction matches that outcome. Every start call
 * restarts the TimeCheck coroutine, which polls the armed flag each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DisableAnimator : MonoBehaviour
{
    public List<GameObject> AnimatorItems;
    public bool bEnalbe;
    public bool bSuccessAction;
    public float delayTime;
    private bool bActionStart;

    public DisableAnimator()
    {
        AnimatorItems = new List<GameObject>();
        bSuccessAction = true;
    }

    public virtual void Start()
    {
        bActionStart = false;
    }

    public virtual void ResetData()
    {
        bActionStart = false;
    }

    public virtual IEnumerator TimeCheck()
    {
        while (true)
        {
            if (bActionStart)
            {
                // Restarting TimeCheck cancels a wait in progress, so the delay counts from the
                // latest start call.
                yield return new WaitForSeconds(delayTime);
                ActionPlay();
                // Cleared after playing so the loop goes back to polling; ResetData clears it as
                // well, but only stops arming whose wait has not yet begun.
                bActionStart = false;
            }
            yield return null;
        }
    }

    public virtual void StartSuccessAction()
    {
        if (bSuccessAction)
        {
            bActionStart = true;
        }
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void StartFailAction()
    {
        if (!bSuccessAction)
        {
            bActionStart = true;
        }
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void ActionStart()
    {
        bActionStart = true;
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void ActionPlay()
    {
        GameObject item = null;
        Animator animator = null;
        var enumerator = UnityRuntimeServices.GetEnumerator(AnimatorItems);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // Entries are coerced to GameObject before the cast.
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            item = (GameObject) current;
            // Null list entries are skipped.
            if (item != null)
            {
                animator = (Animator) item.GetComponent(typeof(Animator));
                UnityRuntimeServices.Update(enumerator, item);
                animator.enabled = bEnalbe;
            }
        }
    }
}
