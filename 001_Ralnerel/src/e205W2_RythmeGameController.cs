/*
 * Plays one rhythm round for the character whose entry in the shared
 * e205W2_GameIndexInfo.gameIndex is NO_I_CANT. An ActionStart message starts the music and notes,
 * and Update counts play time, forwards clicks on note boxes and hands off to endActionItem when
 * bgmTime runs out.
 */
using UnityEngine;

public class e205W2_RythmeGameController : MonoBehaviour {	
	public GameObject[] charactors;
	public GameObject[] playCutscene;
	public Camera cam;
	public GameObject noteCreator;
	public AudioSource bgm;
	public GameObject endActionItem;

	RaycastHit hit;
	bool bActionStart = false;
	public int playIndex = 0;
	public float playTime = 0.0f;
	public float bgmTime = 30.0f;

	// Use this for initialization
	void Start () {
		SetPlayIndex();
		SetIdleAction();
		playCutscene[playIndex].SetActive(true);
	}


	/// <summary>
	/// If several entries equal NO_I_CANT, the last one wins because the loop keeps overwriting
	/// playIndex.
	/// </summary>
	void SetPlayIndex() {
		for (int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			if(e205W2_GameIndexInfo.gameIndex[i] == e205W2_GameIndexInfo.NO_I_CANT) {
				playIndex = i;
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if (!bActionStart) return;
		
		playTime += Time.deltaTime;
		
		// Once playTime passes bgmTime, the round stops itself; clearing bActionStart makes later
		// frames return at once.
		if (playTime > bgmTime) {
			bgm.Stop();
			bActionStart = false;
			endActionItem.SendMessage("SetIndex", playIndex, SendMessageOptions.DontRequireReceiver);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		
		
		if(Input.GetMouseButtonDown(0)) {
			if(IsNoteClick()) {
				noteCreator.SendMessage ("SetSuccessStep", SendMessageOptions.DontRequireReceiver);
				charactors[playIndex].SendMessage("PlayAction", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	bool IsNoteClick(){
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		
		if (Physics.Raycast (ray, out hit, 20f)){
			// A hit while paused (timeScale 0) is ignored.
			if(Time.timeScale == 0) {
				return false;
			}
			if(hit.transform.gameObject.tag == "CollisionBox") {
				return true;
			}
		}	
		return false;
	}
	
	void ActionStart() {
		bActionStart = true;
		bgm.Play();
		noteCreator.SendMessage ("SetIndex", playIndex, SendMessageOptions.DontRequireReceiver); 
		noteCreator.SendMessage ("ActionStart", SendMessageOptions.DontRequireReceiver); 
		
		SetPlayAction();
	}
	
	void SetIdleAction(){
		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			charactors[i].SendMessage("IdleLoopAction", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Every character except the played one switches to its loop action.
	/// </summary>
	void SetPlayAction() {
		for(int i=0; i<e205W2_GameIndexInfo.gameIndex.Length; i++) {
			if(i!=playIndex) {
				charactors[i].SendMessage("PlayLoopAction", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void NextIndex() {
		playIndex++;
		endActionItem.SendMessage("SetIndex", playIndex, SendMessageOptions.DontRequireReceiver);
	}
}
