/*
 * Sets or clears the bStart flag of a painterTargetCam component once a matching signal arrives
 * and delayTime passes. In start mode, painting is held off from Start and after every ResetData
 * until the action plays; in stop mode, only ActionPlay touches the painter, and it turns painting
 * off. StartSuccessAction, StartFailAction and ActionStart raise bActionStart and restart
 * TimeCheck, which waits and calls ActionPlay once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_PaintTargetCamStart : MonoBehaviour
{
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    public painter painter;

    /// <summary>
    /// True makes ActionPlay start painting, false makes it stop painting.
    /// </summary>
    public bool bPaintStartMode;

    public CbActionItem_PaintTargetCamStart()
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
        if (bPaintStartMode)
            painter.bStart = false;
    }

    public virtual void ResetData()
    {
        bActionStart = false;
        // The painter is held off again here so that a replayed start item begins from a stopped
        // painter.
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
        // Even a non-matching signal restarts TimeCheck; if a matching signal is still pending,
        // its delay begins again.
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
