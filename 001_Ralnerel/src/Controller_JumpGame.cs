/*
 * Runs a timed jump scene in which one actor jumps forward on taps while a second actor follows it
 * toward pos_End. Start plays a scripted tutorial: a hand prompt moves between three points, and
 * two jumps fire on their own. After that, taps on "BGPlane" trigger a jump and taps on
 * "TambourineButton" play the instrument. TimeCheck then polls every 0.2 seconds until the move
 * song stops, then scatters the stars and hands off to the next scene. SetSuccessBox and
 * SetCollisionBox, called from outside, decide whether a jump counts as a star catch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller_JumpGame : MonoBehaviour {

	public AudioSource sound_MoveSong;
	public AudioSource sound_Jump;
	public AudioSource sound_CatchStar;
	public AudioSource sound_MusicInstrument;

	public GameObject obj_Cam;
	public ActorChar actor_Pritevio;
	public ActorChar actor_Boots;

	public Transform pos_Start;
	public Transform pos_End;

	
	public string next_SceneName = "episode13_chapter2a";
	public bool bSuccessBox = false;
	float distance = 0f;
	public GameObject collisionBox;

	public float speed_Pritevio = 1.0f;
	float speed_Boots = 1.0f;

	public GameObject[] stars;

	Transform pos_Pritevio;
	Transform pos_Boots;

	bool bJumping = false;
	float startJumpingTime = 0.0f;
	bool bClap = false;


	public Camera ui_Camera;
	public Transform preUfo;
	bool bTouchEffect = false;
	Vector3 touchPos;
	Vector3 tempPos;

	public GameObject tutorial_Hand;
	public Transform tutorial_Pos01;
	public Transform tutorial_Pos02;
	public Transform tutorial_Pos03;
	bool bIsTutorial = false;

	void Awake() {
		pos_Pritevio = actor_Pritevio.transform;
		pos_Boots = actor_Boots.transform;
	}
	
	// Use this for initialization
	IEnumerator Start () {
		// While this is true, Update ignores every tap, so the player cannot interfere with the
		// scripted jumps; input is unblocked once the sequence ends.
		bIsTutorial = true;
		obj_Cam.SendMessage("SetFollow", true, SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.5f);

		sound_MoveSong.Play();
		actor_Pritevio.MoveTo(pos_End.position, speed_Pritevio);
		// Both actors start at speed_Pritevio; only TimeCheck later changes the follower's speed.
		actor_Boots.MoveTo(pos_End.position, speed_Pritevio);

		LookAkCamera();

		yield return new WaitForSeconds(0.8f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos01.position, 2f);

		yield return new WaitForSeconds(1.5f);
		// The touch marker is raised 0.5 units so it appears above the hand prompt rather than on
		// it.
		tempPos = tutorial_Pos01.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect", tempPos);
		JumpAction();

		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos02.position, 1.5f);

		yield return new WaitForSeconds(1.5f);
		tempPos = tutorial_Pos02.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect", tempPos);
		JumpAction();

		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(tutorial_Hand, tutorial_Pos03.position, 2f);

		bIsTutorial = false;
		// Start does not finish until TimeCheck's whole chain ends at the scene change.
		yield return StartCoroutine(TimeCheck());
	}

	IEnumerator TimeCheck() {
		yield return new WaitForSeconds(0.2f);
		// Positive when Pritevio is ahead on x; each jump adds 2 units of lead.
		distance = pos_Pritevio.position.x - pos_Boots.position.x;
		// With speed_Pritevio 1, a lead of 3 gives the follower speed 5 and a lead of 1 gives
		// speed 2.
		if (distance >= 2f) {
			speed_Boots = speed_Pritevio * 5;
			actor_Boots.MoveTo(pos_End.position, speed_Boots);
		}
		else if (distance < 2f && distance >= 0.5f) {
			speed_Boots = speed_Pritevio * 2;
			actor_Boots.MoveTo(pos_End.position, speed_Boots);
		}
		else if (distance < 0.5f) {
			// Under 0.5 units, the speed is reset only if it was boosted, so MoveTo is not
			// reissued on every tick; exact float equality holds because the values come from the
			// same products.
			if (speed_Boots == (speed_Pritevio * 2) || speed_Boots == (speed_Pritevio * 5)){
				speed_Boots = speed_Pritevio;
				actor_Boots.MoveTo(pos_End.position, speed_Boots);
			}
		}

		
		// The end of the move song acts as the scene timer.
		if (!sound_MoveSong.isPlaying) {
			obj_Cam.SendMessage("SetFollow", false, SendMessageOptions.DontRequireReceiver);
			RePositionStars();

			// Actors keep moving and the stars keep drifting for 4 seconds before everything
			// stops.
			yield return new WaitForSeconds(4f);
			actor_Pritevio.Stop();
			actor_Boots.Stop();

			GameObject AppMgr = GameObject.FindWithTag("AppMgr");
			// An object tagged AppMgr takes over the scene change if one exists; otherwise the
			// level loads directly.
			if (AppMgr != null) AppMgr.SendMessage("SetSceneName", next_SceneName, SendMessageOptions.DontRequireReceiver); 			
			else Application.LoadLevel(next_SceneName);

			yield return null;
		}
		else {
			// Each pass starts and waits on a fresh TimeCheck, so the chain nests once per 0.2
			// seconds until the song ends.
			yield return StartCoroutine(TimeCheck());
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ui_Camera != null) {
			if (Input.GetKeyDown(KeyCode.Mouse0) && Input.GetMouseButtonDown(0)) {
				if (bIsTutorial) return;

				RaycastHit hit;
				Ray ray = ui_Camera.ScreenPointToRay(Input.mousePosition);
				// Only colliders within 100 units count, and the hit is chosen by object name.
				if (Physics.Raycast(ray, out hit, 100)) {
					// A timeScale of 0 means the game is paused, so taps do nothing.
					if (Time.timeScale == 0) return;

					if (hit.transform.name == "BGPlane") {
						JumpAction();
						touchPos = hit.point;
						StartCoroutine("TouchEffect", touchPos);
					} else if (hit.transform.name == "TambourineButton") {
						MusicAction();
						touchPos = hit.point;
						StartCoroutine("TouchEffect", touchPos);
					}
				}
			}
		}
	}

	IEnumerator TouchEffect(Vector3 pos) {
		// Throttles markers to one per 0.1 seconds; calls inside that window are dropped, and an
		// existing UFO-tagged object is moved instead of spawning another.
		if (!bTouchEffect) {
			bTouchEffect = true;

			GameObject ufo = GameObject.FindGameObjectWithTag("UFO");
			if (ufo == null)
				Instantiate(preUfo, pos, Quaternion.identity);
			else
				ufo.SendMessage("Position", pos);		

			yield return new WaitForSeconds(0.1f);
			bTouchEffect = false;
		}
	}

	IEnumerator TimeCheck_Music() {
		// The move type returns to 0 after 1.22 s and bClap clears 0.3 s later, so the instrument
		// can replay at most about every 1.52 s.
		yield return new WaitForSeconds(1.22f);
		MoveType(0f);

		yield return new WaitForSeconds(0.3f);
		bClap = false;
		StopCoroutine("TimeCheck_Music");
	}

	void MoveType(float indextype) {
		actor_Pritevio.SetMoveType(indextype);
	}

	void MusicAction() {
		if (!bClap) {
			bClap = true;
			MoveType(1f);
			StartCoroutine("TimeCheck_Music");
			sound_MusicInstrument.Play();
		}
	}

	void JumpAction() {
		Vector3 jumpTarget = actor_Pritevio.transform.position;
		// The target is 2 units ahead of Pritevio's position at the moment of the tap.
		jumpTarget.x += 2f;
		// On a catch the follower also jumps, with 4f against Pritevio's 3f, and the colliding box
		// is told to follow a star.
		if (bSuccessBox) {
			if (collisionBox != null) {
				collisionBox.SendMessage("SetFollowStar", SendMessageOptions.DontRequireReceiver);
			}
			actor_Pritevio.SetCatching(true);
			sound_CatchStar.Play();

			actor_Boots.JumpTo(jumpTarget, 4f);
		} else {
			actor_Pritevio.SetCatching(false);
		}

		bJumping = true;
		startJumpingTime = Time.time;
		actor_Pritevio.JumpTo(jumpTarget, 3f);
		sound_Jump.Play();
	}

	public void SetSuccessBox(bool bsuccess) {
		bSuccessBox = bsuccess;
		// Clearing success also drops the box, so JumpAction's null check skips SetFollowStar
		// until SetCollisionBox is called again.
		if (!bSuccessBox) collisionBox = null;
	}

	public void SetCollisionBox(GameObject box) {
		collisionBox = box;
	}

	void RePositionStars() { 
		foreach(GameObject star in stars) {			
			if (star != null) {
				star.SendMessage("SetStop", SendMessageOptions.DontRequireReceiver);
				Vector3 starPos = star.transform.position;

				// randNum lies in [-2, 1.8) radians; radius 5 puts the target on a circle around
				// the star. For example, 0 gives (0, 5) and -2 gives about (-4.55, -2.08).
				float randNum = Random.value*3.8f-2f;
				Debug.Log("randNum = " + randNum);

				float radius = 5f, x, y;
				x = Mathf.Sin(randNum) * radius;
				y = Mathf.Cos(randNum) * radius;

				// The move takes 15 s, so the scene change after 4 s happens while the stars are
				// still moving.
				iTween.MoveTo(star, new Vector3(x + starPos.x, y + starPos.y, starPos.z), 15f);
			}
			
		}
	}

	void LookAkCamera() {
		actor_Pritevio.LookAt(obj_Cam.transform, obj_Cam.transform.position);
		actor_Boots.LookAt(obj_Cam.transform, obj_Cam.transform.position);
	}

	void ResetLookAt() {
		actor_Pritevio.LookAt(pos_End, pos_End.position);
		actor_Boots.LookAt(pos_End, pos_End.position);
	}
	
}
