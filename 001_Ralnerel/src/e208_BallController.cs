/*
 * Repeatedly launches a ball. BallMove destroys any earlier clone, activates CS_BallAction, and
 * after ActionDelayTime clones BallObj at StartPoint, spinning it toward TargetPoint. On arrival
 * the clone hides and TargetPoint shows for ReloadDelayTime; the clone then reappears at MidPoint
 * and flies to EndPoint, after which BallObj shows again. While isLoop is set, Update restarts the
 * cycle every LoopTime seconds. StopBallMove only ends the repetition, while OnDisable also
 * cancels pending invokes and restores the objects.
 */
using UnityEngine;

public class e208_BallController : MonoBehaviour
{
    public GameObject BallObj;
    public GameObject StartPoint;
    public GameObject TargetPoint;
    public GameObject MidPoint;
    public GameObject EndPoint;
    public GameObject CS_BallAction;

    public GameObject ball;
    public float ActionTime = 0.5f;
    public string ActionEaseType = "easeInQuad";
    public float ReloadTime = 0.5f;
    public string ReloadEaseType = "easeInQuad";
    public float ActionDelayTime;
    public float ReloadDelayTime;

    public Vector3 RotateValue = Vector3.zero;
    public float RotateTime = 1f;
    public string RotateEaseType = "linear";

    public bool isLoop;
    public float LoopTime = 3;
    /// <summary>
    /// Seconds since the current cycle started; BallMove and StopBallMove reset it to 0.
    /// </summary>
    private float TimeCheck;

    private bool isPlaying;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isLoop == true)
        {
            TimeCheck += Time.deltaTime;
            // With LoopTime 3, a new cycle starts about every 3 s even if the previous one is
            // still running; initBall then destroys the clone in flight.
            if (TimeCheck >= LoopTime)
            {
                TimeCheck = 0;
                BallMove();
            }
        }
    }

    void initBall()
    {
        if (ball != null)
        {
            // Stops the clone's tweens before destroying it, so at most one clone exists at a
            // time.
            iTween.Stop(ball);
            Destroy(ball);
            ball = null;
        }

    }

    public void StartBallMove()
    {
        // Repeated calls do nothing while playing; only StopBallMove or OnDisable clear isPlaying.
        if (isPlaying == false)
        {
            isPlaying = true;
            BallMove();
        }
    }


    void BallMove()
    {
        initBall();

        // BallMove enables looping itself, so a single start repeats no matter what isLoop was set
        // to in the inspector.
        isLoop = true;
        TimeCheck = 0;
        CS_BallAction.SetActive(true);
        Invoke("MoveAction", ActionDelayTime);
    }

    void MoveAction()
    {
        // The template hides while the clone flies. Because it is inactive when cloned, the clone
        // starts inactive too, which is why it is activated below.
        BallObj.SetActive(false);

        ball = Instantiate(BallObj, StartPoint.transform.position, EndPoint.transform.rotation) as GameObject;
        // The clone is parented beside this controller; its scale is set after parenting so it
        // takes EndPoint's scale as a local value.
        ball.transform.parent = transform.parent;
        ball.transform.localScale = EndPoint.transform.localScale;

        ball.SetActive(true);


        // The loop type keeps the clone spinning until iTween.Stop is called in MoveComplete.
        iTween.RotateBy(ball,
            iTween.Hash("amount", RotateValue,
            "time", RotateTime,
            "easetype", RotateEaseType, "looptype", iTween.LoopType.loop));


        // The completion callback is sent to this GameObject, where MoveComplete is defined.
        iTween.MoveTo(ball,
             iTween.Hash("position", TargetPoint.transform,
             "time", ActionTime,
             "easetype", ActionEaseType,
             "oncomplete", "MoveComplete",
             "oncompletetarget", gameObject
            ));
    }

    void MoveComplete()
    {
        iTween.Stop(ball);
        ball.SetActive(false);
        TargetPoint.SetActive(true);
        // EndAction is called by name after ReloadDelayTime, and CancelInvoke in OnDisable can
        // drop it.
        Invoke("EndAction", ReloadDelayTime);
    }

    void EndAction()
    {
        ball.SetActive(true);
        ball.transform.position = MidPoint.transform.position;
        TargetPoint.SetActive(false);

        iTween.RotateBy(ball,
            iTween.Hash("amount", RotateValue,
            "time", RotateTime,
            "easetype", RotateEaseType, "looptype", iTween.LoopType.loop));

        iTween.MoveTo(ball,
           iTween.Hash("position", EndPoint.transform,
           "time", ReloadTime,
           "easetype", ReloadEaseType,
           "oncomplete", "EndComplete",
           "oncompletetarget", gameObject
          ));
    }

    void EndComplete()
    {
        iTween.Stop(ball);
        BallObj.SetActive(true);
        ball.SetActive(false);
    }

    public void StopBallMove()
    {
        isLoop = false;
        TimeCheck = 0;
        isPlaying = false;
    }

    /// <summary>
    /// Clears both flags, destroys the clone, and cancels pending MoveAction or EndAction calls so
    /// none fire while disabled.
    /// </summary>
    void OnDisable()
    {
        isPlaying = false;
        StopBallMove();
        initBall();
        CancelInvoke();
        BallObj.SetActive(true);
        TargetPoint.SetActive(false);
    }

}
