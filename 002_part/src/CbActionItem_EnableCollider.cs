/*
 * Turns on the colliders of a list of objects after a signal and a delay. StartSuccessAction,
 * StartFailAction or ActionStart set bActionStart and restart TimeCheck, which waits delayTime,
 * calls ActionPlay once and clears the flag, then keeps polling each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_EnableCollider : MonoBehaviour
{
    /// <summary>
    /// ActionPlay skips null entries; every other entry needs a collider component.
    /// </summary>
    public List<GameObject> colliderItems = new List<GameObject>();
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;


    public CbActionItem_EnableCollider()
    {
        bSuccessAction = true;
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
        // bSuccessAction picks which signal counts: true answers success, false answers fail.
        if (bSuccessAction)
        {
            bActionStart = true;
        }
        // Stopping by name and restarting cancels a pending wait, but bActionStart stays set, so
        // the delay starts over from zero.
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
        GameObject tmpObject = null;

        foreach (object iter in colliderItems)
        {
            tmpObject = iter as GameObject;

            if (tmpObject != null)
            {
                tmpObject.collider.enabled = true;
            }
        }
    }

	public virtual void Main() {}
}
