/*
 * Lets the player pick characters one at a time, recording each pick in the shared static
 * e205W2_GameIndexInfo.gameIndex, where 0 means not yet picked. After a TouchEnable message,
 * Update plays a wait prompt whenever limitTime runs out. A click on a 'Player'-tagged object
 * starts that item's success action with the step from GetGameStep.
 */
using UnityEngine;

public class e205W2_SimpleSelectGame : MonoBehaviour {
	public Camera cam;
	public GameObject[] checkItem;
	public GameObject startActionItem;
	public GameObject[] successActionItem;
	public GameObject waitActionItem;

	public float waitDelayTime;
	public GameObject[] touchWaitEffect;
	public string startSceneName = "episode_e205_w2_bridge";
	
	float limitTime = 0.0f;
	
	int selectIndex = 0;
	

	GameObject hitObj;
	
	bool bTouchEnable = false;
	public AudioSource touchSound;
	
	public void ResetEpisodeGame() {
		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length ; i++) {
			e205W2_GameIndexInfo.gameIndex[i] = 0;
		}
		if(startActionItem == null) {
			if(!string.IsNullOrEmpty (startSceneName)) {
				Application.LoadLevel(startSceneName);
			}
			return;
		}

	}

	// Use this for initialization
	void Start () {
		if(startActionItem == null) {
			return;
		}

		// Gives 0 when nothing has been picked yet and 1 after any pick, since the count is capped
		// at 1.
		startActionItem.SendMessage("SetIndex", Mathf.Min(GetSelectCount(), 1), SendMessageOptions.DontRequireReceiver);
		startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	int GetSelectCount() {
		int tmp = 0;
		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			if(e205W2_GameIndexInfo.gameIndex[i] != 0) {
				tmp++;
			}
		}
		return tmp;
	}

	void TouchEnable() {
		bTouchEnable = true;
		SetGuide(true);
		TimerReset();
	}


	// Update is called once per frame
	void Update () {
		if(!bTouchEnable) return;
		
		limitTime -= Time.deltaTime;
		if(limitTime < 0.0f) {
			waitActionItem.SendMessage("SetIndex", Mathf.Min(GetSelectCount(), 1), SendMessageOptions.DontRequireReceiver);
			waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			TimerReset();
		}
				
		if(Input.GetMouseButtonDown(0)) {
			if(isClickItemCharactor()) {
				touchSound.Play();
				// Runs after hitObj is stored, so selectIndex now matches the clicked object; an
				// object not in checkItem leaves the old index.
				SetSelectedItemIndex();
				// Clicking an already-picked item ends the click with touch still enabled.
				if(e205W2_GameIndexInfo.gameIndex[selectIndex] > 0) {
					return;
				}
				int actionStep = GetGameStep();
				
				bTouchEnable = false;
				SetGuide(false);
				
				successActionItem[selectIndex].SendMessage("SetIndex", actionStep, SendMessageOptions.DontRequireReceiver);
				successActionItem[selectIndex].SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				
				
			}	
		}
		
	}
	
	
	bool isClickItemCharactor() {
		
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit, 20f)){	
			if(hit.transform.gameObject.tag == "Player") {
				SetSelectedItemIndex();
				hitObj = hit.transform.gameObject;
				// Turning off the collider keeps the same object from being hit again.
				hit.collider.enabled = false;
				return true;
			}
		}
		
		return false;
	}
	
	void SetSelectedItemIndex() {
		for(int i=0; i<checkItem.Length; i++) {
			if(checkItem[i] == hitObj) {
				selectIndex = i;
			}
		}
	}
	
	/// <summary>
	/// Sums all entries and compares the sum with Length-1; on a match the item is marked NO_I_CANT
	/// and step 1 is returned, otherwise YES_I_CAN and step 0.
	/// </summary>
	int GetGameStep() {
		int actionStep = 0;

		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			actionStep += e205W2_GameIndexInfo.gameIndex[i];
		}
			
		if(actionStep == e205W2_GameIndexInfo.gameIndex.Length-1) {
			/// 마지막 게임에서 마침
			e205W2_GameIndexInfo.gameIndex[selectIndex] = e205W2_GameIndexInfo.NO_I_CANT;
			return 1;
		}else{
			e205W2_GameIndexInfo.gameIndex[selectIndex] = e205W2_GameIndexInfo.YES_I_CAN;
			return 0;
		}
	}
	
	/// <summary>
	/// Turning guides on shows only unpicked items' effects; turning them off hides every one.
	/// </summary>
	void SetGuide(bool bActivate) {
		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			if(bActivate) {
				if(e205W2_GameIndexInfo.gameIndex[i] == 0) {
					touchWaitEffect[i].SetActive(bActivate);
				}	
			}else{
				touchWaitEffect[i].SetActive(bActivate);
			}
		}
	}
	
	void TimerReset() {
		limitTime = waitDelayTime;
	}
}
