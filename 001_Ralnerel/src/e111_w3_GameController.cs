/*
 * Runs a trimmed touch-to-paint controller. Touching a MiniGameItem plays a sound, hides the guide
 * and switches painting on for it through EnableTough. Releasing over such an item switches
 * painting off again. Nothing in Update reaches SuccessPaint. Success, fail and end flow run
 * through SuccessAction, FailAction and the CheckEndGame coroutine. ActionStart and ActionStop
 * control whether Update handles input, and an idle timer replays the wait action after
 * waitDelayTime seconds without a drag.
 */
using UnityEngine;
using System.Collections;

public class e111_w3_GameController : MonoBehaviour {
    public Camera cam;
    Ray			ray;
    RaycastHit	hit;
    public GameObject startActionItem;
    public GameObject endActionItem;
    public GameObject successActionItem;
    public GameObject failActionItem;
    public GameObject waitActionItem;
    public float waitDelayTime;
    float limitTime;
    Vector3 curPos;
	Vector3 targetScreenPos;
	Vector3 targetOffset;
    bool bActionStart;
    bool isDrag;

	public bool	bEyes;

    public GameObject touchSound;
    public GameObject dragSound;
    public GameObject guide;

    int gameState;
    int MaxGameNum;

			int		cCnt;
			int		cCnt_e;
 
 			GameObject	target					;
 			GameObject	colTarget				;

    Vector3 hitPoint;
    public GameObject endEff;
    bool isFailAction;
    Vector3 originPos;
    Vector3 originScale;
    Vector3 touchScale;
	public float tweenTime = 0.5f;
	public float	touchScaleRatio = 1200.0f/1000.0f;
 
	//=====================================
	void Start () {
		Init();
	}
	//-----------------------------
	// 랜덤 배열을 만든다.
	void ShuffleArray(GameObject[] shuffleArray)
	{
		
		// tempArray is then pointed at shuffleArray itself, so the swaps act in place. rand lies
		// in 0..Length−2 because integer Random.Range excludes its upper bound.
		GameObject[] tempArray = new GameObject[shuffleArray.Length];
		tempArray = shuffleArray;
		
        GameObject temp = null;
        for(int j = 0; j < tempArray.Length; j++)
        {
            temp = tempArray[j];
            int rand = Random.Range(0, tempArray.Length - 1);
            tempArray[j] = tempArray[rand];
            tempArray[rand] = temp;
        }

        for(int j = 0; j < shuffleArray.Length; j++)
        {
            shuffleArray[j] = tempArray[j];
            Debug.Log(j + " : " + shuffleArray[j]);
        }
	}
 
	void Init () {
        limitTime = waitDelayTime;
        // 시작 메시지.
        if (startActionItem) {
            startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
        }
        gameState = 0;
        MaxGameNum = 6;

		// Painter 초기화
		PainterInit();
	}
 
	void PainterInit() {
	}
 
    // 시작
    void ActionStart() {
        bActionStart = true;
        guide.SetActive(true);
    }
    void ActionStop() {
        // Stops input handling and also the idle countdown, since that code sits after Update's
        // early return.
        bActionStart = false;
    }

	//-----------------------------
	// 한프레임 마다 터치를 체크한다.
	void Update () {

        if (!bActionStart) { return; }

        if (bActionStart) {
			if( SHGameBase.GetTouch( cam, out ray ) ) {
                // 터치한 곳의 점을 찾는다.
				if (Physics.Raycast(ray, out hit)) {
                    // Touches while time is paused are ignored before the idle timer is reset.
                    if (Time.timeScale == 0) {
                        return;
                    }

                    limitTime = waitDelayTime;

                    if (hit.transform.gameObject.tag == "MiniGameItem") {

                        touchSound.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
 
						target = hit.transform.gameObject;
						originPos = target.transform.position;

                        guide.SetActive(false);
						ObjectTouch(target);
						isDrag = true;
                        dragSound.SetActive(true);
					}
				}
            } else if (isDrag && SHGameBase.GetDrag(cam, out ray)) {
				ray = cam.ScreenPointToRay(SHGameBase.screenPoint);

				if (Physics.Raycast(ray, out hit)) {
					if (hit.transform.gameObject.tag == "MiniGameItem") {
						colTarget = hit.transform.gameObject;
						
						// Depth comes from targetScreenPos.z; curPos is the world point under the
						// pointer, shifted by targetOffset.
						Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z);

						curPos = cam.ScreenToWorldPoint(mousePos) + targetOffset;
					} else {
						colTarget = null;
					}
				}
            } else if (isDrag && SHGameBase.GetTouchRelease(cam, out ray)) {
                // 터치 끝난 지점의 오브젝트 체크.
                if (Physics.Raycast(ray, out hit)) {
					// Releasing over a MiniGameItem switches painting off on target, which an
					// earlier touch must have set.
					if (hit.transform.gameObject.tag == "MiniGameItem") {
						target.SendMessage("EnableTough", false);
					}
				}
			
				// The drag state and sound are cleared wherever the finger lifts.
				isDrag = false;
                limitTime = waitDelayTime;
                dragSound.SetActive(false);

                bActionStart = true;
            }
		}
        // The idle countdown runs only without a drag and restarts once it drops below zero.
        if(!isDrag) {
            limitTime -= Time.deltaTime;
        }
        // 오디오 타이머.
        if (limitTime < 0) {
            limitTime = waitDelayTime;
            // 오디오 초기화
            if (waitActionItem != null) {
                waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
            }
        }
	}

    // 종료 조건 체크
    void StartCheckEndGame() {
        StartCoroutine("CheckEndGame");
    }
    IEnumerator CheckEndGame() {
			// WaitForSeconds(0) puts off the end message to a later frame.
			yield return new WaitForSeconds(0);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

    void ObjectTouch(GameObject obj) {
        obj.SendMessage("EnableTough", true);
    }
    void SuccessAction() {
        // Counts a finished round, then starts the end check.
        gameState++;
        StartCheckEndGame();
    }
    void FailAction() {
        // Tweens target back to originPos, and TouchEnd is called on this object when the tween
        // ends.
        ITweenMoveTo(target, originPos, tweenTime, 0, "TouchEnd", gameObject);

        failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }
	//-----------------------------
	// itween 액션
	void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay) {
		iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.linear));
	}

    void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay, string v_fName, GameObject v_fTarget) {
        iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.easeOutSine, "oncomplete", v_fName, "oncompletetarget", v_fTarget));
    }
    // 이펙트 뿌리기
    void ShowCleanFx() {
        // Clones endEff under its parent at the same position, leaving the template in place.
        GameObject fxObj = Instantiate(endEff) as GameObject;
        fxObj.transform.parent = endEff.transform.parent;
        fxObj.SetActive(true);
        fxObj.transform.position = endEff.transform.position;
    }

    void SuccessPaint() {
        Debug.Log("obj paint success!!");
        dragSound.SetActive(false);
        SuccessAction();
    }
}
