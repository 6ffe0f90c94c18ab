/*
 * Runs a timed jumping game. Start plays a scripted tutorial with a hand pointer, then finds the
 * "Bgm" audio and enters TimeCheck, which reruns itself every 0.3 s until the music stops. A tap
 * on "BGPlane" makes actor_Pritevio jump two units forward. If SetSuccessBox has raised the catch
 * flag, that jump catches a star and actor_Boots follows with its own jump. Between jumps,
 * TimeCheck changes actor_Boots's speed to keep it near actor_Pritevio, and when the music ends the
 * stars scatter and the next scene is requested.
 */
using UnityEngine;
using System.Collections;

public class Controller_JumpGame_105_C3 : MonoBehaviour {
	public string next_SceneName = "episode13_chapter2a";

	public GameObject startScene;

	public AudioSource sound_Jump;
	public AudioSource sound_CatchStar;
	public AudioSource sound_MusicInstrument;

	AudioSource bgm;

	public GameObject obj_Cam;

	public ActorChar actor_Pritevio;
	public ActorChar actor_Boots;

	public Transform pos_Start;
	public Transform pos_End;

	public float speed_Pritevio = 1;
	float speed_Boots = 1;

	public bool bSuccessBox = false;
	float distance;

	public GameObject collisionBox;

	public GameObject [] stars;

	Transform pos_Pritevio;
	Transform pos_Boots;
	bool bJumping = false;
	float startJumpingTime;

	bool bClap = false;
	bool bJump = false;

	public Camera ui_Camera;
	public Transform preUfo;

	bool bTouchEffect = false;

	Vector3 touchPos;


	Vector3 tempPos;

	public GameObject tutorial_Hand;
	public Transform tutorial_Pos01;
	public Transform tutorial_Pos02;
	public Transform tutorial_Pos03;

	/// <summary>
	/// While Start plays its scripted jumps, bIsTutorial makes Update ignore player taps.
	/// </summary>
	bool bIsTutorial = false;

	void Awake () {
		pos_Pritevio = actor_Pritevio.transform;
		pos_Boots = actor_Boots.transform;
	}
	
	IEnumerator Start () {
		startScene.SetActive(true);

		bIsTutorial = true;

		obj_Cam.SendMessage("SetFollow", true, SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);
		actor_Pritevio.MoveTo (pos_End.position, speed_Pritevio, null);
		actor_Boots.MoveTo (pos_End.position, speed_Pritevio, null);
		LookAkCamera();

		yield return new WaitForSeconds(0.8f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos01.position, 2.0f);

		yield return new WaitForSeconds(1.5f);
		
		// At each tutorial point the touch effect is shown half a unit above it, then the same
		// JumpAction a real tap would trigger is run.
		tempPos = tutorial_Pos01.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect", tempPos);

		JumpAction();
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos02.position, 1.5f);
		yield return new WaitForSeconds(1.5f);
		
		tempPos = tutorial_Pos02.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect",tempPos);
		
		JumpAction();
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos03.position, 2.0f);
		
		bIsTutorial = false;
		
		// 배경음악 시간 체크
		if(GameObject.Find("Bgm"))
		{
			GameObject bgm_obj = GameObject.Find("Bgm");
			bgm = bgm_obj.audio;
		}
		
		// TimeCheck loops by starting itself again, so Start returns only after the music has
		// finished and the scene change has been requested.
		yield return StartCoroutine ( TimeCheck() );
	}
	
	IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(0.3f);
		// The speed check is skipped while bJump is set, which covers the 0.4 s after
		// StartBootsJump.
		if(bJump == false)
		{

			// A positive distance means actor_Boots trails actor_Pritevio along x. At a distance of
			// 2.5 it runs at five times speed_Pritevio, at 1.0 it runs at double speed, and below 0.6
			// a boosted speed drops back to speed_Pritevio.
			distance = pos_Pritevio.position.x - pos_Boots.position.x;
			if(distance >= 2)
			{
				speed_Boots = speed_Pritevio * 5;
				actor_Boots.MoveTo (pos_End.position, speed_Boots, null);
			}
			else if(distance < 2 && distance >= 0.6f)
			{
				speed_Boots = speed_Pritevio * 2;
				actor_Boots.MoveTo (pos_End.position, speed_Boots, null);
			}
			else if(distance < 0.6f)
			{
				// The reset runs only while a boost is in effect, so MoveTo is not reissued every
				// 0.3 s while the pair are already close.
				if(speed_Boots == speed_Pritevio*2 ||
				   speed_Boots == speed_Pritevio*5)
				{
					speed_Boots = speed_Pritevio;
					actor_Boots.MoveTo (pos_End.position, speed_Boots, null);
				}
			}
		}

		// 배경음악 재생 여부로 끝 체크
		if(bgm != null && !bgm.isPlaying)
		{
			// The game ends when the background track stops playing. Camera follow is released and
			// the stars scatter; after 4 s both actors stop. The scene name then goes to the
			// "AppMgr" object if one exists, and otherwise the scene is loaded directly.
			obj_Cam.SendMessage("SetFollow", false, SendMessageOptions.DontRequireReceiver);
			
			RePositionStars();
			yield return new WaitForSeconds(4.0f);
			
			actor_Pritevio.Stop ();
			actor_Boots.Stop ();
			
			GameObject AppMgr = GameObject.FindWithTag("AppMgr");
			if(AppMgr!=null){
				AppMgr.SendMessage("SetSceneName", next_SceneName, SendMessageOptions.DontRequireReceiver);
			}else{
				Application.LoadLevel(next_SceneName);
			}
			
			yield return null;
		}
		else
		{
			// Each pass starts the next one as a nested coroutine, which gives one check every 0.3
			// s.
			yield return StartCoroutine ( TimeCheck() );
		}
	}

	void Update () {

		if(ui_Camera != null)
		{
			// These checks are true only on the frame the button goes down, so holding it
			// triggers the tapped action once.
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				if(Input.GetMouseButton(0))
				{
					if(bIsTutorial == true)
					{
						return;
					}

					RaycastHit hit;
					Ray ray = ui_Camera.ScreenPointToRay(Input.mousePosition); 
					if (Physics.Raycast(ray, out hit, 100.0f)) 
					{
						// Taps are ignored while the game is paused with timeScale at 0.
						if(Time.timeScale == 0f)
						{
							return;
						}

						if(hit.transform.name == "BGPlane")
						{
							JumpAction();

							touchPos = hit.point;
							StartCoroutine("TouchEffect",touchPos);
						}
						else if(hit.transform.name == "TambourineButton")
						{
							MusicAction();
							
							touchPos = hit.point;
							StartCoroutine("TouchEffect",touchPos);
						}
					}
				}
			}

			if(Input.GetMouseButtonUp(0))
			{

			}
		}
	}


	/// <summary>
	/// Shows the touch marker at pos by moving an existing "UFO"-tagged object there, or by
	/// creating one from preUfo. Calls that arrive within 0.1 s of the last one are dropped.
	/// </summary>
	IEnumerator TouchEffect(Vector3 pos)
	{
		if(bTouchEffect == false)
		{
			bTouchEffect = true;
			GameObject ufo = GameObject.FindGameObjectWithTag("UFO");
			if(ufo == null)
			{
				Instantiate( preUfo, pos, Quaternion.identity );
			}
			else
			{
				ufo.SendMessage("Position",pos);
			}
			
			yield return new WaitForSeconds( 0.1f );
			
			bTouchEffect = false;
		}
	}

	IEnumerator TimeCheck_Music()
	{
		// 1.22 s after a clap the move type returns to 0, and 0.3 s later bClap clears, so a clap
		// is accepted at most once every 1.52 s.
		yield return new WaitForSeconds(2.22f - 1.0f);
		MoveType(0);
		yield return new WaitForSeconds(0.3f);
		bClap = false;
		StopCoroutine("TimeCheck_Music");
	}

	void MoveType( float indextype )
	{
		actor_Pritevio.SetMoveType( indextype );
	}

	void MusicAction()
	{
		if( bClap == false )
		{
			bClap = true;
			MoveType(1);
			StartCoroutine ( "TimeCheck_Music" );
			sound_MusicInstrument.Play();
		}
	}

	void JumpAction()
	{
		// The jump target is two units ahead of actor_Pritevio's current x, with y and z unchanged.
		Vector3 targetPos = actor_Pritevio.transform.position;
		targetPos.x = targetPos.x + 2;

		// bSuccessBox is set from outside through SetSuccessBox. Consuming it here turns this jump
		// into a catch and schedules actor_Boots's jump 0.1 s later.
		if(bSuccessBox == true)
		{
			if(collisionBox != null)
			{
				collisionBox.SendMessage("SetFollowStar", SendMessageOptions.DontRequireReceiver);
			}

			actor_Pritevio.SetCatching(true);
			sound_CatchStar.Play();

			Invoke( "StartBootsJump", 0.1f );
			bSuccessBox = false;

		}
		else
		{
			actor_Pritevio.SetCatching( false );
		}
		
		bJumping = true;
		startJumpingTime = Time.time;

		actor_Pritevio.JumpTo( targetPos, 3.0f );
		sound_Jump.Play();
	}

	public void StartBootsJump()
	{
		// This position is read 0.1 s after actor_Pritevio's jump began, so actor_Boots aims one unit
		// ahead of where actor_Pritevio is at that moment.
		Vector3 targetPos = actor_Pritevio.transform.position;
		targetPos.x = targetPos.x + 1;

		bJump = true;
		actor_Boots.JumpTo( targetPos, 3.0f );

		Invoke( "EndJump", 0.4f );
	}

	public void EndJump()
	{
		bJump = false;
	}

	/// <summary>
	/// Clearing the flag also drops collisionBox, so a later catching jump cannot notify an earlier
	/// box.
	/// </summary>
	public void SetSuccessBox( bool bsuccess )
	{
		bSuccessBox = bsuccess;
		if(bSuccessBox == false)
		{
			collisionBox = null;
		}
	}

	public void SetCollisionBox( GameObject box )
	{
		collisionBox = box;
	}

	void RePositionStars()
	{
		float randNum;
		float randValueX, randValueY, subValue;
		Vector3 posStar;
		foreach(GameObject star in stars)
		{
			if(star != null)
			{
				star.SendMessage("SetStop", SendMessageOptions.DontRequireReceiver);

				posStar = star.transform.position;
				// randNum is an angle in radians in the range [-2, 1.8). Because sin gives x and
				// cos gives y, 0 sends a star 5 units straight up, -2 gives an offset of about
				// (-4.55, -2.08), and 1.8 gives about (4.87, -1.14). Each star drifts to its new
				// spot over 15 s.
				randNum = (Random.value * 3.8f) - 2;
				Debug.Log("randNum = " +  randNum);
				subValue = 5.0f;
				randValueX = Mathf.Sin(randNum) * subValue;
				randValueY = Mathf.Cos(randNum) * subValue;

				iTween.MoveTo(star, new Vector3( randValueX+posStar.x, randValueY+posStar.y, posStar.z), 15);
			}
		}
	}


	/// <summary>
	/// Turns both actors toward the camera; ResetLookAt turns them back toward pos_End.
	/// </summary>
	void LookAkCamera()
	{
		actor_Pritevio.LookAt(obj_Cam.transform, obj_Cam.transform.position);
		actor_Boots.LookAt(obj_Cam.transform, obj_Cam.transform.position);
	}

	void ResetLookAt()
	{
		actor_Pritevio.LookAt(pos_End, pos_End.position);
		actor_Boots.LookAt(pos_End, pos_End.position);
	}
}
