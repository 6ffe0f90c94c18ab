/*
 * Changes scene after a matching signal and a delay. It hands the change to an object tagged
 * AppMgr when one exists and loads the scene directly otherwise. Each signal sets bActionStart and
 * restarts TimeCheck, which waits delayTime and calls ActionPlay once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_LoadLevelApplyLoadCutScene : MonoBehaviour
{
    public bool bSuccessAction;
    public string sceneName;
    public float delayTime;

    bool bActionStart;


    public CbActionItem_LoadLevelApplyLoadCutScene()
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
        if (bSuccessAction)
        {
            bActionStart = true;
        }
        // A signal that does not match still restarts TimeCheck, so any pending delay starts
        // again.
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
        // FindWithTag returns null when no active object has the tag, and that sends control to
        // the direct-load branch.
        GameObject mgr = GameObject.FindWithTag("AppMgr");
        if (mgr != null) {
            // DontRequireReceiver stops these calls from raising an error when the manager lacks
            // the method; the scene mode is sent before the scene name.
            mgr.gameObject.SendMessage ("SetChangeSceneMode", 0, SendMessageOptions.DontRequireReceiver); /// 0 normal load
            mgr.gameObject.SendMessage ("SetSceneName", sceneName, SendMessageOptions.DontRequireReceiver);
        }else{
            // The name is kept in World.loadedLevelName and saved in PlayerPrefs under that key
            // before the load, so it can still be read after the scene changes.
            World.loadedLevelName = sceneName;
            PlayerPrefs.SetString ("World.loadedLevelName", World.loadedLevelName);
             Application.LoadLevel(sceneName);
        }
        
    }

	public virtual void Main() {}

}
