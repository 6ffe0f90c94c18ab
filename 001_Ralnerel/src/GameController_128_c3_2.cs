/*
 * Runs a two-phase conveyor mini-game in which headbands on a moving parent stop in front of a
 * press. The player taps one of four buttons, and the press stamps that button's jewel onto the
 * current headband. Each round is carried by a chain of iTween completion callbacks and
 * coroutines: ObjectTouch, SetSprinkleJewel, NextStep and CheckEndGame, after which the belt moves
 * and stops before input reopens. gameState indexes the headband being decorated; after MaxGameNum
 * rounds, isGameCrown switches Update to the crown step, where only the first button is correct.
 * bActionStart gates all input and is cleared on each accepted tap until the chain sets it again.
 */
using System.Collections;
using UnityEngine; 

public class GameController_128_c3_2 : MonoBehaviour {

	public Camera cam;
	private Ray ray;
	private RaycastHit hit;

	public GameObject startActionItem;
	public GameObject endActionItem;
	public GameObject waitActionItem;
	public GameObject successActionItem;
	public float waitDelayTime;
	/// <summary>
	/// Idle countdown in seconds. It is reset to waitDelayTime on each accepted tap and each time
	/// it runs out, so the wait prompt repeats every waitDelayTime while no button is pressed.
	/// </summary>
	private float limitTime;

	private bool bActionStart;
	public GameObject guide;
	public GameObject completeEff;
	private int gameState;
	/// <summary>
	/// Number of headbands to decorate before the crown step; CheckEndGame compares gameState
	/// against it after incrementing.
	/// </summary>
	int MaxGameNum = 8;

	public GameObject ui_Bar;
	public GameObject machine;

	public Transform bar_in;
	public Transform bar_out;
	public Transform machine_in;
	public Transform machine_out;

	public Transform pressPos;
	public float tweenTime;

	public ScrollingUVs conveyorBelt;
	public GameObject hairBandParent;
	public GameObject[] hairBand = new GameObject[8];

	public GameObject sound_moveUI;	//입장 퇴장
	public GameObject sound_conveyorMove;	//벨트 움직이는 소리
	public GameObject sound_press;	//마스코트 누르는 거
	public GameObject sound_moveUIwait;	//입장 
	public GameObject sound_pushButton;

	public Transform	conveyor_out;
	public Transform	conveyor_in;
	public Transform	conveyor_in_2;
	/// <summary>
	/// Index in touchObject of the last pressed button; it selects the jewel, the effects and the
	/// button that NextStep returns to its origin.
	/// </summary>
	private int curPushState;

	public GameObject endEff;
	public GameObject daisyCrown;
	public GameObject crownJewel;
	public GameObject[] touchObject = new GameObject[4];
	public GameObject[] btnEff = new GameObject[4];
	public Transform[] btn_down = new Transform[4];
	public Transform[] btn_origin = new Transform[4];
	float time = 0.4f;
	bool isGameCrown;
	public GameObject[] guideEff = new GameObject[4];

	bool firstMoveConveyor = true;

	public GameObject[] successAnswer = new GameObject[4];

	public GameObject guide3;
	public GameObject[] guideObjs;
	/// <summary>
	/// Per-button flag for whether its guide object shows in the crown step. The array has four
	/// slots, so guideObjs must not have more entries than that.
	/// </summary>
	private bool[] guideObjsOn = new bool[4];

	public GameObject waitActionItem_3;
	public GameObject failSound;
	public GameObject successActionItem_3;


	void Start () {
	
	}

	/// <summary>
	/// Puts the scene back to round zero and brings the machine in; guideObjsOn is refilled so
	/// every crown-step guide shows again.
	/// </summary>
	void Init()
	{
		limitTime = waitDelayTime;
		if( startActionItem != null )
		{
			startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		gameState = 0;

		SettingMachines();

		isGameCrown = false;

		for (int i = 0; i < guideObjs.Length; i++)
		{
			guideObjsOn[i] = true;
		}
	}

	// Machine 들여놓기
	void MoveMachineIn()
	{
		//입장
		sound_moveUIwait.SendMessage("ActionStart");
		// The bar arrives in two thirds of tweenTime, ahead of the machine.
		ITweenMoveTo(ui_Bar, bar_in.position, tweenTime/3*2, 0);
		ITweenMoveTo(machine, machine_in.position, tweenTime, 0 );
	}

	// Machine 내보냄
	void MoveMachineOut()
	{
		//퇴장
		sound_moveUI.SendMessage("ActionStart");
		// Only the bar tween carries the callback, so GoNextGame fires once, after tweenTime.
		ITweenMoveTo(ui_Bar, bar_out.position, tweenTime, 0, "GoNextGame", this.gameObject );
		ITweenMoveTo(machine, machine_out.position, tweenTime, 0 );
	}

	/// <summary>
	/// Reopens input and shows the guide; in the crown step it also shows only the guide objects of
	/// buttons not yet tried wrongly.
	/// </summary>
	void ActionStart()
	{
		bActionStart = true;

		guide.SetActive(true);
		guide.SendMessage("ActionStart");

		if (isGameCrown)
		{
			for (int i = 0; i < guideObjs.Length; i++)
			{
				if (guideObjsOn[i])
				{
					guideObjs[i].SetActive(true);

				}
				else
				{
					guideObjs[i].SetActive(false);
				}
			}
		}
	}
     
	void Update () 
	{
		// While input is closed the idle countdown is frozen too, since nothing below runs.
		if( !bActionStart )
		{
			return;
		}

		if(!isGameCrown)
		{
			if( Input.GetMouseButtonDown (0) )
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) 
				{
					// A paused game ignores the tap.
					if( Time.timeScale == 0 ) return;

					if( hit.transform.gameObject.tag == "MiniGameItem" )
					{
						ObjectTouch(hit.transform.gameObject);
						limitTime = waitDelayTime;
						// Closing input here stops repeated taps while the press sequence runs;
						// the chain reopens it later through EnableTouch.
						bActionStart = false;

						if( guide.activeSelf )
						{
							guide.SendMessage("MoveActionStop");
							guide.SetActive(false);
						}
					}
				}  
			}

			limitTime -= Time.deltaTime;
			// On timeout the wait prompt plays, and the guide is shown again if a tap had hidden
			// it.
			if( limitTime < 0 )
			{
				limitTime = waitDelayTime;
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

				if( !guide.activeSelf )
				{
					guide.SetActive(true);
					guide.SendMessage("ActionStart");
				}
			}
		}
		else
		{
			if( Input.GetMouseButtonDown (0) )
			{
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) 
				{
					if( Time.timeScale == 0 ) return;
					if( hit.transform.gameObject.tag == "MiniGameItem" )
					{
						limitTime = waitDelayTime;
						bActionStart = false;
						ObjectTouch_3(hit.transform.gameObject);

						if( guide.activeSelf )
						{
							guide.SendMessage("MoveActionStop");
							guide.SetActive(false);
						}

					}
				}  
			}
			
			// In the crown step the timeout only replays waitActionItem_3; the guide stays as it
			// is.
			limitTime -= Time.deltaTime;
			if( limitTime < 0 )
			{
				limitTime = waitDelayTime;
				waitActionItem_3.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void StartCheckEndGame()
	{
		StartCoroutine("CheckEndGame");
	}

	/// <summary>
	/// Runs after a button has returned to its origin. Example with MaxGameNum 8: when gameState
	/// goes from 7 to 8, 8 - 8 = 0, so the crown branch runs. For smaller values the belt moves for
	/// 1.42 s to bring the next headband, then input reopens.
	/// </summary>
	IEnumerator CheckEndGame()
	{
		yield return new WaitForSeconds(1.5f);
		// DisableJewelEffect must come before the increment, because it targets the headband just
		// decorated.
		hairBand[gameState].SendMessage("DisableJewelEffect"); 
		gameState++;

		if( gameState - MaxGameNum >= 0 )
		{
			yield return new WaitForSeconds(1);
			
			bActionStart = false;
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			MoveConveyorBelt();

			endEff.SetActive(true);
			endEff.SendMessage("Start");

			// The parent now watches for conveyor_in_2, and SetGameMode makes its arrival send
			// HairBandStop rather than ActionStart.
			hairBandParent.SendMessage("StartCheckPos",conveyor_in_2.transform.position.z);
			hairBandParent.SendMessage("SetGameMode");
			isGameCrown=true;
		}
		else
		{
			MoveConveyorBelt();

			yield return new WaitForSeconds(1.42f);

			StopConveyorBelt();
			EnableTouch();
		}
	}

	/// <summary>
	/// A hit that matches no touchObject entry does nothing here.
	/// </summary>
	void ObjectTouch(GameObject obj)
	{
		Debug.Log("ObjectTouch : " + obj);
		for( int i=0; i<touchObject.Length;i++)
		{
			if( obj == touchObject[i] )
			{
				bActionStart = false;

				curPushState = i;
				guideEff[curPushState].SetActive(true);
				guideEff[curPushState].SendMessage("Start");

				sound_pushButton.SendMessage("ActionStart");

				ITweenMoveTo(touchObject[i],btn_down[i].position,0.3f,0f);

				btnEff[i].SetActive(true);

				// Starts the press sequence; the index stays in curPushState for the callbacks
				// that follow.
				SprinkleJewel(); //jewel
				return;
			}
		}
	}

	/// <summary>
	/// Only touchObject[0] finishes the crown. A wrong button drops and springs back, and its tween
	/// completion calls ActionStart to reopen input. Its tag becomes Untagged so later raycasts
	/// skip it, and guideObjsOn hides its guide.
	/// </summary>
	void ObjectTouch_3(GameObject obj)
	{
		Debug.Log("ObjectTouch : " + obj);
		for( int i=0; i<touchObject.Length;i++)
		{
			if( obj == touchObject[i] )
			{
				bActionStart = false;

				curPushState = i;

				if (curPushState != 0)
				{
					failSound.SendMessage("ActionStart");
					
					ITweenMoveTo(touchObject[i],btn_down[i].position,0.3f,0f);
					ITweenMoveTo(touchObject[i],btn_origin[i].position,0.3f,0.3f, "ActionStart", this.gameObject);

					touchObject[i].tag = "Untagged";
					guideObjsOn[i] = false;

					
				}
				else
				{
					ITweenMoveTo(touchObject[i],btn_down[i].position,0.3f,0f);
					btnEff[i].SetActive(true);
					
					GameStep_3();
				}

				guideEff[curPushState].SetActive(true);
				guideEff[curPushState].SendMessage("Start");
				sound_pushButton.SendMessage("ActionStart");
				
				return;
			}
		}
	}

	void SprinkleJewel()
	{
		 StartCoroutine("SetSprinkleJewel");
	}

	/// <summary>
	/// The first 0.3 s wait matches the button-down tween. GetNum must run before ChangeJewel,
	/// because ChangeJewel clones the jewel whose index GetNum stored; the machine's return tween
	/// then calls NextStep.
	/// </summary>
	IEnumerator SetSprinkleJewel()
	{
		yield return new WaitForSeconds(0.3f);
		ITweenMoveTo(machine, pressPos.position, 0.3f, 0 );//jewel

		sound_press.SendMessage("ActionStart");

		HairbandChangeJewel();
		yield return new WaitForSeconds(0.3f);
		hairBand[gameState].SendMessage("ChangeJewel");
		ITweenMoveTo(machine, machine_in.position, 0.3f, 0, "NextStep", this.gameObject );


	}

	void GameStep_3()
	{
		StartCoroutine("SetGameStep_3");
	}
	
	IEnumerator SetGameStep_3()
	{
		yield return new WaitForSeconds(0.3f);
		ITweenMoveTo(machine, pressPos.position, 0.3f, 0 );//jewel
		
		sound_press.SendMessage("ActionStart");
		
		yield return new WaitForSeconds(0.3f);
		crownJewel.SetActive(true);
		ITweenMoveTo(machine, machine_in.position, 0.3f, 0, "ClearGame", this.gameObject );
		ITweenMoveTo(touchObject[0],btn_origin[0].position, 0.3f, 0f);
		btnEff[0].SetActive(false);

		// A fresh clone is spawned each time, under the template's parent.
		GameObject newCleanFx = Instantiate( (Object)completeEff ) as GameObject;
		newCleanFx.transform.parent = completeEff.transform.parent;
		newCleanFx.SetActive(true);
	}

	void ClearGame()
	{
		successActionItem_3.SendMessage("ActionStart");
	}

	#region ITweenMoveTo
	/// <summary>
	/// Linear-eased move with no callback.
	/// </summary>
	public void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay)
	{
		iTween.MoveTo
				(
					v_obj,
					iTween.Hash
					(
						"position",			v_pos,
						"time", 			v_time,
						"delay",			v_delay,
						"easeType", 		iTween.EaseType.linear
					)
				);
	}

	// ITween 이벤트 처리
	public void ITweenMoveTo(GameObject v_obj, Vector3 v_pos, float v_time, float v_delay, string v_fName, GameObject v_fTarget)
	{
		// Same move, but iTween sends v_fName to v_fTarget when it completes; this is how the
		// press sequence advances.
		iTween.MoveTo
		(
			v_obj,
			iTween.Hash
			(
				"position",			v_pos,
				"time", 			v_time,
				"delay",			v_delay,
				"easeType", 		iTween.EaseType.linear,
				"oncomplete",		v_fName,
				"oncompletetarget", v_fTarget
			)
		);
	}
	#endregion

	/// <summary>
	/// Places bar and machine at their out positions, then tweens them in. Headbands are looked up
	/// by name; a parent with 9 children gives Headband0 to Headband7, and each such name must
	/// exist or the .gameObject access fails. The parent is then told to report when it reaches
	/// conveyor_in.
	/// </summary>
	void SettingMachines()
	{
		ui_Bar.SetActive(true);
		ui_Bar.transform.position = bar_out.position;
		machine.transform.position = machine_out.position;

		for (int i = 0; i < hairBandParent.transform.childCount-1; i++)
		{

			string childname = "Headband" + i.ToString();

			hairBand[i] = hairBandParent.transform.FindChild(childname).gameObject;
			hairBand[i].SendMessage("Init");
		}


		MoveMachineIn();
		hairBandParent.SendMessage("StartCheckPos",conveyor_in.transform.position.z);

		daisyCrown.SetActive(true);
	}

	void MoveConveyorBelt()
	{
		sound_conveyorMove.SetActive(true);
		sound_conveyorMove.SendMessage("ActionStart");

		// Sets the belt texture scrolling along v while hairBandParent moves the headbands.
		conveyorBelt.GetComponent<ScrollingUVs>().uvAnimationSpeed = new Vector2(0f , 0.4f);
		hairBandParent.SendMessage("StartScrollMap");
	}
	
	void StopConveyorBelt()
	{
		sound_conveyorMove.SetActive(false);

		// Zero UV speed halts the texture.
		conveyorBelt.GetComponent<ScrollingUVs>().uvAnimationSpeed = new Vector2(0f , 0f);
		hairBandParent.SendMessage("StopScrollMap");
	}

	void HairbandChangeJewel()
	{
		// Passes the pressed button index to the current headband, which uses it to pick its
		// jewel.
		hairBand[gameState].SendMessage("GetNum", curPushState);
	}

	void HairBandStop()
	{
		hairBandParent.SendMessage("StopScrollMap");
	}

	void NextStep()
	{
		ShowFx();
		
		btnEff[curPushState].SetActive(false);
		// The button returns after a 0.6 s delay; its completion starts the end-of-round check.
		ITweenMoveTo(touchObject[curPushState], btn_origin[curPushState].position, 0.3f, 0.6f , "StartCheckEndGame", this.gameObject);
	}

	void ShowFx()
	{
		GameObject newCleanFx = Instantiate( (Object)completeEff ) as GameObject;
		newCleanFx.transform.parent = completeEff.transform.parent;
		newCleanFx.SetActive(true);

		successAnswer[curPushState].SetActive(true);

		successActionItem.SendMessage("ActionStart");
	}

	void EnableTouch()
	{
		ActionStart();
	}
}
