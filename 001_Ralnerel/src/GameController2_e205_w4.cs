/*
 * A sorting game: five characters, each randomly shown large or small, are dragged onto five boxes
 * whose positions are shuffled at start. A click picks a character and turns the second '_'
 * segment of its name into an index with nameIndex. DragObject moves it on a horizontal plane
 * while the button is held. On release, GetTouchObject finds the box under the pointer, and the
 * first segment of the box's name is compared the same way. A match parents the character into the
 * box and counts a clear, and five clears show the end dialog. A miss tweens it back to its UI
 * slot. An idle timer (stime, isStop) shows a random wait dialog after waitTime seconds without a
 * drag.
 */
using UnityEngine;
using System.Collections;

public class GameController2_e205_w4 : MonoBehaviour {

	public bool zAxis;

	/// <summary>
	/// objPlane, objTran and distance are working state for DragObject only.
	/// </summary>
	private Plane objPlane;
	private Transform objTran;
	private Camera cam;
	/// <summary>
	/// Filled by the click raycast in Update and read by DragObject when it starts in that same
	/// frame.
	/// </summary>
	private RaycastHit hit;
	private float distance;

	/// <summary>
	/// 0 to 4 after a valid pick. nameIndex returns 5 for an unknown name, which cancels the pick.
	/// </summary>
	private int selectedIndex;

	private GameObject curTarget;

	private bool isClear;
	public bool isTouchenable;

	/// <summary>
	/// CharMap[i] true shows the large controllable and small boxed versions of character i; false
	/// shows the small controllable and large boxed ones.
	/// </summary>
	private bool[] CharMap;
	/// <summary>
	/// A permutation of 0 to 4 that maps box i to position slot randIndex[i].
	/// </summary>
	private int[] randIndex;
	private int clearCount;

	public GameObject[] Large_ControllChar;
	public GameObject[] Small_ControllChar;
	public GameObject[] Large_BoxedChar;
	public GameObject[] Small_BoxedChar;

	public Transform[] Pos_UIOrigin;
	public TriggerScaler[] Obj_Boxs;
	public Transform[] Pos_BoxOrigin;

	public GameObject Eff_GuideHand;

	public AudioSource Snd_Success;
	public AudioSource Snd_Fail;
	public AudioSource Snd_Select;
	public AudioSource Snd_Draging;
	public AudioSource Snd_DragEnd;
	public AudioSource Snd_Packing;

	public GameObject[] Dialog_Click;
	public GameObject[] Dialog_EventEnd;

	public GameObject[] Dialog_Success; //Clear1, Clear2, Clear3
	public GameObject[] Dialog_Fail;

	public GameObject[] Dialog_Wait;

	public GameObject Dialog_End;

	private bool isTouch;
	
	private float stime;
	public float waitTime;
	public float speed = 10f;
	public bool xAxis = true;
	private bool isStop = true;

	/// <summary>
	/// Only rearms the idle timer when no drag is in progress, so releasing mid-drag cannot start
	/// it early.
	/// </summary>
	void timerStart() {
		if(isTouch == false) {
			stime = 0;
			isStop = false;
		}
	}
	
	void timerStop() {
		isStop = true;
		stime = 0;
	}


	// Use this for initialization
	void Start () {
		if (camera != null) {
			cam = this.camera;
		}
		else {
			cam = Camera.main;
		}

		randIndex = new int[5] {0,1,2,3,4};

		RandomSorting(randIndex);
		SortBoxPosition();

		initState();
	}

	void SortBoxPosition() {
		for(int i = 0; i < 5; i++) {
			Debug.Log(randIndex[i]);
			// Example: with randIndex {3,0,4,1,2}, box 0 goes to Pos_BoxOrigin[3] and box 1 to
			// Pos_BoxOrigin[0].
			Obj_Boxs[i].transform.position = Pos_BoxOrigin[randIndex[i]].transform.position;
		}

	}

	//배열 셔플링 함수
	public void RandomSorting(int[] ary){   
		// Fisher–Yates shuffle in place. Random.Range on ints excludes its upper bound, so i+1
		// lets element i stay where it is.
		for(int i=ary.Length-1; i> 0; i--){   
			int ran_num=Random.Range(0,i+1);   
			int temp=ary[i];
			ary[i]=ary[ran_num];
			ary[ran_num]=temp;
		}   
	}   

	void initState () {
		CharMap = new bool[5];

		for(int i = 0; i < CharMap.Length; i++) {
			Large_ControllChar[i].SetActive(false);
			Small_ControllChar[i].SetActive(false);
			Small_BoxedChar[i].SetActive(false);
			Large_BoxedChar[i].SetActive(false);
		}

		for(int i = 0; i < CharMap.Length; i++) {
			// Random.Range(0,2) yields 0 or 1, and convertBoolToInt maps 0 to true, so each size
			// is equally likely.
			CharMap[i] = convertBoolToInt(Random.Range(0,2));
			Debug.Log(CharMap[i]);
		}

		for(int i = 0; i < CharMap.Length; i++) {
			if(CharMap[i] == true) {
				Large_ControllChar[i].SetActive(true);
				Small_BoxedChar[i].SetActive(true);
			}
			else {
				Small_ControllChar[i].SetActive(true);
				Large_BoxedChar[i].SetActive(true);
			}
		}
	}

	bool convertBoolToInt(int val) {
		if(val == 0) {
			return true;
		}
		else {
			return false;
		}
	}

	void touchEnable() {
		isTouchenable = true;
	}

	// Update is called once per frame
	void Update () {
		if(isStop == false) {
			stime += Time.deltaTime;
			if(stime >= waitTime) {
				
				// Chooses among the first three wait dialogs, so Dialog_Wait needs at least three
				// entries.
				int rand = Random.Range(0, 3);
				Dialog_Wait[rand].SetActive(true);
				
				stime = 0;
			}
		}

		//터치값을 받아오기..

		if(isTouchenable) {
		// Picks are ignored while isTouchenable is false, from a correct drop until actionEndEff
		// finishes.
		if (Input.GetMouseButtonDown(0)){
			
			int rand  =  Random.Range(0, 3);

			if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 500)) {
				curTarget = hit.transform.gameObject;

				if(curTarget == null || curTarget.name.Equals("collider")) {
					curTarget = null;
					return;
				}

				if(Eff_GuideHand.activeSelf) {
					Eff_GuideHand.SetActive(false);
				}

                // The picked object's name must contain '_'. For example, "Char_R" gives "R",
                // which maps to index 1.
                string objName = curTarget.name.Split('_')[1];
                selectedIndex = nameIndex(objName);
                Debug.Log(selectedIndex);

				if(selectedIndex > 4) {
					curTarget = null;
					return;

				}
				isTouch = true;
				Snd_Select.Play();

				timerStop();

				Dialog_Click[selectedIndex].SetActive(true);

				// The dragging sound repeats every second, starting after one second, until the
				// release cancels it.
				InvokeRepeating("PlayDragingSound", 1f, 1f);
				iTween.ScaleTo(curTarget, iTween.Hash("scale", new Vector3(0.2f,0.2f,0.2f), "time", 0.5f, "delay", 0.0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutBack));


				StartCoroutine("DragObject");
			}

		}
		//cookie 놨을때..
		if (Input.GetMouseButtonUp(0)) {

			isTouch = false;

			timerStart();

			// A release with no valid pick only restarts the idle timer.
			if(curTarget == null || curTarget.name.Equals("collider")) {
				return;
			}

			int rand  =  Random.Range(0, 3);

			CancelInvoke("PlayDragingSound");

			Snd_DragEnd.Play();

			Debug.Log("2----->" + curTarget.name);
			iTween.Stop(curTarget);
			curTarget.transform.localScale = new Vector3(0.15f,0.15f,0.15f);
			// The dragged object and its children lose their colliders so that the release raycast
			// can reach the box underneath.
			curTarget.collider.enabled = false;

			if(curTarget.transform.childCount > 0) {
					
				foreach(Transform child in curTarget.transform) {

					child.collider.enabled = false;
				}
			}


			GameObject actionTarget = GetTouchObject();

			if(actionTarget != null && selectedIndex < 5) {
				Debug.Log("Selected Target Name" + actionTarget.name);
				// The box is matched on its first name segment. "R_..." and "rr_..." both give 1,
				// just like a character's second segment "R".
				string index = actionTarget.name.Split('_')[0];
				Debug.Log("index" + index);
				allStopBoxAction();
				Debug.Log("selectedIndex" + selectedIndex);
				Debug.Log("nameIndex(index)" + nameIndex(index));

				if(selectedIndex == nameIndex(index)) {
					Debug.Log("it's Currect");
					

					clearMoveCooki();

					Snd_Success.Play();
					Dialog_Success[rand].SetActive(true);

					clearCount ++;
					// Parented to the box, so the character follows any later motion of the box.
					curTarget.transform.parent = Obj_Boxs[selectedIndex].transform; //조심해야됨 !!!
					// The filled box stops taking hits, so no second character can be dropped on
					// it.
					Obj_Boxs[selectedIndex].collider.enabled = false;

					StartCoroutine(actionEndEff(selectedIndex));

					// Each box can be cleared once, so five clears means every character is
					// placed.
					if(clearCount >= 5) {
									

						isTouch = false;

						timerStop();

						Dialog_End.SetActive(true);		
					}	

					// Further picks stay blocked until actionEndEff re-enables them about 1.65
					// seconds later.
					isTouchenable = false;
				}
				else {
					returnObjAction();
					// Colliders come back after 0.5 seconds, while the return tween runs.
					StartCoroutine("colliderEnabler" ,curTarget);
					Debug.Log("false");

					Snd_Fail.Play();

					Dialog_Fail[rand].SetActive(true);
				}
			}

			else {
				allStopBoxAction();
				Snd_Fail.Play();
				returnObjAction();
				StartCoroutine("colliderEnabler" ,curTarget);
				Dialog_Fail[rand].SetActive(true);
			}

				curTarget = null;
		}
		
	}
	}

	/// <summary>
	/// Sequence: 0.5 s, then the event-end dialog; 0.15 s, then the packing sound; 1 s, then picks
	/// are allowed again.
	/// </summary>
	IEnumerator actionEndEff(int selectedIncex) {
		yield return new WaitForSeconds(0.5f);
		Dialog_EventEnd[selectedIndex].SetActive(true);
		
		yield return new WaitForSeconds(0.15f);
		Snd_Packing.Play();



		yield return new WaitForSeconds(1f);

		isTouchenable = true;

	}

	void clearAction() {
	}

	void PlayDragingSound() {
		Snd_Draging.Play();
	}

	void clearMoveCooki() {
		// The character moves to where the boxed object of its own size sits: the large one when
		// CharMap is true.
		if(CharMap[selectedIndex]) {
			iTween.MoveTo(curTarget, iTween.Hash("position", Large_BoxedChar[selectedIndex].transform.position, "speed",0.5f, "delay", 0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutCubic));
		}
		else {
			iTween.MoveTo(curTarget, iTween.Hash("position", Small_BoxedChar[selectedIndex].transform.position, "speed",0.5f, "delay", 0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	void allStopBoxAction() {
		for(int i = 0; i < 5; i++) {
			// SendMessage needs an ActionStop receiver on each box object, or Unity logs an error.
			Obj_Boxs[i].SendMessage("ActionStop");
		}
	}

	/// <summary>
	/// Accepts one uppercase letter or a doubled lowercase letter, Q through U, giving 0 to 4.
	/// Anything else returns 5.
	/// </summary>
	int nameIndex(string index) {
		if(index == "Q" || index == "qq")
			return 0;
		else if(index == "R" || index == "rr")
			return 1;
		else if(index == "S" || index == "ss")
			return 2;
		else if(index == "T" || index == "tt")
			return 3;
		else if(index == "U" || index == "uu")
			return 4;
		else 
			return 5;

	}

	IEnumerator DragObject()
	{
		objTran = hit.transform;
		// A horizontal plane through the object's start position, so the drag keeps its height.
		objPlane = new Plane(Vector3.up, objTran.position);

		while (Input.GetMouseButton(0))
		{
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			objPlane.Raycast(ray, out distance);
			Vector3 newPos = ray.GetPoint(distance);  

			// With an axis flag off, that coordinate stays fixed at its current value.
			if( !xAxis )
				newPos.x = objTran.position.x;
			if( !zAxis )
				newPos.z = objTran.position.z;

			objTran.position = newPos ;
			
			// Moves once per frame and ends as soon as the button is no longer held.
			yield return 0;
		}
	}


	GameObject GetTouchObject() {
		RaycastHit hit;
		GameObject target = null;
		
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray.origin, ray.direction * 10, out hit)) {

			target =   hit.collider.gameObject;
		
		} 
		
		
		return target;
	}

	/// <summary>
	/// Waits 0.5 s, then restores the colliders on the target and its direct children.
	/// </summary>
	IEnumerator colliderEnabler (GameObject target) {
		yield return new WaitForSeconds(0.5f);
		target.collider.enabled = true;

		if(target.transform.childCount > 0) {
			
			foreach(Transform child in target.transform) {
				
				child.collider.enabled = true;
			}
		}
	}

	void returnObjAction() {
		Debug.Log("curTarget name : " +  curTarget.name);
		// Sends the character back to the UI slot for its index.
		iTween.MoveTo(curTarget, iTween.Hash("position", Pos_UIOrigin[selectedIndex].position, "speed", 1.5f, "delay", 0f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.easeOutCubic));
	}

}
