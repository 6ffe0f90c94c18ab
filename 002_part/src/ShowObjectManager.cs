/*
 * Keeps a set of objects hidden until an action is triggered. After `delayTime` seconds it shows
 * them and sends each a `ResetData` and a `Restart` message. The triggers are `ActionStart`,
 * `StartSuccessAction` (only honored when `bSuccessAction` is true) and `StartFailAction` (only
 * when it is false). In random mode one object is shown; otherwise every object not found in
 * `GameInfoSingleton`'s collider list is shown.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

//================================================================
// 동시 배치 되어 있는 오브젝트 중에 액션이 일어나는 오브젝트의 시작점을 활성화 시키는 매니저
//================================================================
[Serializable]
public class ShowObjectManager : MonoBehaviour
{
    public bool bSuccessAction = true;

    public float delayTime = 0;

    private bool bActionStart = false;

    public bool bRandomMode = false;

    public GameObject[] obj_Shows;

    public virtual void Start()
    {
        this.bActionStart = false;

        for (int i=0; i<obj_Shows.Length; i++)
        {
            obj_Shows[i].SetActive(false);
        }
    }

    public virtual void ResetData()
    {
        this.bActionStart = false;

        for (int i = 0; i < obj_Shows.Length; i++)
        {
            obj_Shows[i].SetActive(false);
        }
    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// The coroutine polls each frame. Once the flag is set it waits `delayTime`, plays the action,
    /// clears the flag and goes back to polling.
    /// </summary>
    public virtual IEnumerator TimeCheck()
    {
        while(true)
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
        if (bSuccessAction) bActionStart = true;
        // Stopping by name before starting keeps only one polling coroutine running; the string
        // overload must be used both to start and to stop it.
        StopCoroutine("TimeCheck");
        StartCoroutine("TimeCheck");
    }

    public virtual void StartFailAction()
    {
        // The coroutine is restarted even when the flag stays false; it then just polls.
        if (bSuccessAction == false) bActionStart = true;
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
        if (bRandomMode)
        {
            // The integer `Range` excludes its upper bound, so the index lies within the array.
            int tempRandomIndex = UnityEngine.Random.Range(0, obj_Shows.Length);

            Debug.Log(RuntimeServices.op_Addition("ActionPlay RandomIndex = ", tempRandomIndex));

            obj_Shows[tempRandomIndex].SetActive(true);
            obj_Shows[tempRandomIndex].SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
            obj_Shows[tempRandomIndex].SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            for (int i = 0; i < obj_Shows.Length; i++)
            {
                // Objects already registered as colliders in the singleton stay hidden.
                if (CheckRegisteredCollider(obj_Shows[i]) == false)
                {
                    obj_Shows[i].SetActive(true);
                    obj_Shows[i].SendMessage("ResetData", SendMessageOptions.DontRequireReceiver);
                    obj_Shows[i].SendMessage("Restart", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public virtual bool CheckRegisteredCollider(GameObject target)
    {
        UnityScript.Lang.Array cols = GameInfoSingleton.GetInstance().GetColliders();

        int i;
        // Each registered entry is compared to the target through
        // `RuntimeServices.EqualityOperator`, and the first match returns true.
        for (i = 0; i < cols.length; i++)
        {
            if (RuntimeServices.EqualityOperator(target, cols[i]))
            {
                return true;
            }
        }
        return false;
    }

    public virtual void Main()
    {

    }
}
