/*
 * Runs a board-track scene where tapping a dice starts a roll and the actors then jump along a
 * ring of track planes around a center. Start precomputes a position for each actor, plus camera
 * close and wide poses, for every plane. Update routes touches through a three-step state machine
 * (Idle, RollDice, ThrowDice). Each stage is driven by coroutines chained in a fixed order:
 * ZoomInDice, then StopDice, then ZoomOutDice, then MoveCharsAndCam. The last one loads the
 * mini-game scene listed for the plane the actors land on.
 */
using UnityEngine;
using System.Collections;

public class TrackCon_EnglishLv03 : MonoBehaviour
{
	//inspector value
	public GameObject[] trackPlanes;
	public GameObject[] actors;
	public GameObject dice;
	public GameObject diceAxisX;
	public GameObject diceAxisY;
	public GameObject diceAxisZ;
	public bool isPlayerPrefAllDel;
	public string[] gamesOnTrack;

	public GameObject blackPlane;
	public GameObject[] actorJumpScenes;
	public GameObject stageInScene;
	public GameObject diceTouchInduceEff;
	public GameObject actorCam;
	public Camera gameCam;
	public Camera uiCam;
	
	public Transform trackCenter;
	public Transform actorCamZoomInTrans;
	public Transform actorCamZoomOutTrans;
	public Transform actorCamLookAtTrans;
	public Transform diceZoomInpos;
	public Transform diceZoomOutPos;
	public Transform blackPlaneUpPos;
	public Transform blackPlaneDownPos;

	public AudioSource diceMoveSound;
	public AudioSource touchActivateSound;
	public AudioSource touchSound;
	public AudioSource diceNumShowSound;
	public AudioSource jumpSound;

	public float diceMoveTime = 1.0f;
	public float diceRotateTime = 10.0f;
	public float diceRotateVelocity = 60.0f;
	public float diceShowUpTime = 1.0f;
	public float blackPlaneMoveTime = 0.5f;
	public float charMoveTime = 0.55f;
	public float actorCamZoomTime = 0.7f;
	public float charJumpHeight = 0.08f;
	public float charJumpWaitTime = 0.3f;
	public float stageInEffWaitTime = 2.0f;

	//private value
	public static string episodeName = null;
	
	private State trackState;
	private GameObject hitObj;
	private Ray ray;
	private RaycastHit hit;
	
	/// <summary>
	/// Indexed [actor][plane]: for each actor, where its parent should stand on each track plane.
	/// </summary>
	private Vector3[][] actorMovePostions;
	private Vector3[] actorCamZoomInPositions;
	private Vector3[] actorCamZoomOutPositions;
	/// <summary>
	/// Base local rotation of the dice; StopDice resets to it before applying the rotation for the
	/// rolled face.
	/// </summary>
	private Vector3 diceInitLocalAngle = new Vector3(-90, 0, 0);
	private Vector3 diceZoomOutAngle;

	private Vector3 touchPos = Vector3.zero;
	private Vector3 releasePos = Vector3.zero;

	private bool isTouchEnable = true;
	private static bool isDoneGameSuccess = false;
	private bool isDrag = false;

	private TrackPlayerInfo_EnglishLv03 playerInfo;
	
	
	/// <summary>
	/// Order matters: the track planes and their transforms must be in place before the position
	/// tables are built, because each table is derived from plane positions.
	/// </summary>
	void Start ()
	{
		if (isPlayerPrefAllDel)
		{
			PlayerPrefs.DeleteAll();
		}
		
		episodeName = Application.loadedLevelName.Split('_')[1];
		playerInfo = new TrackPlayerInfo_EnglishLv03(gamesOnTrack, trackPlanes.Length);
		SetActivateClearedTracks(playerInfo);
		
		SetActorMovePositions();
		
		SetZoomInPositions();
		SetZoomOutPositions();
	}

	void Update ()
	{
		// A time scale of zero is treated as paused, so touches are ignored until time runs again.
		if (Time.timeScale == 0f)
		{
			return;
		}
		
		ControlInput();
	}

	/// <summary>
	/// Any touch in Idle first disables further touches. A hit on the dice goes on to the roll; any
	/// other touch becomes a drag that only re-enables touch when it is released or cancelled. In
	/// RollDice, only a tap that hits the dice is acted on.
	/// </summary>
	private void ControlInput()
	{
		switch(trackState)
		{
		case State.Idle:
		{
			if (isTouchEnable
			    && SHGameBase.GetTouch(gameCam, out ray))
			{
				// The touch point is converted through the UI camera at depth 1 and stored
				// alongside the release point taken at the end of a drag.
				touchPos = uiCam.ScreenToWorldPoint(new Vector3(SHGameBase.screenPoint.x, SHGameBase.screenPoint.y, 1f));
				if (Physics.Raycast(ray, out hit))
				{
					hitObj = hit.transform.gameObject;
					SetIsTouchDisable();
					if (hitObj == dice)
					{
						trackState = State.RollDice;
						touchSound.Play();
						StartCoroutine("ZoomInDice", playerInfo);
					}
					else
					{
						isDrag = true;
					}
			 	}
				else
				{
					isDrag = true;
				}
			}
			else
			{
				if (isDrag)
				{
					// While the finger is still dragging nothing is done; only the release or
					// cancel branch ends the drag.
					if (SHGameBase.GetDrag(gameCam, out ray))
					{
					}
					else if (SHGameBase.GetTouchRelease(gameCam, out ray)
					         || SHGameBase.GetTouchCanceled())
					{
						releasePos = uiCam.ScreenToWorldPoint(new Vector3(SHGameBase.screenPoint.x, SHGameBase.screenPoint.y, 1f));
						
						isDrag = false;
						SetIsTouchEnable();
					}
				}
			}
			
			break;
		}
		case State.RollDice:
		{
			// Touch is re-enabled at the end of ZoomInDice, so this tap can only be taken once the
			// dice is spinning in close-up.
			if (isTouchEnable
			    && SHGameBase.GetTouch(gameCam, out ray)
			    && Physics.Raycast(ray, out hit))
			{
				hitObj = hit.transform.gameObject;
				if (hitObj == dice)
				{
					SetIsTouchDisable();
					trackState = State.ThrowDice;
					touchSound.Play();
					StartCoroutine("StopDice", playerInfo);
				}
			}
			break;
		}
		case State.ThrowDice:
		{
			break;
		}
		}
	}

	/// <summary>
	/// Reads the cleared flags from the player info and shows the plane at each index whose flag is
	/// 1; the flag array is indexed like trackPlanes.
	/// </summary>
	private void SetActivateClearedTracks(TrackPlayerInfo_EnglishLv03 info)
	{
		int[] trackArray = info.TrackGameCheckArray;
		
		for (int i=0; i<trackArray.Length; ++i)
		{
			if (trackArray[i] == 1)
			{
				trackPlanes[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each actor starts from its parent's current position at plane 0. Each later plane adds the
	/// offset between consecutive planes. For example, planes at (0,0,0) and (1,0,0) with a parent
	/// at (0.2,0,0) give (1.2,0,0) for plane 1, so every actor keeps its spacing on every plane.
	/// </summary>
	private void SetActorMovePositions()
	{
		actorMovePostions = new Vector3[actors.Length][];
		for (int i=0; i<actorMovePostions.Length; ++i)
		{
			actorMovePostions[i] = new Vector3[trackPlanes.Length];
			actorMovePostions[i][0] = actors[i].transform.parent.position;
		}
		
		for (int i=1; i<trackPlanes.Length; ++i)
		{
			for (int j=0; j<actorMovePostions.Length; ++j)
			{
				actorMovePostions[j][i] = actorMovePostions[j][i-1] + (trackPlanes[i].transform.position - trackPlanes[i-1].transform.position);
			}
		}
	}
	
	/// <summary>
	/// Records how the close-up camera sits relative to plane 0 as a flat distance plus a signed
	/// angle. The angle is measured between the center-to-plane direction and the plane-to-camera
	/// direction, with the sign taken from the cross product's y. That same placement is then
	/// reproduced at every other plane.
	/// </summary>
	private void SetZoomInPositions()
	{
		actorCamZoomInPositions = new Vector3[trackPlanes.Length];
		actorCamZoomInPositions[0] = actorCamZoomInTrans.position;
		
		float distance = Vector2.Distance(new Vector2(actorCamZoomInPositions[0].x, actorCamZoomInPositions[0].z), new Vector2(trackPlanes[0].transform.position.x, trackPlanes[0].transform.position.z));
		Vector2 vec1 = new Vector2((trackPlanes[0].transform.position.x - trackCenter.position.x), (trackPlanes[0].transform.position.z - trackCenter.position.z)).normalized;
		Vector2 vec2 = new Vector2((actorCamZoomInPositions[0].x - trackPlanes[0].transform.position.x), (actorCamZoomInPositions[0].z - trackPlanes[0].transform.position.z)).normalized;
		// The Y component of the cross product of the two flattened vectors tells left from right,
		// turning Vector2.Angle's unsigned 0-180 result into a signed turn.
		float angle = Vector2.Angle(vec1, vec2) * Mathf.Sign(Vector3.Cross(new Vector3(vec1.x, 0, vec1.y), new Vector3(vec2.x, 0, vec2.y)).y);
		Debug.Log(angle);
		
		for (int i=1; i<trackPlanes.Length; ++i)
		{
			Vector2 actorCamZoomInPos = new Vector2(trackPlanes[i].transform.position.x, trackPlanes[i].transform.position.z) + (distance * (new Vector2((trackPlanes[i].transform.position.x - trackCenter.position.x), (trackPlanes[i].transform.position.z - trackCenter.position.z)).normalized));
			
			// The transform itself is moved and rotated for each plane in turn, so after this loop
			// it rests at the last plane's pose. SetupCharsAndCams or MoveCharsAndCam set it again
			// later.
			actorCamZoomInTrans.position = new Vector3(actorCamZoomInPos.x, actorCamZoomInTrans.position.y, actorCamZoomInPos.y);
			actorCamZoomInTrans.RotateAround(trackPlanes[i].transform.position, Vector3.up, angle);
			
			actorCamZoomInPositions[i] = actorCamZoomInTrans.position;
		}
	}

	/// <summary>
	/// Each wide camera pose sits at the same flat radius from trackCenter as actorCamZoomOutTrans,
	/// pointed out along the direction of its plane, at the actor camera's current height.
	/// </summary>
	private void SetZoomOutPositions()
	{
		actorCamZoomOutPositions = new Vector3[trackPlanes.Length];
		
		float distance = Vector2.Distance(new Vector2(actorCamZoomOutTrans.position.x, actorCamZoomOutTrans.position.z), new Vector2(trackCenter.position.x, trackCenter.position.z));
		for (int i=0; i<trackPlanes.Length; ++i)
		{
			Vector2 actorCamZoomOutPos = new Vector2(trackCenter.position.x, trackCenter.position.z) + (distance * (new Vector2((trackPlanes[i].transform.position.x - trackCenter.position.x), (trackPlanes[i].transform.position.z - trackCenter.position.z)).normalized));
			actorCamZoomOutPositions[i] = new Vector3(actorCamZoomOutPos.x, actorCam.transform.position.y, actorCamZoomOutPos.y);
		}
		CreateCubes(actorCamZoomOutPositions, "ZoomOut_");
	}

	/// <summary>
	/// Drops a small cube at each position, named with the prefix and index, so the computed points
	/// show up in the scene.
	/// </summary>
	private void CreateCubes(Vector3[] positions, string prefix)
	{
		for (int i=0; i<positions.Length; ++i)
		{
			GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
			cube.transform.position = positions[i];
			cube.transform.localScale *= 0.05f;
			cube.name = prefix + i;
		}
	}

	/// <summary>
	/// The plane after the last one wraps to index 0, so actors at the end of the ring face plane
	/// 0.
	/// </summary>
	private void SetupCharsAndCams(TrackPlayerInfo_EnglishLv03 info)
	{
		int trackIndex = info.TrackIndex;
		int nextTrackIndex = trackIndex + 1;
		if (nextTrackIndex == trackPlanes.Length)
		{
			nextTrackIndex = 0;
		}
		
		for (int i=0; i<actors.Length; ++i)
		{
			actors[i].transform.position = actorMovePostions[i][trackIndex];
			actors[i].transform.LookAt(actorMovePostions[i][nextTrackIndex]);
		}
		
		actorCamZoomInTrans.position = actorCamZoomInPositions[trackIndex];
		actorCamZoomInTrans.LookAt(actorCamLookAtTrans.position);
		
		actorCamZoomOutTrans.position = actorCamZoomOutPositions[trackIndex];
		actorCamZoomOutTrans.LookAt(trackCenter.position);
		
		Debug.Log("Current trackIndex is " + trackIndex);
	}

	/// <summary>
	/// Touch is enabled only while the number of dice already played is below the stage allowance
	/// plus bonus dice; otherwise only a log line is written.
	/// </summary>
	private void StartDicePlay(TrackPlayerInfo_EnglishLv03 info)
	{
		int DiceCnt = info.PlayDiceCnt;
		int BonusDiceCnt = info.BonusPlayDiceNum;
		int Initial_Dice_Cnt = 5; //주사위는 한 스테이지당 5개 지급
		
		if (DiceCnt < (Initial_Dice_Cnt + BonusDiceCnt)) 
		{
			SetIsTouchEnable();
		}
		else 
		{
			Debug.Log ("You have nothing remain dice.");
		}
	}

	/// <summary>
	/// The camera pulls back to the wide pose, then the dice flies to its close-up spot, then the
	/// black plane drops behind it. Only after all of that does the dice start spinning and accept
	/// the stopping tap.
	/// </summary>
	IEnumerator ZoomInDice()
	{
		float camMoveTime = 2f;

		iTween.MoveTo(actorCam, iTween.Hash("position", actorCamZoomOutTrans.position, "time", camMoveTime, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(actorCam, iTween.Hash("rotation", actorCamZoomOutTrans.localEulerAngles, "time", camMoveTime, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(camMoveTime);

		yield return null;
		iTween.MoveTo(dice, iTween.Hash("position", diceZoomInpos, "time", diceMoveTime));
		diceMoveSound.Play();
		yield return new WaitForSeconds(diceMoveTime);
		
		blackPlane.SetActive(true);
		iTween.MoveTo(blackPlane, iTween.Hash("position", blackPlaneDownPos, "time", blackPlaneMoveTime));
		yield return new WaitForSeconds(blackPlaneMoveTime);
		
		RollDiceLoop();
		diceTouchInduceEff.SetActive(true);
		SetIsTouchEnable();
		touchActivateSound.Play();
	}

	/// <summary>
	/// The X-axis tween calls this method again when it completes, so the spin keeps restarting
	/// with fresh random directions until StopDice stops all three axis tweens.
	/// </summary>
	private void RollDiceLoop()
	{
		iTween.RotateBy(diceAxisX, iTween.Hash("amount", Vector3.right * diceRotateVelocity * GetRandomIntSign(), "time", diceRotateTime, "easetype", iTween.EaseType.linear, "space", Space.Self, "oncomplete", "RollDiceLoop", "oncompletetarget", gameObject));
		iTween.RotateBy(diceAxisY, iTween.Hash("amount", Vector3.up * diceRotateVelocity * GetRandomIntSign(), "time", diceRotateTime, "easetype", iTween.EaseType.linear, "space", Space.Self));
		iTween.RotateBy(diceAxisZ, iTween.Hash("amount", Vector3.forward * diceRotateVelocity * GetRandomIntSign(), "time", diceRotateTime, "easetype", iTween.EaseType.linear, "space", Space.Self));
	}

	/// <summary>
	/// The rolled number picks one rotation per face, 1 to 6; any other value leaves a zero
	/// rotation. The gimbal axes are zeroed so that only the dice's own rotation sets which face
	/// shows.
	/// </summary>
	IEnumerator StopDice(TrackPlayerInfo_EnglishLv03 info)
	{
		diceTouchInduceEff.SetActive(false);
		SetIsTouchDisable();
		iTween.Stop(diceAxisX);
		iTween.Stop(diceAxisY);
		iTween.Stop(diceAxisZ);
		
		int diceNum = info.GetDiceNum();
		
		Vector3 rotateAngle = Vector3.zero;
		switch (diceNum)
		{
		case 1:
		{
			rotateAngle = new Vector3(0, 0, 0); 
			break;
		} 
		case 2:
		{
			rotateAngle = new Vector3(-90, 0, 0); 
			break;
		} 
		case 3:
		{
			rotateAngle = new Vector3(0, 90, 0); 
			break;
		}
		case 4:
		{
			rotateAngle = new Vector3(0, -90, 0); 
			break;
		}
		case 5:
		{
			rotateAngle = new Vector3(90, 0, 0); 
			break;
		}
		case 6:
		{
			rotateAngle = new Vector3(180, 0, 0); 
			break;
		}
		}
		
		diceAxisX.transform.localEulerAngles = Vector3.zero;
		diceAxisY.transform.localEulerAngles = Vector3.zero;
		diceAxisZ.transform.localEulerAngles = Vector3.zero;
		
		// The face rotation is applied once on top of the resting angle to get the pose kept for
		// the return trip. It is applied again on top of a camera-facing angle for the close-up
		// view.
		dice.transform.localEulerAngles = diceInitLocalAngle;
		dice.transform.Rotate(rotateAngle);
		diceZoomOutAngle = dice.transform.localEulerAngles;
		
		Vector3 diceInitShowAngle = Quaternion.LookRotation(actorCam.transform.position - dice.transform.position).eulerAngles;
		dice.transform.localEulerAngles = diceInitShowAngle;
		dice.transform.Rotate(rotateAngle);
		
		// A short random 2-degree wobble on each axis, easing out, makes the stopped dice settle
		// instead of snapping.
		iTween.RotateBy(diceAxisX, iTween.Hash("amount", Vector3.right * 2f * GetRandomIntSign(), "time", diceShowUpTime, "space", Space.Self, "easetype", iTween.EaseType.easeOutExpo));
		iTween.RotateBy(diceAxisY, iTween.Hash("amount", Vector3.up * 2f * GetRandomIntSign(), "time", diceShowUpTime, "space", Space.Self, "easetype", iTween.EaseType.easeOutExpo));
		iTween.RotateBy(diceAxisZ, iTween.Hash("amount", Vector3.forward * 2f * GetRandomIntSign(), "time", diceShowUpTime, "space", Space.Self, "easetype", iTween.EaseType.easeOutExpo));
		yield return new WaitForSeconds(diceShowUpTime);
		diceNumShowSound.Play();
		StartCoroutine("ZoomOutDice");
	}

	/// <summary>
	/// Raises and hides the black plane first, then returns the dice to its resting spot and the
	/// rotation saved in StopDice before the actors start moving.
	/// </summary>
	IEnumerator ZoomOutDice()
	{
		iTween.MoveTo(blackPlane, iTween.Hash("position", blackPlaneUpPos, "time", blackPlaneMoveTime));
		yield return new WaitForSeconds(blackPlaneMoveTime);
		blackPlane.SetActive(false);
		
		iTween.MoveTo(dice, iTween.Hash("position", diceZoomOutPos, "time", diceMoveTime));
		iTween.RotateTo(dice, iTween.Hash("rotation", diceZoomOutAngle, "time", diceMoveTime));
		diceMoveSound.Play();
		yield return new WaitForSeconds(diceMoveTime);
		
		StartCoroutine("MoveCharsAndCam", playerInfo);
	}

	IEnumerator MoveCharsAndCam(TrackPlayerInfo_EnglishLv03 info)
	{
		// The dice is queried again here, so the number of steps walked depends on GetDiceNum
		// returning the same number it gave in StopDice.
		int trackIndex = info.TrackIndex;
		int nextTrackIndex = trackIndex + 1;
		int diceNum = info.GetDiceNum();

		actorCamZoomInTrans.eulerAngles = Quaternion.LookRotation(actorCamLookAtTrans.position - actorCamZoomInTrans.position).eulerAngles;
		iTween.MoveTo(actorCam, iTween.Hash("position", actorCamZoomInTrans, "time", actorCamZoomTime, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateTo(actorCam, iTween.Hash("rotation", actorCamZoomInTrans.eulerAngles, "time", charMoveTime, "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds(actorCamZoomTime);

		yield return null;

		Vector3[][] actorPaths = new Vector3[actors.Length][];

		for (int i=0; i<diceNum; ++i)
		{
			if (trackIndex == trackPlanes.Length)
			{
				trackIndex = 0;
			}
			nextTrackIndex = trackIndex + 1;
			if (nextTrackIndex == trackPlanes.Length)
			{
				nextTrackIndex = 0;
			}

			for (int j=0; j<actorPaths.Length; ++j)
			{

			}

			++trackIndex;
		}
		trackIndex = info.TrackIndex;

		// The index wraps before each step and advances after it. With 8 planes, a start at 6 and
		// a roll of 3, the steps go 6 to 7, 7 to 0, then 0 to 1, ending at 1.
		for (int i=0; i<diceNum; ++i)
		{
			if (trackIndex == trackPlanes.Length)
			{
				trackIndex = 0;
			}
			nextTrackIndex = trackIndex + 1;
			if (nextTrackIndex == trackPlanes.Length)
			{
				nextTrackIndex = 0;
			}
			Vector3[] actorNextPositions = new Vector3[actors.Length];
			for (int j=0; j<actorNextPositions.Length; ++j)
			{
				// Next positions are offsets from each parent's current position, not entries from
				// the precomputed table.
				actorNextPositions[j] = actors[j].transform.parent.position + (trackPlanes[nextTrackIndex].transform.position - trackPlanes[trackIndex].transform.position);
			}

			float angleRelTrack = Vector3.Angle(trackPlanes[trackIndex].transform.position - trackCenter.position, trackPlanes[nextTrackIndex].transform.position - trackCenter.position);
			float distanceZoomInCamPosRelCenter = Vector3.Distance(actorCamZoomInTrans.position, trackCenter.position);
			float distanceZoomOutCamPosRelCenter = Vector3.Distance(actorCamZoomOutTrans.position, trackCenter.position);
			// trackCenter is turned back by the angle between the two planes as seen from the
			// center.
			trackCenter.Rotate(Vector3.up * -angleRelTrack);
			// The ratio of the next plane's distance from the center to the current one's shifts
			// both camera poses along the line to the center. For example, a ratio of 1.1 with a
			// camera 10 units away moves it 1 unit outward.
			float distanceRatio = Vector3.Distance(trackPlanes[nextTrackIndex].transform.position, trackCenter.position) / Vector3.Distance(trackPlanes[trackIndex].transform.position, trackCenter.position);
			actorCamZoomInTrans.position = actorCamZoomInTrans.position + (((1 - distanceRatio) * distanceZoomInCamPosRelCenter) * ((trackCenter.position - actorCamZoomInTrans.position).normalized));
			actorCamZoomOutTrans.position = actorCamZoomOutTrans.position + (((1 - distanceRatio) * distanceZoomOutCamPosRelCenter) * ((trackCenter.position - actorCamZoomOutTrans.position).normalized));
			actorCamZoomInTrans.eulerAngles = Quaternion.LookRotation(actorCamLookAtTrans.position - actorCamZoomInTrans.position).eulerAngles;

			for (int j=0; j<actorNextPositions.Length; ++j)
			{
				actors[j].transform.parent.LookAt(actorNextPositions[j]);
				actorJumpScenes[j].SetActive(true);
			}
			jumpSound.Play();
			yield return new WaitForSeconds(charJumpWaitTime);

			for (int j=0; j<actors.Length; ++j)
			{
				// Each parent slides to its next position while the actor inside rises by the jump
				// height over half the move time; the matching drop comes later.
				iTween.MoveTo(actors[j].transform.parent.gameObject, iTween.Hash("position", actorNextPositions[j], "time", charMoveTime, "easetype", iTween.EaseType.easeOutCubic));
				iTween.MoveBy(actors[j], iTween.Hash("y", charJumpHeight, "time", charMoveTime * 0.5f, "easetype", iTween.EaseType.easeOutCubic));
			}
			yield return new WaitForSeconds(charMoveTime * 0.5f);

			yield return null;


			// The camera tween lasts the move time plus the jump wait plus two frames, so it keeps
			// going through the landing half and the next step's jump wait.
			iTween.MoveTo(actorCam, iTween.Hash("position", actorCamZoomInTrans.position, "time", charMoveTime + charJumpWaitTime + 2 * Time.deltaTime, "easetype", iTween.EaseType.linear));
			iTween.RotateTo(actorCam, iTween.Hash("rotation", actorCamZoomInTrans.eulerAngles, "time", charMoveTime + charJumpWaitTime + 2 * Time.deltaTime, "easetype", iTween.EaseType.linear));
			for (int j=0; j<actors.Length; ++j)
			{
				iTween.MoveBy(actors[j], iTween.Hash("y", -charJumpHeight, "time", charMoveTime * 0.5f, "easetype", iTween.EaseType.easeInCubic));
			}
			yield return new WaitForSeconds(charMoveTime * 0.5f);
			yield return null;

			++trackIndex;
		}
		
		for (int i=0; i<actors.Length; ++i)
		{
			actors[i].GetComponent<ActorChar>().LookAt(actorCam.transform, Vector3.zero, 0);
		}
		
		// Waits out what remains of the last camera tween, which has already run for half a move
		// and a frame.
		yield return new WaitForSeconds(charMoveTime * 0.5f + charJumpWaitTime + 2 * Time.deltaTime);

		if (trackIndex == trackPlanes.Length)
		{
			trackIndex = 0;
		}
		// The landing index is wrapped once more because the loop can leave it equal to the plane
		// count. It also selects the scene to load, so gamesOnTrack must have an entry for every
		// plane.
		trackPlanes[trackIndex].SetActive(true);
		stageInScene.SetActive(true);
		// Pushes the camera 60 percent of the way toward the look-at point for the stage-in
		// effect.
		iTween.MoveTo(actorCam, iTween.Hash("position", Vector3.Lerp(actorCam.transform.position, actorCamLookAtTrans.position, 0.6f), "time", actorCamZoomTime, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(stageInEffWaitTime);
		
		Global.LoadScene(gamesOnTrack[trackIndex], 2);
	}
	
	private void SetIsTouchEnable()
	{
		isTouchEnable = true;
	}

	private void SetIsTouchDisable()
	{
		isTouchEnable = false;
	}

	/// <summary>
	/// Random.Range with int bounds 0 and 2 returns 0 or 1, so this yields +1 or -1 with equal
	/// chance.
	/// </summary>
	public static int GetRandomIntSign()
	{
		if(Random.Range(0, 2) % 2 == 0)
			return 1;
		else
			return -1;
	}

	/// <summary>
	/// Performs as many random swaps as there are elements, and either index may repeat; an empty
	/// or one-element array is left as it is.
	/// </summary>
	public static void ShuffleArray<T>(T[] array)
	{
		for(int i = 0; i < array.Length; i++)
		{
			int idx1 = UnityEngine.Random.Range(0, array.Length);
			int idx2 = UnityEngine.Random.Range(0, array.Length);
			T temp = array[idx1];
			array[idx1] = array[idx2];
			array[idx2] = temp;
		}
	}

	public enum State
	{
		Idle,
		RollDice,
		ThrowDice
	}
}
