/*
 * Tweens obj_Move to the position of posTarget with iTween after a matching signal and delayTime.
 * The target and the moved object can be set in the inspector or through SetTarget, SetObject and
 * SetTransform before the action plays. The target's position is read when ActionPlay runs, not
 * when it is assigned, so a target that moves in the meantime is followed to where it is then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_MoveObject : MonoBehaviour
{
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    public float movingTime;
    public GameObject obj_Move;
    public Transform posTarget;
    /// <summary>
    /// Easing curve passed to iTween; the default, easeOutExpo, starts fast and slows near the
    /// target.
    /// </summary>
    public iTween.EaseType easeType;

    public CbActionItem_MoveObject()
    {
        bSuccessAction = true;
        movingTime = 1.5f;
        easeType = iTween.EaseType.easeOutExpo;
    }


    public virtual void Start()
    {
        /// action취급방식을 주의 하자.
        /// 보통은 시작시에 자신의 객체가 started_action상황의 객체일수 있기에 behaveAction을 켜고 끄지 말고
        /// 일단 start()시점에서 멈춰둔 다음에들어 온다면 behaveAction을 시작하게 만들도록 한다.
        bActionStart = false;
    }

    public virtual void ResetData()
    {
        bActionStart = false;
    }

    public virtual void Update()
    {

    }

    public virtual IEnumerator TimeCheck()
    {
        while (true)
        {
            if (bActionStart)
            {
                // A signal arriving during this wait restarts the coroutine, so the delay counts
                // again from zero.
                yield return new WaitForSeconds(delayTime);

                ActionPlay();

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
        // With no target the action does nothing, and TimeCheck still clears the flag afterwards.
        if (posTarget == null)
            return;

        Vector3 tempPos = posTarget.position;
        // With movingTime at 1.5 the object reaches the target 1.5 seconds after ActionPlay runs.
        iTween.MoveTo(obj_Move, iTween.Hash("position", tempPos, "time", movingTime, "easetype", easeType));
    }

    public virtual void SetTarget(GameObject target)
    {
        // Keeps the transform rather than its position, so later moves of target change where the
        // next ActionPlay goes.
        posTarget = target.transform;
    }
    public virtual void SetObject(GameObject obj)
    {
        obj_Move = obj;
    }
    public virtual void SetTransform(Transform trans)
    {
            posTarget = trans;

    }

	public virtual void Main() {}
}
