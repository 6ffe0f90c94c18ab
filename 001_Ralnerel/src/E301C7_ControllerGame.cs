/*
 * Tap-to-choose game of totalGameCount rounds, where curIndex is the current round. GameStart
 * hands the round index to the action player, or ends the game once every round is done. While
 * input is enabled, a new tap raycasts from gameCam. Only "CollisionBox" items whose index equals
 * curIndex respond, and their bCorrect flag picks success or fail. Success advances the round and
 * disables input; fail only restarts the hint timer.
 */
using UnityEngine;

public class E301C7_ControllerGame : MonoBehaviour {

	public Camera showCam;
	public Camera gameCam;
	public GameObject actionItemPlayer;
	public GameObject touchInduceEff;

	public Transform camOriginForm;
	public Transform[] camZoomForms;

	public AudioSource camMoveSound;

	private bool bActionStart = false;
	private RaycastHit hit;
	private GameObject hitObj = null;
	private int curIndex = 0;

	public int totalGameCount = 6;

	/// <summary>
	/// Round most recently solved. It stays -1 until the first success, and ZoomInItem indexes
	/// camZoomForms with it.
	/// </summary>
	private int lastIndex = -1;

	//=================================================================
	// 초기화
	//=================================================================	
	void Start () {
		GameStart ();
	}
	
	//=================================================================
	// 업데이트
	//=================================================================	

	void Update () {
		if (Time.timeScale == 0)
			return;

		if (!bActionStart)
			return;

		if (Input.touchCount > 0) {
			// Only the most recent touch is read, and only on the frame it begins.
			Touch touch = Input.GetTouch(Input.touchCount-1);
			
			if (touch.phase == TouchPhase.Began) {
				CheckProcess ();
			}
		}
	}

	// 터치 처리
	void CheckProcess() {
		if (isItemClicked()) {
			if(hit.transform.CompareTag("CollisionBox")) {
				hitObj = hit.transform.gameObject;
				E301C7_GameItem gameItem = hitObj.GetComponent<E301C7_GameItem>();

				// Items that belong to other rounds are ignored, so a tap on them does nothing.
				if(gameItem.index == curIndex) {
					hitObj.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);

					if(gameItem.bCorrect) {
						SetSuccessStep();
					} else {
						SetFailStep();
					}
				}
			}
		}
	}

	bool isItemClicked() {
		Ray ray = gameCam.ScreenPointToRay(Input.GetTouch(Input.touchCount-1).position);

		if (Physics.Raycast (ray, out hit, 10000)) {
			return true;
		}

		return false;
	}

	// 게임 전체 시작
	void GameStart() {
		// Ends the game once curIndex reaches totalGameCount; for example, the default of 6 ends
		// after six successes.
		if (curIndex >= totalGameCount) {
			GameEnd ();
			return;
		}

		actionItemPlayer.SendMessage ("SetIndex", curIndex, SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage ("GameStart", SendMessageOptions.DontRequireReceiver);
	}

	// 줌인, 선택한 카드 뽑기
	void ZoomInItem() {
		float moveTime = 1.0f;

		// Moves and sounds only when the camera is not already at the zoom form, within 0.001
		// units.
		if (Vector3.Distance (showCam.transform.position, camZoomForms [lastIndex].position) > 0.001f) {
			camMoveSound.Play();
			iTween.MoveTo (showCam.gameObject, iTween.Hash("position", camZoomForms [lastIndex].position, "time", moveTime, "easetype", iTween.EaseType.easeOutCubic));
			iTween.RotateTo(showCam.gameObject, iTween.Hash("rotation", camZoomForms [lastIndex].localEulerAngles, "time", moveTime, "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	// 줌아웃, 카드 다시 제자리
	void ZoomOutItem() {
		float moveTime = 1.0f;

		if (Vector3.Distance (showCam.transform.position, camOriginForm.position) > 0.001f) {
			camMoveSound.Play();
			iTween.MoveTo (showCam.gameObject, iTween.Hash("position", camOriginForm.position, "time", moveTime, "easetype", iTween.EaseType.easeOutCubic));
			iTween.RotateTo(showCam.gameObject, iTween.Hash("rotation", camOriginForm.localEulerAngles, "time", moveTime, "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	// 성공 함수
	void GameEnd() {
		TrackPlayerInfo_EnglishLv03.EndGame (true);

		actionItemPlayer.SendMessage ("GameEnd", SendMessageOptions.DontRequireReceiver);
	}

	void SetSuccessStep() {
		// The solved round is remembered for zooming before curIndex moves on.
		lastIndex = curIndex;
		curIndex++;

		hitObj.SendMessage ("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage ("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
		actionItemPlayer.SendMessage ("TimerStop", SendMessageOptions.DontRequireReceiver);
		ActionStop ();

		// 애니메이션이 일어나는 동안 더이상 게임을 진행할 수 없으므로 호출
		touchInduceEff.SetActive (false);
	}

	void SetFailStep() {
		actionItemPlayer.SendMessage ("SetFailStep", SendMessageOptions.DontRequireReceiver);
		// Uses RequireReceiver, so Unity logs an error if actionItemPlayer has no TimerReset.
		actionItemPlayer.SendMessage ("TimerReset", SendMessageOptions.RequireReceiver);
	}

	/// <summary>
	/// Turns on the touch hint, enables tap handling in Update and starts the idle timer.
	/// </summary>
	void ActionStart() {
		touchInduceEff.SetActive (true);

		bActionStart = true;

		actionItemPlayer.SendMessage ("TimerStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void ActionStop() {
		bActionStart = false;

		actionItemPlayer.SendMessage ("TimerStop", SendMessageOptions.DontRequireReceiver);
	}
}
