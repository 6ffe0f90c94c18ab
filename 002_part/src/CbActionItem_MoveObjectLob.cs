/*
 * After a matching signal and delayTime, hands a target point to a ParabolaMove component on
 * obj_Move and tells it to start. ParabolaMove performs the lob itself; this item only decides
 * when the lob starts and where it ends. The target's position is read when ActionPlay runs, so a
 * moving target is used at its position at that moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_MoveObjectLob : MonoBehaviour
{
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    public float movingTime;
    public GameObject obj_Move;
    /// <summary>
    /// Read when ActionPlay runs; if it is null the action does nothing.
    /// </summary>
    public Transform posTarget;

    public CbActionItem_MoveObjectLob()
    {
        bSuccessAction = true;
        movingTime = 1.5f;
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
                // A new signal during this wait restarts TimeCheck, so the delay counts again from
                // zero.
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
        if (posTarget == null)
            return;

		Vector3 tempPos = posTarget.position;
		// obj_Move needs a ParabolaMove component; without one the action only logs and ends.
		ParabolaMove script = obj_Move.GetComponent(typeof(ParabolaMove)) as ParabolaMove;
		Debug.Log("scrip t : " + script);
		
		if(script != null)
		{
			Debug.Log("start");
			// The target is set before ActionStart is called, so the lob heads for the point read
			// just above.
			script.targetPosition = tempPos;
        	script.ActionStart();


		}

    }

    public virtual void SetTarget(GameObject target)
    {
        posTarget = target.transform;
    }
    public virtual void SetObject(GameObject obj)
    {
        obj_Move = obj;
    }

	public virtual void Main() {}
}
