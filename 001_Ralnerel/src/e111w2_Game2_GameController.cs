/*
 * Drives a wipe-to-reveal mini-game. Touching an item tagged MiniGameItem switches painting on for
 * it through EnableTough. While the finger is down or dragging, a second ray from cam_check
 * disables each hidden check object in col it passes over, and the ones in col_e as well when
 * bEyes is set. Once every required check object is cleared, SuccessPaint stops input and the end
 * action fires from a coroutine. An idle timer, paused during drags, replays the wait action and
 * guide. Camera helpers tween moveCam to entries of camPos, and MoveNext then activates the
 * matching camScene.
 */
using UnityEngine;
using System.Collections;

public class e111w2_Game2_GameController : MonoBehaviour {
    public Camera cam;
	/// <summary>
	/// Used only for the ray that finds hidden check objects.
	/// </summary>
	public Camera cam_check;
    Ray			ray;
	Ray			ray2;
    RaycastHit	hit;
	RaycastHit	hit2;
    public GameObject startActionItem;
    public GameObject endActionItem;
    public GameObject successActionItem;
    public GameObject failActionItem;
    public GameObject waitActionItem;
    /// <summary>
    /// Seconds without a drag before the wait action and guide replay.
    /// </summary>
    public float waitDelayTime;
    float limitTime;
    Vector3 curPos;
	Vector3 targetScreenPos;
	Vector3 targetOffset;
    bool bActionStart;
    bool isDrag;

	/// <summary>
	/// When true, col_e must also be cleared. col_e is read with the same loop index as col and
	/// may differ in length from it.
	/// </summary>
	public bool	bEyes;

    public GameObject touchSound;
    public GameObject dragSound;
    public GameObject guide;
    public GameObject touchEff;
    public GameObject[] camPos;
    public GameObject[] camScene;

    int gameState;
    int MaxGameNum;

			/// <summary>
			/// Incremented once per check object disabled; compared with the array lengths to
			/// detect success.
			/// </summary>
			int		cCnt;
			int		cCnt_e;
 
 			/// <summary>
 			/// Last touched MiniGameItem; the drag and release branches send EnableTough to it.
 			/// </summary>
 			GameObject	target					;
 			GameObject	colTarget				;

    Vector3 hitPoint;
    public GameObject endEff;
    bool isFailAction;
    Vector3 originPos;
    Vector3 originScale;
    Vector3 touchScale;
    public float curZ;
	public float tweenTime = 0.5f;
	public float	touchScaleRatio = 1200.0f/1000.0f;
	public GameObject moveCam;
	public float camOriginTime = 0.2f;
	public float camZoomTime = 0.5f;
	/// <summary>
	/// World-space shift added to the touch effect so it sits offset from the touched point.
	/// </summary>
	public float	curX = 0.75f;
	public float	curY = 0.55f;

    /// <summary>
    /// Index into camScene that MoveNext activates; each MoveCam method sets it before its tween
    /// starts.
    /// </summary>
    int	camNum = 10;

	public GameObject[]		col;
	public GameObject[]		col_e;
 
	//=====================================
	void Start() {
		Init();
	}
	//-----------------------------
	// 랜덤 배열을 만든다.
	void ShuffleArray(GameObject[] shuffleArray) {
		
		// tempArray is then pointed at the same array, so the swaps act directly on shuffleArray
		// and the second loop only rewrites and logs. Integer Random.Range excludes its upper
		// bound, so rand lies in 0..Length−2.
		GameObject[] tempArray = new GameObject[shuffleArray.Length];
		tempArray = shuffleArray;
		
        GameObject temp = null;
        for(int j = 0; j < tempArray.Length; j++) {
            temp = tempArray[j];
            int rand = Random.Range(0, tempArray.Length - 1);
            tempArray[j] = tempArray[rand];
            tempArray[rand] = temp;
        }

        for(int j = 0; j < shuffleArray.Length; j++) {
            shuffleArray[j] = tempArray[j];
            Debug.Log(j + " : " + shuffleArray[j]);
        }
	}
 
	void Init() {
        limitTime = waitDelayTime;
        // 시작 메시지.
        if (startActionItem != null) {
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

	//-----------------------------
	// 한프레임 마다 터치를 체크한다.
	void Update() {

		if (!bActionStart) { return; }
		
		if( bActionStart ) {
			if( SHGameBase.GetTouch( cam, out ray ) ) {
                // 터치한 곳의 점을 찾는다.
				ray = cam.ScreenPointToRay(SHGameBase.screenPoint);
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
						
						// 스크린 포지션을 취득
						targetScreenPos = cam.WorldToScreenPoint(hit.transform.gameObject.transform.position);
						// 오브젝트를 의도한 포지션으로 보내기 위해, 오브젝트와 터치한 포지션의 오프셋 값을 구한다
						targetOffset = hit.transform.gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, targetScreenPos.z));
					}
					
					// Touching a UFO-tagged object plays the fail action; input is not stopped.
					if( hit.transform.gameObject.tag == "UFO" ) {
						failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					}
				}
				// The check ray uses the same screen point as the touch ray. A disabled check
				// object no longer blocks raycasts, so each one is counted once.
				ray2 = cam_check.ScreenPointToRay(SHGameBase.screenPoint);
				if(Physics.Raycast(ray2, out hit2)) {
					for(int i = 0 ; bActionStart && (i < col.Length || (bEyes && i < col_e.Length)) ; i++){
						if(i < col.Length && hit2.transform.gameObject == col[i]) {
							col[i].SetActive(false);
							cCnt++;
							// Clearing all of col switches painting off on target and hides it;
							// target must have been set by an earlier touch.
							if(cCnt == col.Length){
								target.SendMessage("EnableTough", false);
								target.SetActive(false);
							}
						}
						if(bEyes && i < col_e.Length){
							if(hit2.transform.gameObject == col_e[i]) {
								col_e[i].SetActive(false);
								cCnt_e++;
								if(cCnt_e == col_e.Length){
									target.SendMessage("EnableTough", false);
									target.SetActive(false);
								}
							}
						}

						if(bEyes){
							// With 5 col and 3 col_e objects, success comes when cCnt + cCnt_e
							// reaches 8. Setting bActionStart false makes later frames skip input.
							if(cCnt + cCnt_e == col.Length + col_e.Length) {
								SuccessPaint();
								bActionStart = false;	
							}
						}else{
							if(cCnt == col.Length) {
								SuccessPaint();
								bActionStart = false;	
							}
						}
					}	

				}
            } else if (isDrag && SHGameBase.GetDrag(cam, out ray)) {
				ray = cam.ScreenPointToRay(SHGameBase.screenPoint);

				if (Physics.Raycast(ray, out hit)) {
					if (hit.transform.gameObject.tag == "MiniGameItem") {
						colTarget = hit.transform.gameObject;

                        // The screen point is turned into a world point at colTarget's screen
                        // depth, then shifted by curX, curY and curZ to place the touch effect.
                        curPos = cam.ScreenToWorldPoint(new Vector3(SHGameBase.screenPoint.x, SHGameBase.screenPoint.y,
                            cam.WorldToScreenPoint(colTarget.transform.position).z));
                        curPos.x += curX;
                        curPos.y += curY;
                        curPos.z += curZ;
                        touchEff.transform.position = curPos;
                        touchEff.SetActive(true);
					} else {
						colTarget = null;
					}
				}
				// The same check-object clearing as on touch runs on every drag frame, so sweeping
				// across the face clears everything the finger passes.
				ray2 = cam_check.ScreenPointToRay(SHGameBase.screenPoint);
				if(Physics.Raycast(ray2, out hit2)) {
					for(int i = 0 ; bActionStart && (i < col.Length || (bEyes && i < col_e.Length)) ; i++){
						if(i < col.Length && hit2.transform.gameObject == col[i]) {
							col[i].SetActive(false);
							cCnt++;
							if(cCnt == col.Length){
								target.SendMessage("EnableTough", false);
								target.SetActive(false);
							}
						}
						if(bEyes && i < col_e.Length){
							if(hit2.transform.gameObject == col_e[i]) {
								col_e[i].SetActive(false);
								cCnt_e++;
								if(cCnt_e == col_e.Length){
									target.SendMessage("EnableTough", false);
									target.SetActive(false);
								}
							}
						}
						if(bEyes){
							if(cCnt + cCnt_e == col.Length + col_e.Length) {
								SuccessPaint();
								bActionStart = false;	
							}
						}else{
							if(cCnt == col.Length) {
								SuccessPaint();
								bActionStart = false;	
							}
						}
					}	
				}
            } else if (isDrag && SHGameBase.GetTouchRelease(cam, out ray)) {
                // 터치 끝난 지점의 오브젝트 체크.
                if (Physics.Raycast(ray, out hit)) {
					// Releasing over a MiniGameItem switches painting off on target. The drag
					// state, drag sound and effect below are cleared wherever the finger lifts.
					if (hit.transform.gameObject.tag == "MiniGameItem") {
						target.SendMessage("EnableTough", false);
					}
				}
			
				isDrag = false;
                limitTime = waitDelayTime;
                dragSound.SetActive(false);

                touchEff.SetActive(false);
                bActionStart = true;
            }
		}
        // The countdown runs only without a drag. When it drops below zero it restarts, and the
        // guide is shown only if a wait action exists.
        if (!isDrag) {
            limitTime -= Time.deltaTime;
        }
        // 오디오 타이머.
        if (limitTime < 0) {
            limitTime = waitDelayTime;
            // 오디오 초기화
            if (waitActionItem != null) {
                waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
                guide.SetActive(true);
            }
        }
	}

    // 종료 조건 체크
    void StartCheckEndGame() {
        StartCoroutine("CheckEndGame");
    }
    /// <summary>
    /// WaitForSeconds(0) puts off the end message to a later frame than the success.
    /// </summary>
    IEnumerator CheckEndGame() {
			yield return new WaitForSeconds(0);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }

    void ObjectTouch(GameObject obj) {
        obj.SendMessage("EnableTough", true);
    }
    /// <summary>
    /// Counts a finished round in gameState, then starts the end check.
    /// </summary>
    void SuccessAction() {
        gameState++;
        StartCheckEndGame();
    }
    void FailAction() {
        // Tweens target back to originPos with easeOutSine and calls TouchEnd on this object when
        // the tween completes.
        ITweenMoveTo(target, originPos, tweenTime, 0, "TouchEnd", gameObject);

        failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
    }
	//-----------------------------
	// itween 액션
	void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay) {
		// Linear move with no completion callback.
		iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.linear));
	}

    void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay, string v_fName, GameObject v_fTarget) {
        iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.easeOutSine, "oncomplete", v_fName, "oncompletetarget", v_fTarget));
    }
    // 이펙트 뿌리기
    void ShowCleanFx() {
        // Clones endEff under the same parent at the same position, so the template stays
        // available for later calls.
        GameObject fxObj = Instantiate(endEff) as GameObject;
        fxObj.transform.parent = endEff.transform.parent;
        fxObj.SetActive(true);
        fxObj.transform.position = endEff.transform.position;
    }

    void SuccessPaint() {
        Debug.Log("obj paint success!!");
        dragSound.SetActive(false);
		touchEff.SetActive(false);
        SuccessAction();
    }
    void MoveCamOrigin() {
        camNum = 0;
        // Sets camNum to 0 and has no oncomplete, so returning to the origin never activates a
        // camScene.
        iTween.MoveTo(moveCam, iTween.Hash("position", camPos[0].transform.position, "time", camOriginTime, "easeType", iTween.EaseType.linear));
    }
    void MoveCamEyes() {
        camNum = 1;
        iTween.MoveTo(moveCam, iTween.Hash("position", camPos[1].transform.position, "time", camZoomTime, "easeType", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
    }
    void MoveCamMouth() {
        camNum = 2;
        iTween.MoveTo(moveCam, iTween.Hash("position", camPos[2].transform.position, "time", camZoomTime, "easeType", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
    }
    void MoveCamNose() {
        camNum = 3;
        iTween.MoveTo(moveCam, iTween.Hash("position", camPos[3].transform.position, "time", camZoomTime, "easeType", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
    }
    void MoveNext() {
        // Called when a zoom tween completes; camScene needs an entry for each camNum used.
        camScene[camNum].SetActive(true);
    }
}
