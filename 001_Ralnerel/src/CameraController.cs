/*
 * Moves gameCamera between a wide shot at OriginCamPos and a close follow of targetObj, using
 * iTween for the transitions. Update zooms in once the target's z exceeds zoomPos's z and zooms
 * back out when it drops below. While past that line, it also zooms out one second after the
 * target's Animator settles into Base Layer.Idle, and zooms in again when it leaves. While zoomed
 * in and no zoom action is flagged, the camera tracks the target each frame with x clamped between
 * the first two CameraLockRange points. The bool flags keep each transition from restarting every
 * frame.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour 
{
    public GameObject targetObj;
    public float distance;
    public GameObject gameCamera;
    public GameObject OriginCamPos;
    public Transform zoomPos;
    public Transform[] CameraLockRange;
    public bool isZoomCamera;
    bool isZoomingMode;
    bool isCameraTrigger;

    bool isEnableTweenAction;
    bool isDisableTweenAction;
    bool isZoomAction;
    bool modeLockKey;

    int tempIdleCount;
    Vector3 tempCameraPosition;
    public float zoomZ;
    public float zoomY;
    public float angle;
    private float posX;
	// Use this for initialization
	void Start () 
    {
        // isEnableTweenAction and isDisableTweenAction are kept opposite, so only the first frame
        // after crossing zoomPos calls zoomIn or zoomOut; setting isZoomCamera here overrides any
        // Inspector value.
        isEnableTweenAction = true;
        isDisableTweenAction = false;
        modeLockKey = true;
        isZoomCamera = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // SetMove(false) freezes all of this logic, including pending zoom switches.
        if (!isZoomCamera) return;
        Vector3 targetPos = targetObj.transform.position;
        if (zoomPos.position.z < targetPos.z)
        {
            
            // Only layer 0 is checked, matched against the hash of the full state path.
            int stateHash = Animator.StringToHash("Base Layer.Idle");
            AnimatorStateInfo stateInfo = targetObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (stateInfo.nameHash == stateHash && isZoomAction == false)
            {
                //idle 상태
                if (modeLockKey == false)
                {
                    modeLockKey = true;
                    Debug.Log("idle");
                    // Restarting the coroutine resets its one-second wait; the non-idle branch
                    // stops it, so the zoom-out happens only if Idle lasts that long.
                    StopCoroutine("autoZoomOut");
                    StartCoroutine("autoZoomOut");
                    
                }
            }
            else
            {
                if (modeLockKey == true)
                {
                    modeLockKey = false;
                    Debug.Log("No idle");
                    StopCoroutine("autoZoomOut");
                    // Setting the flags here keeps the distance check below from calling zoomIn a
                    // second time in the same frame.
                    isEnableTweenAction = false;
                    isDisableTweenAction = true;
                    zoomIn(targetPos);
                }
            }
        }

        
        //일정 공간을 벗어나면 줌인을 해준다.
        if (zoomPos.position.z < targetPos.z)
        {
            if (isEnableTweenAction == true)
            {
                isEnableTweenAction = false;
                isDisableTweenAction = true;
                zoomIn(targetPos);
            }
        }
        else
        {
            if (isDisableTweenAction == true)
            {
                isEnableTweenAction = true;
                isDisableTweenAction = false;
                zoomOut();
            }
        }
        // zoomIn sets isCameraTrigger true and zoomOut sets it false, so following happens only in
        // the zoomed-in state.
        if (!isZoomAction && isCameraTrigger)
        {
            // Example: with range points at x 0 and 10, a target at x 12 gives posX 10, and one at
            // x 4 gives posX 4.
            if (targetPos.x < CameraLockRange[0].position.x)
            {
                posX = CameraLockRange[0].position.x;
            }
            else if (targetPos.x > CameraLockRange[1].position.x)
            {
                posX = CameraLockRange[1].position.x;
            }
            else
            {
                posX = targetObj.transform.position.x;
            }

            // CameraLockRange needs at least three entries. Inside the x range and before the
            // third point's z, the camera takes the target's x; otherwise it takes the clamped
            // posX. Both paths use the same tilt and zoomY height.
            if (targetPos.x > CameraLockRange[0].position.x)
            {
                if (targetPos.x < CameraLockRange[1].position.x)
                {
                    if (targetPos.z < CameraLockRange[2].position.z)
                    {
                        gameCamera.transform.rotation = Quaternion.Euler(OriginCamPos.transform.localEulerAngles.x + angle,
                                                                         OriginCamPos.transform.localEulerAngles.y,
                                                                         OriginCamPos.transform.localEulerAngles.z);


                        iTween.MoveUpdate(gameCamera, iTween.Hash("x", targetObj.transform.position.x,
                                                                    "y", zoomY,
                                                                    "z", targetObj.transform.position.z - zoomZ
                                                                    ));
                        return;
                    }
                }
            }
            gameCamera.transform.rotation = Quaternion.Euler(OriginCamPos.transform.localEulerAngles.x + angle,
                                                             OriginCamPos.transform.localEulerAngles.y,
                                                             OriginCamPos.transform.localEulerAngles.z);
    

            iTween.MoveUpdate(gameCamera, iTween.Hash("x", posX,
                                                      "y", zoomY,
			                                          "z", targetObj.transform.position.z - zoomZ
			                                          ));
        }
	}
	
	public void SetMove(bool isMove)
    {
        isZoomCamera = isMove;
    }
    

    /// <summary>
    /// The flag changes only after the wait, never during the zoomIn or zoomOut call that started
    /// it.
    /// </summary>
    IEnumerator cameraMoveTrigger(bool triggler, float delay)
    {

        yield return new WaitForSeconds(delay);
        isCameraTrigger = triggler;

    }

    IEnumerator autoZoomOut()
    {
        yield return new WaitForSeconds(1);
        zoomOut();
    }

    /// <summary>
    /// While isZoomAction is true, Update neither tracks the target nor treats Idle as a cue to
    /// zoom out.
    /// </summary>
    void startZoomAction()
    {
        isZoomAction = true;
        Debug.Log("startZoomAction");
    }

    void endZoomAction()
    {
        isZoomAction = false;
        Debug.Log("endZoomAction");
    }

    void zoomIn(Vector3 targetPos)
    {
        
        // Stopping existing tweens first cancels a running zoomOut, so its move and rotation don't
        // continue alongside these.
        iTween.Stop(gameCamera);
        StartCoroutine(cameraMoveTrigger(true,0));
        iTween.RotateTo(gameCamera, iTween.Hash("x", OriginCamPos.transform.localEulerAngles.x + angle,
                                                "y", OriginCamPos.transform.localEulerAngles.y,
                                                "z", OriginCamPos.transform.localEulerAngles.z,
                                                "time", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
        Debug.Log("Zoom in Rangein");

        // posX is whatever the last follow frame clamped it to.
        iTween.MoveUpdate(gameCamera,iTween.Hash("x", posX,
                                                 "y", zoomY,
                                                 "z", targetObj.transform.position.z - zoomZ,
                                                 "time", 2.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo));
    }

    void zoomOut()
    {
        Debug.Log("Zoom Out");
        StartCoroutine(cameraMoveTrigger(false, 0));
        // Passing the Transform makes iTween take OriginCamPos's position and rotation as
        // destinations: the move takes 1.5 s and the rotation 1 s.
        iTween.MoveTo(gameCamera, iTween.Hash("position", OriginCamPos.transform, "time", 1.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutExpo));
        iTween.RotateTo(gameCamera, iTween.Hash("rotation", OriginCamPos.transform, "time", 1, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear));
    }
    
    #region 각각 도우미 함수.

    /// <summary>
    /// 초기화 함수
    /// </summary>
    public void initState()
    {
        // Cancels pending auto zoom-out and trigger changes as well as any camera tween, leaving
        // the camera wherever it currently is.
        StopAllCoroutines();
        iTween.Stop(gameCamera);
    }
    #endregion
}
