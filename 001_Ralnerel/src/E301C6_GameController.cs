/*
 * Runs a drag-and-drop matching game in rounds, with one round for each entry in `dice`.
 * ExplainItemsCoroutine first presents the show items one at a time and then calls GameStart.
 * GameStartCoroutine lays out the four items of the current round plus four random decoys, then
 * sends ActionStart to the current die. Once ActionStart has been called, Update follows each
 * press, drag and release through raycasts against the "CollisionBox" and "TargetPoint" tags. Four
 * correct drops end the round through GameEnd, which advances stepIndex and clears the drop
 * targets. Throughout, actionItemPlayer receives timer, index and step messages so it can play
 * feedback and hints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class E301C6_GameController : MonoBehaviour {

	public GameObject[] dice;
	public GameObject[] triggerChecker;
	public GameObject[] ui_itemsForShow;
	public GameObject[] ui_itemsForGame;
	public GameObject[] explainScenes;
	public GameObject actionItemPlayer;
	public GameObject charsParent;
	public GameObject itemBackForShow;
	public GameObject itemBackForGame;
	public GameObject dragInduceEff;

	public Transform[] ui_ItemForms;
	/// <summary>
	/// Indexed in parallel with `dice` in PlayEndSceneCoroutine, so it needs at least dice.Length
	/// entries.
	/// </summary>
	public Transform[] diceEndForms; // 주사위 이동 폼
	public Transform ui_ItemShowForm;
	public Transform itemBackUpForm;
	public Transform itemBackDownForm;
	public Transform charsParentUpForm;
	public Transform charsParentDownForm;

	public AudioSource touchActiveSound;
	public AudioSource itemMoveSound;

	public GUIStyle subtitleStyle = new GUIStyle ();

	public Camera cam;

	private bool bActionStart = false;
	private bool bDragStart = false;
	/// <summary>
	/// Current round. It selects which die is active and which block of four game items is correct:
	/// items 4*stepIndex through 4*stepIndex+3.
	/// </summary>
	private int stepIndex = 0;
	/// <summary>
	/// Correct drops in the current round. Reaching 4 ends the round, and GameEnd sets it back to
	/// 0.
	/// </summary>
	private int attachCount = 0;
	/// <summary>
	/// Index of the pressed item, read from its E301C6_DragItem. It stays -1 until the first press.
	/// </summary>
	private int selectItemIndex = -1;
	/// <summary>
	/// Captured at press time so OnGUI can place the label under the dragged item's bottom edge.
	/// </summary>
	private Vector3 hitObjBoundSize = Vector3.zero;

	/// <summary>
	/// ray and hit are shared across calls: the SHGameBase touch calls fill ray,
	/// isItemClickedWithTag fills hit, and hit is read right after each check.
	/// </summary>
	private Ray ray;
	private RaycastHit hit;
	private GameObject hitObj;
	private GameObject dragInduceEffClone;

	//=================================================================
	// 인터페이스 구현
	//=================================================================
	public int StepIndex {
		get { return stepIndex; }
	}

	//=================================================================
	// 초기화
	//=================================================================
	void Start () {
		// Font size scales with screen height; for example, a 1080-pixel-high screen gives size
		// 54.
		subtitleStyle.fontSize = Screen.height / 20;
	}
	
	//=================================================================
	// 업데이트
	//=================================================================
	void Update () {
		// Paused frames are ignored entirely.
		if (Time.timeScale == 0)
			return;

		if (!bActionStart)
			return;

		// A new press is only considered while no drag is in progress, so only one item can be
		// held at a time.
		if (!bDragStart && SHGameBase.GetTouch (cam, out ray)) {
            if (isItemClickedWithTag("CollisionBox"))
            {
                // Grabbing an item hides the fingertip hint and stops the idle timer until the
                // drop is resolved.
                OffDragInduceEff();

                actionItemPlayer.SendMessage("TimerStop", SendMessageOptions.DontRequireReceiver);
				
				hitObj = hit.transform.gameObject;
				hitObj.SendMessage ("Press", SendMessageOptions.DontRequireReceiver);
				hitObjBoundSize = hitObj.renderer.bounds.size;

				// 선택한 Dragged Item 의 _Index 추출
				selectItemIndex = hitObj.GetComponent<E301C6_DragItem> ().index;
				// The index is sent before SetPressStep so the action player already knows which
				// item was picked.
				actionItemPlayer.SendMessage ("SetIndex", selectItemIndex, SendMessageOptions.DontRequireReceiver);
				actionItemPlayer.SendMessage ("SetPressStep", SendMessageOptions.DontRequireReceiver);

				bDragStart = true;
			}
		} else if (bDragStart && SHGameBase.GetDrag (cam, out ray)) {
			// The negated camera z is used as the depth. When the camera sits at negative z and
			// looks along +z, this projects the touch onto world z 0; the item then keeps its own
			// z.
			Vector3 touchPos = cam.ScreenToWorldPoint (new Vector3 (SHGameBase.screenPoint.x, 
			                                                        SHGameBase.screenPoint.y, 
			                                                        -cam.transform.position.z));
			Vector3 tempPos = hitObj.transform.position;
			Vector3 worldPos = new Vector3 (touchPos.x, touchPos.y, tempPos.z);

			hitObj.transform.position = worldPos;

			// While dragging, only an empty target under the finger is highlighted. Anything else
			// clears all highlights.
			if(isItemClickedWithTag("TargetPoint")) {
				GameObject target = hit.transform.gameObject;

				if(!target.GetComponent<E301C6_TriggerChecker>().isAttachItem()) {
					SetBoundary(target);
				}
			} else {
				SetBoundary(null);
			}
		} else if (bDragStart) {
			// A release and a cancel are treated the same way: the drag ends and the drop is
			// judged.
			if(SHGameBase.GetTouchRelease(cam, out ray) || SHGameBase.GetTouchCanceled()) {
				bDragStart = false;

				SetBoundary(null);

				// 1) 올바른 타겟포인트에 아이템을 놓았는지 체크
				if (isItemClickedWithTag("TargetPoint") && selectItemIndex/4 == stepIndex) {
					GameObject target = hit.transform.gameObject;
					
					if(!target.GetComponent<E301C6_TriggerChecker>().isAttachItem()) {
						// The dropped item takes the target's index, and both objects are marked
						// as succeeded, so the target refuses further drops this round.
						hitObj.SendMessage("SetIndex", target.GetComponent<E301C6_TriggerChecker>().index, SendMessageOptions.DontRequireReceiver);
						hitObj.SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);
						target.SendMessage("SetSuccess", SendMessageOptions.DontRequireReceiver);

						actionItemPlayer.SendMessage ("SetSuccessStep", SendMessageOptions.DontRequireReceiver);

						attachCount++;

						if(attachCount >= 4) {
							GameEnd();
						} else {
                            OnDragInduceEff();

							actionItemPlayer.SendMessage ("TimerStart", SendMessageOptions.DontRequireReceiver);
						}

						// Returning here skips the fail handling below.
						return;
					}
				} 

				// Reached when the item was dropped off any target, belongs to another round's
				// group, or lands on a target that is already filled.
				hitObj.SendMessage("SetFail", SendMessageOptions.DontRequireReceiver);

				actionItemPlayer.SendMessage ("SetFailStep", SendMessageOptions.DontRequireReceiver);

                OnDragInduceEff();

				actionItemPlayer.SendMessage ("TimerStart", SendMessageOptions.DontRequireReceiver);
            }
		}
	}

	//=================================================================
	// 포지션 표시
	//=================================================================
	void OnGUI() {
		if (bDragStart) {
			// The label is the part of the object name after the first underscore, so every
			// draggable name must contain '_'.
			string subTitle = hitObj.name.Split('_')[1];
			float width = subtitleStyle.CalcSize (new GUIContent (subTitle)).x + subtitleStyle.fontSize*0.5f;
			float height = subtitleStyle.fontSize*1.2f;
			float x = cam.WorldToScreenPoint(hitObj.transform.position).x - width*0.5f;
			// GUI coordinates grow downward, so the screen y of the item's bottom edge is flipped
			// against Screen.height.
			float y = Screen.height - cam.WorldToScreenPoint(hitObj.transform.position - Vector3.up*hitObjBoundSize.y*0.5f).y;
			Rect labelRect = new Rect(x, y, width ,height);

			GUI.Label(labelRect, subTitle, subtitleStyle);
		}
	}

	bool isItemClickedWithTag(string tag) {
		// Casts up to 10000 units along the current ray and reports only whether the first
		// collider hit carries the tag.
		if (Physics.Raycast (ray, out hit, 10000)) {
			if(hit.transform.CompareTag(tag)) {
				return true;
			}
		}

		return false;
	}

	// 성공 함수
	void GameEnd() {
		// Closes the round. The die that just finished is stopped before stepIndex moves on, and
		// the targets are reset for the next round. This method does not start the next round
		// itself.
		attachCount = 0;

		ActionStop ();

		dice [stepIndex++].SendMessage ("ActionStop", SendMessageOptions.DontRequireReceiver);

		ResetData ();

		// After the last die, the whole game is reported as completed.
		if (stepIndex >= dice.Length) {
			TrackPlayerInfo_EnglishLv03.EndGame(true);			
		}
	}

	void PlayEndScene() {
		StartCoroutine ("PlayEndSceneCoroutine");
	}

	/// <summary>
	/// Ending sequence: lower the board and characters, spin every die's parent box, then fly each
	/// box to its end slot in turn and play that die's announce scene.
	/// </summary>
	IEnumerator PlayEndSceneCoroutine() {
		float moveTime = 1.0f;

		iTween.MoveTo (itemBackForGame, iTween.Hash("position", itemBackDownForm.position, "time", moveTime));
		iTween.MoveTo (charsParent, iTween.Hash ("position", charsParentDownForm.position, "time", moveTime));

		GameObject diceParent = null; // 주사위 앉혀진 종이박스

		for (int i = 0; i < dice.Length; i++) {
			diceParent = dice[i].transform.parent.gameObject;

			// Running tweens are stopped and the z tilt is zeroed so the spin starts from level.
			iTween.Stop(diceParent);
			diceParent.transform.eulerAngles = new Vector3(diceParent.transform.eulerAngles.x, 
			                                               diceParent.transform.eulerAngles.y, 
			                                               0.0f);
		}

		// Waits one frame before adding new tweens to the same boxes that iTween.Stop has just
		// cleared.
		yield return null;

		for(int i = 0; i < dice.Length; i++) {
			diceParent = dice[i].transform.parent.gameObject;

			// In iTween's RotateBy, z 1.0 means one full turn, so each box turns once every 2
			// seconds, forever.
			iTween.RotateBy(diceParent, iTween.Hash("z", 1.0f, "time", 2.0f, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
		}

		for(int i = 0; i < dice.Length; i++) {
			diceParent = dice[i].transform.parent.gameObject;

			iTween.MoveTo(diceParent, iTween.Hash("position", diceEndForms[i].position, "time", moveTime, "easetype", iTween.EaseType.easeOutCubic));

			AudioSource diceMoveSound = dice[i].GetComponent<E301C6_Dice>().diceMoveSound;

			diceMoveSound.Play();

			// The dice move one after another; the next box starts only after this one has arrived
			// and its scene has finished.
			yield return new WaitForSeconds(moveTime);

			GameObject alphabetAnnounceScene = dice[i].GetComponent<E301C6_Dice>().announceAlphabetScene;
			alphabetAnnounceScene.SetActive(true);

			// 인트로 동영상이 재생이 끝나면 aphaAnnounceScene 종료됨.
			while(alphabetAnnounceScene.activeSelf) {
				yield return null;
			}
		}

		// Only after every die has been shown does the action player get GameEnd.
		actionItemPlayer.SendMessage ("GameEnd", SendMessageOptions.DontRequireReceiver);
	}

	void ExplainItems() {
		StartCoroutine ("ExplainItemsCoroutine");
	}

	// 인트로에 나오는 단어 4개 한번씩 보여줌 ㅣ설명 대사가 나온 후 다시 게임으로 넘어감
	IEnumerator ExplainItemsCoroutine() {
		// 원래 있던 자리 
		Vector3[] originPostions = new Vector3[ui_itemsForShow.Length];
		Vector3[] originLocalScales = new Vector3[ui_itemsForShow.Length];
		float moveTime = 0.5f;

		for (int i = 0; i < ui_itemsForShow.Length; i++) {
			originPostions[i] = ui_itemsForShow[i].transform.position;
			originLocalScales[i] = ui_itemsForShow[i].transform.localScale;
		}


		// Each step brings item i to the show spot at three times its scale and, at the same
		// moment, sends item i-1 back to its saved place and size.
		for (int i = 0; i < ui_itemsForShow.Length; i++) {
			iTween.MoveTo(ui_itemsForShow[i], iTween.Hash("position", ui_ItemShowForm.position, "time", moveTime, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(ui_itemsForShow[i], iTween.Hash("scale", originLocalScales[i]*3.0f, "time", moveTime, "easetype", iTween.EaseType.linear));

			// 이전 단어 원래 자리로 돌려놓음.
			if(i >= 1) {
				iTween.MoveTo(ui_itemsForShow[i-1], iTween.Hash("position", originPostions[i-1], "time", moveTime, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(ui_itemsForShow[i-1], iTween.Hash("scale", originLocalScales[i-1], "time", moveTime, "easetype", iTween.EaseType.linear));
			}

			itemMoveSound.Play();

			yield return new WaitForSeconds(moveTime);
			yield return null;

			// 해당 단어 인트로 대사 출력
			explainScenes[i].SetActive(true);

			// Waits, a frame at a time, until the explain scene turns itself off.
			while(explainScenes[i].activeSelf) { // 끝나기까지 기다림
				yield return null;
			}

			yield return new WaitForSeconds(0.5f);

			// 마지막 단어이면 원래위치로 되돌림
			if(i == ui_itemsForShow.Length-1) {
				iTween.MoveTo(ui_itemsForShow[i], iTween.Hash("position", originPostions[i], "time", moveTime, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(ui_itemsForShow[i], iTween.Hash("scale", originLocalScales[i], "time", moveTime, "easetype", iTween.EaseType.linear));

				itemMoveSound.Play();

				yield return new WaitForSeconds(moveTime*2.0f);
				yield return null;
			}
		}

		// Once the show board has slid down it is swapped for the game board, and the first round
		// begins.
		moveTime = 1.0f;
		iTween.MoveTo (itemBackForShow, iTween.Hash ("position", itemBackDownForm.position, "time", moveTime));
		yield return new WaitForSeconds (moveTime);
		itemBackForShow.SetActive (false);
		itemBackForGame.SetActive (true);

		GameStart ();
	}

	/// <summary>
	/// Does nothing once every die has had its round.
	/// </summary>
	void GameStart() {
		if (stepIndex >= dice.Length)
			return;

		StartCoroutine ("GameStartCoroutine");
	}
	
	IEnumerator GameStartCoroutine() {
		List<GameObject> gameUIList = new List<GameObject> ();
		List<GameObject> incorrectUIList = new List<GameObject> ();

		float moveTime = 1.0f;

		// From the second round on, the board is lowered before its items are rearranged.
		if (stepIndex > 0) { // 첫 단계 이후에만 ui 내려옴
			iTween.MoveTo(itemBackForGame, iTween.Hash("position", itemBackDownForm.position, "time", moveTime));
			yield return new WaitForSeconds(moveTime);
			yield return null;
		}

		// Every game item is hidden first. Items whose group (i/4) equals the round become the
		// correct set, and all others become decoy candidates.
		for (int i = 0; i < ui_itemsForGame.Length; i++) {
			ui_itemsForGame[i].SetActive(false);

			if(i/4 == stepIndex) {
				gameUIList.Add(ui_itemsForGame[i]);
			} else {
				incorrectUIList.Add(ui_itemsForGame[i]);
			}
		}

		// Picks four distinct decoys by removing each one after it is chosen, so ui_itemsForGame
		// needs at least eight items.
		for (int i = 0; i < 4; i++) {
			int ranIdx = Random.Range(0, incorrectUIList.Count);
			gameUIList.Add(incorrectUIList[ranIdx]);
			incorrectUIList.RemoveAt(ranIdx);
		}

		// ui_ItemForms needs one slot per chosen item: eight for a full group.
		for (int i = 0; i < gameUIList.Count; i++) {
			gameUIList[i].transform.position = ui_ItemForms[i].position;
		}

		// Scrambles the layout by swapping the positions of random pairs, once per item. A pair
		// can repeat or be the same item, so some items may keep their slot.
		for (int i = 0; i < gameUIList.Count; i++) {
			int n1 = Random.Range(0, gameUIList.Count);
			int n2 = Random.Range(0, gameUIList.Count);

			Vector3 tempPos = gameUIList[n1].transform.position;
			gameUIList[n1].transform.position = gameUIList[n2].transform.position;
			gameUIList[n2].transform.position = tempPos;
			
			// Dragput On!
			gameUIList[i].collider.enabled = true;
			gameUIList[i].SetActive(true);
		}

		iTween.MoveTo (charsParent, iTween.Hash ("position", charsParentUpForm.position, "time", moveTime));
		iTween.MoveTo (itemBackForGame, iTween.Hash("position", itemBackUpForm.position, "time", moveTime));
		yield return new WaitForSeconds(moveTime);
		yield return null;

		// The round's die receives ActionStart once the board has finished rising.
		dice [stepIndex].SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Enables input in Update, plays the ready sound, shows the fingertip hint and starts the idle
	/// timer.
	/// </summary>
	void ActionStart() {
		bActionStart = true;
		touchActiveSound.Play ();

        OnDragInduceEff();

		actionItemPlayer.SendMessage ("TimerStart", SendMessageOptions.DontRequireReceiver);
	}

	void ActionStop() {
		bActionStart = false;
	}

	/// <summary>
	/// Only the given checker turns its highlight on, and every other checker turns it off. Passing
	/// null clears them all.
	/// </summary>
	void SetBoundary(GameObject obj) {
		for (int i = 0; i < triggerChecker.Length; i++) {
			bool b;
			
			if(triggerChecker[i] == obj) {
				b = true;
			} else {
				b = false;
			}
			
			triggerChecker [i].SendMessage ("SetBoundaryEffect", b, SendMessageOptions.DontRequireReceiver);
		}
	}

	void ResetData() {
		for (int i = 0; i < triggerChecker.Length; i++) {
			triggerChecker[i].SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
	}

	// 손끝 인공물 켜줌
	void OnDragInduceEff() {
		// At most one hint clone exists at a time. After Destroy, Unity's overloaded == treats the
		// reference as null, so the hint can be created again.
		if(dragInduceEffClone == null) {
			dragInduceEffClone = Instantiate(dragInduceEff) as GameObject;
			dragInduceEffClone.SetActive(true);
		}
	}
	
	// 손끝 인공물 꺼줌
	void OffDragInduceEff() {
		if(dragInduceEffClone != null) {
			Destroy(dragInduceEffClone);
		}
	}
}
