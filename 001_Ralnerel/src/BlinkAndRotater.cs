/*
 * Alternates this object's local rotation between rotateAngle and its negation on a timer, and
 * stops for good once endTime seconds have passed since Start. Update counts stime up to waitTime,
 * then halts the timer and starts rotateAndBlinkAction. That coroutine sets the rotation, waits
 * hideWaitTime and restarts the timer, so one cycle lasts about waitTime plus hideWaitTime.
 */
using UnityEngine;
using System.Collections;

public class BlinkAndRotater : MonoBehaviour
{
    private bool isStop;
    private float stime;
    private float gstime;

    public float waitTime;
    public float hideWaitTime;
    public float endTime;
    private bool isDefault;
    public bool isChild;
    public Vector3 rotateAngle;

    private bool isPlay;

	// Use this for initialization
	void Start () {
        isDefault = true;
        timerStart();
        gstime = 0;
        isPlay = true;
	}

    void timerStart()
    {
        stime = 0;
        isStop = false;
    }

    void timerStop()
    {
        isStop = true;
        stime = 0;
    }

	// Update is called once per frame
	void Update () {
        gstime += Time.deltaTime;

        //특정 조건에서 반복하는 것을 멈추겠단뜻.
        if (gstime > endTime && isPlay)
        {
            isPlay = false;
            timerStop();
            StopCoroutine("rotateAndBlinkAction");
        }
        // Nothing runs unless both waitTime and hideWaitTime are positive; isStop keeps a second
        // coroutine from starting while one is still waiting.
        if (!isStop && waitTime > 0 && hideWaitTime > 0 && isPlay)
        {
            stime += Time.deltaTime;
            if (stime >= waitTime)
            {
                timerStop();
                StartCoroutine("rotateAndBlinkAction");
            }
        }
	}

    IEnumerator rotateAndBlinkAction()
    {
        Debug.Log("?ASD?FASD?F?ASDF?ASDF?");
        
        //default primary rotation

          if (isDefault)
        {
            isDefault = false;
            transform.localEulerAngles = new Vector3(rotateAngle.x, rotateAngle.y, rotateAngle.z);

        //original rotation

          } else
        {
            isDefault = true;
            // Example: rotateAngle (0, 30, 0) alternates between (0, 30, 0) and (0, -30, 0).
            transform.localEulerAngles = new Vector3(rotateAngle.x *-1, rotateAngle.y * -1, rotateAngle.z * -1);
        }

        yield return new WaitForSeconds(hideWaitTime);
        timerStart();
    }

    void rotatetest()
    {

    }
}
