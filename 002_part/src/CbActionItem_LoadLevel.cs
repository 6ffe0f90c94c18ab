/*
 * Loads the scene named sceneName once a matching signal arrives and delayTime has passed. Each
 * signal sets bActionStart and restarts TimeCheck, which waits, calls ActionPlay and clears the
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_LoadLevel : MonoBehaviour
{
    public bool bSuccessAction;
    public string sceneName;
    public float delayTime;

    /// <summary>
    /// Set by a matching signal, and cleared by Start, by ResetData and after ActionPlay runs.
    /// </summary>
    bool bActionStart;


    public CbActionItem_LoadLevel()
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
                // Restarting TimeCheck during this wait discards it, so repeated signals keep
                // pushing the load back by delayTime.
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
        // sceneName must name a scene in the build settings for the load to succeed.
        Application.LoadLevel(sceneName);
    }
	public virtual void Main() {}
}
