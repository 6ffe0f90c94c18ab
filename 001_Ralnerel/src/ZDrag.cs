/*
 * Runs the sheep sorting game. Start shuffles six sheep into their start slots. A press on a sheep
 * starts the DragObject coroutine, which moves the sheep each frame and sets the area flags. On
 * release, the code reads those flags and the object under the pointer, then either counts a
 * success or sends the sheep back with a failure dialog. Each sheep's name carries its size and
 * home index, and the release code parses both.
 */
using UnityEngine;
using System.Collections;

public class ZDrag : MonoBehaviour
{
	public float speed = 10;
	public bool xAxis = true;
	public bool zAxis = false;
	
	Plane objPlane;
	Transform objTran;
	Camera cam;
	RaycastHit hit;
	float distance;
	GameObject curTarget;

	public GameObject centerWall;

	Vector3 originPos;

	int smallCount = 0;
	int bigCount = 0;
	
	public GameObject[] sheeps;
	public Transform[] sheepsPos;

	public GameObject Dialog_BigFail;
	public GameObject Dialog_BigSuccess;

	public GameObject Dialog_SmallFail;
	public GameObject Dialog_SmallSuccess;
	
	public GameObject Dialog_End;

	public Transform LimitPos_SmallLeft;
	public Transform LimitPos_SmallRight;
	public Transform LimitPos_BigLeft;
	public Transform LimitPos_BigRight;
	public Transform LimitPos_Top;
	public Transform LimitPos_Bottom;
	public Transform Pos_EnableArea;

	/// <summary>
	/// Set while the held sheep is in the pen band over that pen's x range. The release branch
	/// reads these to decide whether a failure dialog opens.
	/// </summary>
	bool isBigArea = false;
	bool isSmallArea = false;

	/// <summary>
	/// Set once the guide has reacted to the sheep over a pen in the enable zone, so
	/// GuideLineController runs once per entry and not every frame.
	/// </summary>
	bool isReactionBigArea = false;
	bool isReactionSmallArea = false;

	bool isEnableArea = false;

	bool isInArae = false;
	bool isClear = false;

	public GameObject Eff_Guide;
	public Transform Ui_PositionBig;
	public Transform Ui_PositionSmall;
	public GameObject Eff_HandGuide;
	/// <summary>
	/// When true, the next GuideLineController call snaps the guide into place and shows it. When
	/// false, the call tweens the guide instead. It is set back to true when a shown guide is
	/// hidden or a failed drop is handled.
	/// </summary>
	bool isFirstContact = false;

	public GameObject[] Dialog_touchAction;
	public GameObject[] Dialog_touchEndAction;

	WaitDialogPlayer waitPlayer;

	public AudioSource Snd_touchBegan;
	public AudioSource Snd_touchMove;
	public AudioSource Snd_touchRelease;
	bool isPlayDragSound = false;

	/// <summary>
	/// Slot map: sheeps[i] starts at sheepsPos[sheepindex[i]], and a failed drop sends it back
	/// there.
	/// </summary>
	int[] sheepindex;


	
	void Start()
	{
		if (camera != null) {
			cam = camera;
		} else {
			cam = Camera.main;
		}

		waitPlayer = transform.GetComponent<WaitDialogPlayer>();
		waitPlayer.SendMessage("timerStop");
		waitPlayer.SendMessage("timerStart");
		// Example: if the shuffle gives sheepindex[0] = 3, sheeps[0] moves to sheepsPos[3] and
		// gets "_0" appended. The release code reads the 0 back to find slot 3. Both arrays need
		// at least six entries.
		sheepindex = new int[] {0,1,2,3,4,5};
		RandomSorting(sheepindex);
		for(int i = 0; i < sheepindex.Length; i++) {
			sheeps[i].transform.position = sheepsPos[sheepindex[i]].position;
			sheeps[i].name += "_"+i;
		}
		isFirstContact = true;
	}
	
	
	/// <summary>
	/// Walks from the end, swapping each position with a random one in 0..i (itself included).
	/// Arrays of length 0 or 1 are left as they are.
	/// </summary>
	public void RandomSorting(int[] ary)
	{
		for (int i = ary.Length-1; i>0; i--)
		{
			int toIDX = Random.Range(0, i + 1);
			int abandonValue = ary[i];
			ary[i] = ary[toIDX];
			ary[toIDX] = abandonValue;
		}
	}
	
	void Update()
	{

		if (Input.GetMouseButtonDown(0))
		{
			// A press counts only if the ray hits within 500 units and the hit object's name has
			// "big" or "small" as its second '_' field, as in "sheep_big_2".
			if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 500))
			{
				curTarget = hit.transform.gameObject;

				if(curTarget==null) {
					return;
				}
				if(curTarget.transform.name.Split('_').Length <= 1) {
					return;
				}

				if( curTarget.transform.name.Split('_')[1]=="big" || curTarget.transform.name.Split('_')[1]=="small") {
					if(Eff_HandGuide.activeSelf) {
						Eff_HandGuide.SetActive(false);
					}

					Snd_touchBegan.Play();

					waitPlayer.SendMessage("timerStop");

					// The parent's name must begin with an integer before its first '_'. That
					// number indexes Dialog_touchAction here and Dialog_touchEndAction on release,
					// and int.Parse throws if it is not numeric.
					string action_target = curTarget.transform.parent.gameObject.name.Split('_')[0];
					int target_index = int.Parse(action_target);
					Dialog_touchAction[target_index].SetActive(true);

					

					originPos = curTarget.transform.position;
					// While held, the sheep is kinematic, without gravity and a trigger, so
					// physics and other colliders do not push it off the pointer.
					curTarget.rigidbody.isKinematic = true;
					curTarget.rigidbody.useGravity = false;
					curTarget.collider.isTrigger = true;
					StartCoroutine("DragObject");
					ParticleEmitter effParticle = curTarget.GetComponentInChildren<ParticleEmitter>();
					effParticle.minEmission = 80;
					effParticle.maxEmission = 80;
				}
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			if(curTarget==null) {
				return;
			}
			if(curTarget.transform.name.Split('_').Length <= 1) {
				return;
			}

			if( curTarget.transform.name.Split('_')[1]=="big" || curTarget.transform.name.Split('_')[1]=="small") {
				string action_target = curTarget.transform.parent.gameObject.name.Split('_')[0];
				int target_index = int.Parse(action_target);
				Dialog_touchEndAction[target_index].SetActive(true);

				Snd_touchRelease.Play();

				waitPlayer.SendMessage("timerStart");

				
				// Turning off the sheep's collider and centerWall's collider before GetTouchObject
				// lets that ray reach the pen floor under the pointer. colliderEnabler turns both
				// back on after 0.1 s.
				curTarget.collider.enabled = false;
				curTarget.collider.isTrigger = false;
				centerWall.collider.enabled = false;
				StartCoroutine("colliderEnabler", curTarget);
				StartCoroutine("colliderEnabler", centerWall);
				
				ParticleEmitter effParticle = curTarget.GetComponentInChildren<ParticleEmitter>();
				effParticle.minEmission = 0;
				effParticle.maxEmission = 0;

				GameObject touchObject = GetTouchObject();
				if(touchObject!=null) {
					bool isSuccess = false;
					if(touchObject.name.Equals("SmallBottom") || touchObject.name.Equals("sheep_s_t")) {
						if(curTarget.transform.name.Split('_')[1]=="small") {
							
							// Physics is restored so the sheep falls into the pen. The new name
							// lacks "big" or "small" in its second field, so the sheep can no
							// longer be picked up.
							curTarget.rigidbody.isKinematic = false;
							curTarget.rigidbody.useGravity = true;
							curTarget.name = "sheep_s_t";
							Debug.Log ("Sucsess");
							smallCount++;
							Dialog_SmallSuccess.SetActive (true);
							isSuccess = true;
						}
					} else if(touchObject.name.Equals("BigBottom") || touchObject.name.Equals("sheep_b_t")) {
						if(curTarget.transform.name.Split('_')[1]=="big") {
							
							curTarget.rigidbody.isKinematic = false;
							curTarget.rigidbody.useGravity = true;
							curTarget.name = "sheep_b_t";
							Debug.Log ("Sucsess");
							bigCount++;
							Dialog_BigSuccess.SetActive (true);
							isSuccess = true;
						}
					}

					if(!isSuccess) {
						// The third name field gives the sheep's index, and sheepindex maps it to
						// its start slot. iTween moves the sheep there over 0.5 s, then
						// touchTargetColEnAble makes its collider solid again.
						string action_target2 = curTarget.transform.name.Split('_')[2];
						int target_index2 = int.Parse(action_target2);
						int loc = sheepindex[target_index2];
						curTarget.collider.enabled = false;
						curTarget.collider.isTrigger = true;
						iTween.MoveTo(curTarget, iTween.Hash("position", sheepsPos[loc], "time", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear,"oncomplete", "touchTargetColEnAble", "oncompletetarget", this.gameObject, "oncompleteparams", curTarget));
						Debug.Log ("fail");

						// The failure dialog needs the guide to be showing (isFirstContact false)
						// and the sheep, as DragObject last saw it, to be outside the enable zone
						// and outside its own pen's range. Example: a big sheep dropped over the
						// small pen in the pen band has isBigArea and isEnableArea false, so
						// Dialog_BigFail opens. Setting isFirstContact stops a repeat until the
						// guide shows again.
						if(curTarget.transform.name.Split('_')[1]=="big" && isBigArea==false && isFirstContact == false && isEnableArea == false) {
							Dialog_BigFail.SetActive(true);
						} else if(curTarget.transform.name.Split('_')[1]=="small" && isSmallArea==false && isFirstContact == false && isEnableArea == false) {
							Dialog_SmallFail.SetActive(true);
						}
						isFirstContact = true;
					}



				} else {
					string action_target2 = curTarget.transform.name.Split('_')[2];
					int target_index2 = int.Parse(action_target2);
					int loc = sheepindex[target_index2];
					curTarget.collider.enabled = false;
					curTarget.collider.isTrigger = true;
					iTween.MoveTo(curTarget, iTween.Hash("position", sheepsPos[loc], "time", 0.5f, "looptype", iTween.LoopType.none, "easetype", iTween.EaseType.linear,"oncomplete", "touchTargetColEnAble", "oncompletetarget", this.gameObject, "oncompleteparams", curTarget));
					Debug.Log ("fail");
					if(curTarget.transform.name.Split('_')[1]=="big" && isBigArea==false && isFirstContact == false && isEnableArea == false) {
						Dialog_BigFail.SetActive(true);
					} else if(curTarget.transform.name.Split('_')[1]=="small" && isSmallArea==false && isFirstContact == false && isEnableArea == false) {
						Dialog_SmallFail.SetActive(true);
					}
					isFirstContact = true;
				}


				Eff_Guide.SetActive(false);


				curTarget = null;
			} 



			// Placed sheep cannot be picked up again, so 3 of each means all six sheep are in
			// pens.
			if(bigCount >= 3 && smallCount >= 3) {
				isClear = true;
				Debug.Log ("Clear");
				Dialog_End.SetActive(true);
				waitPlayer.SendMessage("timerStop");
			}


		}
	}

	void touchTargetColEnAble(GameObject curTarget) {
		curTarget.collider.enabled = true;
		curTarget.collider.isTrigger = false;
	}
	
	IEnumerator DragObject()
	{
		objTran = hit.transform;
		objPlane = new Plane(Vector3.up, objTran.position);	
	
		while (Input.GetMouseButton(0))
		{

			if(!isPlayDragSound) {
				StartCoroutine(playDragSound());
			}

			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			
			objPlane.Raycast(ray, out distance);
			Vector3 newPos = (ray.GetPoint(distance));
			
			// A disabled axis keeps that coordinate at its current value, so with the defaults
			// only x follows the pointer. The local clamps below then hold z at -15 or less and x
			// within -7.8..12.
			if (!xAxis)
				newPos.x = objTran.position.x;
			if (!zAxis)
				newPos.z = objTran.position.z;
			
			objTran.position = newPos;

			if(objTran.localPosition.z >= -15) {
				objTran.localPosition = new Vector3(objTran.localPosition.x, objTran.localPosition.y, -15);	
			}

			if(objTran.localPosition.x >= 12) {
				objTran.localPosition = new Vector3(12.0f, objTran.localPosition.y, objTran.localPosition.z);	
			}

			if(objTran.localPosition.x <= -7.8f) {
				objTran.localPosition = new Vector3(-7.8f, objTran.localPosition.y, objTran.localPosition.z);	
			}

			// There are three z bands. Between Pos_EnableArea and LimitPos_Bottom is the enable
			// zone, where the reaction flags move the guide once per pen entry. Between
			// LimitPos_Bottom and LimitPos_Top is the pen band, which sets isSmallArea or
			// isBigArea. Anywhere else, all flags clear and a shown guide is hidden.
			if(Pos_EnableArea.position.z < objTran.position.z && LimitPos_Bottom.position.z > objTran.position.z) {
				isEnableArea = true;
				if(LimitPos_SmallLeft.position.x <= objTran.position.x && LimitPos_SmallRight.position.x >= objTran.position.x && !isReactionSmallArea) {
					GuideLineController(Ui_PositionSmall);
					isReactionSmallArea = true;
				} else if(LimitPos_SmallLeft.position.x >= objTran.position.x || LimitPos_SmallRight.position.x <= objTran.position.x) {
					if(isReactionSmallArea) {
						isReactionSmallArea = false;
						Debug.Log ("OutSmallArea");
					}
				}

				if(LimitPos_BigLeft.position.x <= objTran.position.x && LimitPos_BigRight.position.x >= objTran.position.x && !isReactionBigArea) {
					GuideLineController(Ui_PositionBig);
					isReactionBigArea = true;
				} else if(LimitPos_BigLeft.position.x >= objTran.position.x || LimitPos_BigRight.position.x <= objTran.position.x) {
					if(isReactionBigArea) {
						isReactionBigArea = false;
						Debug.Log ("OutBigArea");
					}
				} 
			} else if(LimitPos_Top.position.z >= objTran.position.z && LimitPos_Bottom.position.z < objTran.position.z) {
				isEnableArea = false;
				isReactionBigArea = false;
				isReactionSmallArea = false;
				if(LimitPos_SmallLeft.position.x <= objTran.position.x && LimitPos_SmallRight.position.x >= objTran.position.x && !isSmallArea) {
					Debug.Log ("InSmallArea");
					isSmallArea = true;
					GuideLineController(Ui_PositionSmall);
				} else if(LimitPos_SmallLeft.position.x >= objTran.position.x || LimitPos_SmallRight.position.x <= objTran.position.x) {
					if(isSmallArea) {
						isSmallArea = false;
						Debug.Log ("OutSmallArea");
					}
				}

				if(LimitPos_BigLeft.position.x <= objTran.position.x && LimitPos_BigRight.position.x >= objTran.position.x && !isBigArea) {
					Debug.Log ("InBigArea");
					isBigArea = true;
					GuideLineController(Ui_PositionBig);
				} else if(LimitPos_BigLeft.position.x >= objTran.position.x || LimitPos_BigRight.position.x <= objTran.position.x) {
					if(isBigArea) {
						isBigArea = false;
						Debug.Log ("OutBigArea");
					}
				} 
			} else {
				Debug.Log ("Area out");
				isSmallArea = false;
				isBigArea = false;
				isReactionBigArea = false;
				isReactionSmallArea = false;
				if(!isFirstContact) {
					isFirstContact = true;
					Eff_Guide.SetActive(false);
				}
			}



			yield return 0;
		}
		
		
	}

	IEnumerator playDragSound() {
		isPlayDragSound = true;
		Snd_touchMove.Play();

		yield return new WaitForSeconds(1.0f);
		isPlayDragSound = false;
	}
	
	IEnumerator colliderEnabler(GameObject target) {
		yield return new WaitForSeconds(0.1f);
		target.collider.enabled = true;
	}

	/// <summary>
	/// If the guide is not showing, any running tween on it is stopped, then it is snapped to the
	/// pen marker and shown. Otherwise it glides there over 0.5 s.
	/// </summary>
	void GuideLineController(Transform selectedPos) {
		if(isFirstContact) {
			iTween.Stop(Eff_Guide);
			isFirstContact = false;
			Eff_Guide.transform.position = selectedPos.position;
			Eff_Guide.SetActive(true);
		} else {
			iTween.MoveTo(Eff_Guide, iTween.Hash("position", selectedPos, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "delay", 0.0f));
		}

	}
	
	GameObject GetTouchObject()  {
		RaycastHit tempHit;
		GameObject tmpObject = null;
		Ray mRay = cam.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(mRay.origin, mRay.direction * 10, out tempHit) )
		{
			tmpObject =  tempHit.collider.gameObject;
		}
		return tmpObject;
	}



}
