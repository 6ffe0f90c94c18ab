/*
 * Plays sound_Action once as a one-shot at the world origin after a matching signal and delayTime.
 * Each signal sets bActionStart and restarts TimeCheck, which waits, calls ActionPlay and clears
 * the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_PlayAudioClip : MonoBehaviour
{
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    /// <summary>
    /// If no clip is assigned, the test in ActionPlay skips playback and nothing is heard.
    /// </summary>
    public AudioClip sound_Action;

    public CbActionItem_PlayAudioClip()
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

    public virtual void Update()
    {

    }

    public virtual IEnumerator TimeCheck()
    {
        while (true)
        {
            if (bActionStart)
            {
                // Repeated signals during this wait restart the coroutine, so the sound plays
                // once, delayTime after the last signal.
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
        if (sound_Action)
            AudioSource.PlayClipAtPoint(sound_Action, Vector3.zero);
    }
	public virtual void Main() {}
}
