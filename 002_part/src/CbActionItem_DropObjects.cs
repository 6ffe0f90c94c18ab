/*
 * Lifts a parent object at startup and, once triggered, drops its children back down one at a time
 * in random order. A success, fail or direct start signal sets bActionStart and restarts
 * TimeCheck, which waits delayTime and then starts ActionPlay. arrPart holds the children
 * collected in Start, and ActionPlay empties it as it goes, so the drop runs once per scene start.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CbActionItem_DropObjects : MonoBehaviour
{
    /// <summary>
    /// True makes the item answer StartSuccessAction, false makes it answer StartFailAction;
    /// ActionStart ignores this flag.
    /// </summary>
    public bool bSuccessAction;
    public float delayTime;

    bool bActionStart;

    public float movingTime;
    public GameObject obj_Move;

    /// <summary>
    /// Filled with the children of obj_Move in Start; ActionPlay removes each entry after tweening
    /// it, so the list ends empty.
    /// </summary>
    public Array arrPart;

    public float startPositionY;

    public CbActionItem_DropObjects()
    {
        bSuccessAction = true;
        movingTime = 1.5f;
        arrPart = new Array();
    }

    public virtual void Start()
    {
        /// action취급방식을 주의 하자.
        /// 보통은 시작시에 자신의 객체가 started_action상황의 객체일수 있기에 behaveAction을 켜고 끄지 말고
        /// 일단 start()시점에서 멈춰둔 다음에들어 온다면 behaveAction을 시작하게 만들도록 한다.
        bActionStart = false;

        if (startPositionY <= 0)
            startPositionY = 1.5f;

        /// 시작 지점을 내 객체위로 치환한다.
        float startPosY = obj_Move.transform.position.y + startPositionY;
        // Children follow their parent, so they all sit startPositionY above where they were
        // placed; ActionPlay subtracts the same amount, so each child ends back at its placed
        // height, the default 1.5 included.
        Vector3 pos = obj_Move.transform.position;
        pos.y = startPosY;
        obj_Move.transform.position = pos;

        if (movingTime <= 0)
            movingTime = 1;


        //// 실제 사용되는 object 리스트를 갖는다.
        arrPart = new Array();
        foreach (Transform child in obj_Move.transform)
        {
            arrPart.Push(child.gameObject);
        }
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
                yield return new WaitForSeconds(delayTime);

                // ActionPlay is started by reference rather than by name, so restarting TimeCheck
                // does not stop a drop that is already running.
                StartCoroutine(ActionPlay());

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


    public virtual IEnumerator ActionPlay()
    {
        while (arrPart.length > 0)
        {
            // Integer Random.Range excludes the upper bound, so with 4 parts the index is 0 to 3,
            // and the four tweens start over about 0.06 seconds.
            int rndObject = Random.Range(0, arrPart.length);
            GameObject tmpObject = arrPart[rndObject] as GameObject;
           
           iTween.MoveTo(tmpObject, new Vector3(tmpObject.transform.position.x, tmpObject.transform.position.y - startPositionY, tmpObject.transform.position.z), movingTime);
           arrPart.RemoveAt(rndObject);
           yield return new WaitForSeconds(0.015f);
        }
    }

	public virtual void Main() {}
}
