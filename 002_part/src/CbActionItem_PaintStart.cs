/*
 * Switches the bStart flag of a painter component on or off after a matching signal and delayTime.
 * With bPaintStartMode true, the item turns painting off in Start and ResetData and turns it on
 * when it plays; with it false, it only turns painting off when it plays. Each signal sets
 * bActionStart and restarts TimeCheck, which waits and then calls ActionPlay once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_PaintStart : MonoBehaviour
{
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    public painter painter;

    /// <summary>
    /// True makes this item start painting, false makes it stop painting.
    /// </summary>
    public bool bPaintStartMode;

    public CbActionItem_PaintStart()
    {
        bSuccessAction = true;
        bPaintStartMode = true;
    }

    public virtual void Start()
    {
        /// action취급방식을 주의 하자.
        /// 보통은 시작시에 자신의 객체가 started_action상황의 객체일수 있기에 behaveAction을 켜고 끄지 말고
        /// 일단 start()시점에서 멈춰둔 다음에들어 온다면 behaveAction을 시작하게 만들도록 한다.
        bActionStart = false;
        // Only start mode forces painting off here, so a stop item leaves the painter unchanged
        // until it plays.
        if (bPaintStartMode)
            painter.bStart = false;
    }

    public virtual void ResetData()
    {
        bActionStart = false;
        if (bPaintStartMode)
            painter.bStart = false;
    }

    public virtual IEnumerator TimeCheck()
    {
        while (true)
        {
            if (bActionStart)
            {
                yield return new WaitForSeconds(delayTime);

                ActionPlay();

                bActionStart = false;
            }

            yield return null;
        }
    }

    public virtual void StartSuccessAction()
    {
        Debug.Log("StartSuccessAction");

        if (bSuccessAction)
        {
            bActionStart = true;
        }
        // Restarting TimeCheck resets any pending delay even when this signal does not match
        // bSuccessAction.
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
        if (bPaintStartMode)
            painter.bStart = true;
        else
            painter.bStart = false;

    }
	public virtual void Main() {}
}
