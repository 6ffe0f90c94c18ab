/*
 * Provides a general touch mini-game. After ActionStart, mouse clicks are raycast from a camera,
 * and any hit object tagged "MiniGameItem" is matched against touchObject. Each match shows a
 * response object, picked in order, at random or by the touched index. The touched object is then
 * disabled, and a count is kept toward the end condition. While active, an idle timer also sends
 * ActionStart to waitActionItem at regular intervals.
 */
using UnityEngine;

public class TouchInducement_Base_1 : MonoBehaviour {

	public Camera cam;
	Ray ray;
	RaycastHit hit;
	public GameObject startActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;

	public float waitDelayTime;
	float limitTime;
	/// <summary>
	/// Gates all input and the idle timer. It is set by the ActionStart message or EnableTouch, and
	/// cleared by DisableTouch or the end check.
	/// </summary>
	bool bActionStart;

	public int touchObjectLength;
	public GameObject[] touchObject;
	public GameObject[] rightActionItem;

	public bool isRandom;
	public bool isAutomaticSequencing;

	int count;
	public GameObject lastCutscene;
	public GameObject clickSound;

	/// <summary>
	/// When true, a touched object is deactivated as well as having its collider turned off.
	/// </summary>
	public bool isInactive=true;
	public GameObject touchEff;
	GameObject target;

	void Start () {
		Init();
	}

	void Init()
	{
		limitTime = waitDelayTime;
		if(startActionItem != null){
			startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		count = 0;
	}

	void ActionStart()
	{
		bActionStart = true;
	}

	void Update () {
		if (!bActionStart) return;

		// Touch
		if(Input.GetMouseButtonDown(0)){
			ray = cam.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(ray, out hit)){
				// Clicks are ignored while time is paused, at time scale 0.
				if(Time.timeScale == 0)
					return;
				// Interaction Object
				if(hit.transform.gameObject.tag == "MiniGameItem"){
					if(clickSound != null){
						clickSound.SendMessage("ActionStart");
					}
					ObjectTouch(hit.transform.gameObject);
				}
			}
		}

		// Dialog
		limitTime -= Time.deltaTime;
		// Repeats every waitDelayTime seconds while active. The timer is not reset by touches.
		if(limitTime < 0){
			limitTime = waitDelayTime;
			if(waitActionItem != null){
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void ObjectTouch(GameObject obj)
	{
		for(int i = 0;i < touchObjectLength;i++){
			if(obj == touchObject[i]){
                
				// Sequencing by touch order takes priority over random, and random over matching
				// by index. In sequence mode the first touch shows rightActionItem[0], whichever
				// object it was.
				if(isAutomaticSequencing){
					rightActionItem[count].SetActive(true);
					lastCutscene = rightActionItem[count];
				}
				else if(isRandom){
					int j;
					// The range excludes touchObjectLength, so any response up to that count may
					// be shown, including one already shown.
					j = Random.Range(0, touchObjectLength);
					rightActionItem[j].SetActive(true);
					lastCutscene = rightActionItem[j];
				}
				else{
					if(rightActionItem[i] != null){
						rightActionItem[i].SetActive(true);
						lastCutscene = rightActionItem[i];
					}
				}

				// The collider is turned off so the same object cannot be counted twice.
				touchObject[i].collider.enabled=false;
				
				if(isInactive){
					touchObject[i].SetActive(false);
				}
				target = obj;
				if(touchEff != null){
					ShowCleanFx();
				}
				// count is raised once per matched touch and drives CheckEnd and the sequencing
				// index.
				count++;
				return;
			}
		}
	}

	void DragGameEnd()
	{
		DisableTouch();
		endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}

	void EnableTouch()
	{
		bActionStart = true;
	}

	void DisableTouch()
	{
		bActionStart = false;
	}

	void CheckEnd()
	{
		// Ends once every listed object has been touched. Without an endActionItem it only stops
		// input.
		if(count - touchObjectLength >= 0){
			bActionStart = false;
			if(endActionItem != null){
				DragGameEnd();
			}
		}
	}

	void ShowCleanFx()
	{
		GameObject effObj;
		// A copy is made under the template's parent, so the original effect stays available for
		// the next touch.
		effObj = (GameObject)Instantiate(touchEff);
		effObj.transform.parent = touchEff.transform.parent;
		effObj.SetActive(true);
		effObj.transform.position = target.transform.position;
	}
}
