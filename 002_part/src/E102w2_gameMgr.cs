/*
 * Runs a tap-to-play scene: a tap or click whose raycast hits ticoCollider, or the autoPlay
 * countdown, broadcasts ActionStart to successActionItem and its children. Update stops handling
 * input once an action has played, unless replayMode is set. Each frame it also starts timeCHK,
 * which shows dialog as a hint after the player has been idle for a while.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class E102w2_gameMgr : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    private bool bActionStart;
    private float limitTime;
    public Camera cam;
    public GameObject successActionItem;
    public bool autoPlay;
    public float delayTime;
    public bool replayMode;
    public float time;
    public float startTime;
    public GameObject dialog;
    public GameObject tico;
    public GameObject ticoCollider;
    public GameObject mgrObject;
    private Animator animator;

    public E102w2_gameMgr()
    {
        bActionStart = true;
        limitTime = 30f;
    }

    public virtual void Start()
    {
        startTime = Time.time;
        DataSetting();
    }

    /// <summary>
    /// Called from Start: enables the tap target, hides mgrObject and switches tico's Animator on.
    /// </summary>
    public virtual void DataSetting()
    {
        if (ticoCollider != null)
        {
            ticoCollider.SetActive(true);
        }
        if (mgrObject != null)
        {
            mgrObject.SetActive(false);
        }
        if (tico != null)
        {
            animator = (Animator) tico.GetComponent("Animator");
            animator.enabled = true;
        }
    }

    public virtual void Update()
    {
        if (!bActionStart)
        {
            return;
        }
        if (autoPlay)
        {
            delayTime -= Time.deltaTime;
            // Once delayTime drops below zero, ActionPlay starts once.
            if (delayTime < 0f)
            {
                autoPlay = false;
                StartCoroutine_Auto(ActionPlay());
            }
        }
        if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch counts, on release or cancel; the ray reaches 100 units,
                // and taps are ignored while timeScale is 0.
                if ((Input.touches[0].phase == TouchPhase.Ended) || (Input.touches[0].phase == TouchPhase.Canceled))
                {
                    startTime = Time.time;
                    ray = cam.ScreenPointToRay(Input.touches[0].position);
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        if (Time.timeScale == 0f)
                        {
                            return;
                        }
                        CheckProcess(hit);
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A click restarts the idle timer, as a touch does.
            startTime = Time.time;
            ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100f))
            {
                if (Time.timeScale == 0f)
                {
                    return;
                }
                CheckProcess(hit);
            }
        }
        StartCoroutine_Auto(timeCHK());
    }

    public virtual void CheckProcess(RaycastHit hit)
    {
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("input : ", Input.mousePosition), ", hit object : "), hit.transform.gameObject));
        if (hit.transform.gameObject == ticoCollider)
        {
            StartCoroutine_Auto(ActionPlay());
        }
    }

    public virtual IEnumerator ActionPlay()
    {
        if (!replayMode)
        {
            bActionStart = false;
        }
        successActionItem.BroadcastMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        yield return null;
    }

    public virtual IEnumerator timeCHK()
    {
        // startTime is reset before the wait, so of the coroutines started each frame only one
        // passes per 10 seconds: with startTime 0 and time 3, the check passes at 10 and dialog
        // appears at 13.
        if (startTime + 10 <= Time.time)
        {
            startTime = Time.time;
            yield return new WaitForSeconds(time);
            dialog.SetActive(true);
        }
    }
}
