/*
 * Runs a jump mini-game timed to a song. Start plays a tutorial in which a hand moves to three
 * points, and two simulated taps make the lead actor jump while player input is blocked; it then
 * hands over to TimeCheck. TimeCheck polls every 0.2 s and speeds up each follower by how far it
 * trails the actor ahead. When the song stops, the stars scatter, the actors stop and
 * endActionItem fires. Update turns taps on BGPlane into jumps and taps on TambourineButton into a
 * clap; whether a jump catches a star is set from outside through SetSuccessBox and
 * SetCollisionBox.
 */
using UnityEngine;
using System.Collections;

public class Controller_JumpGame_Sneck : MonoBehaviour {

	const int PRITEVIO = 0;
	const int BOOTS = 1;
	const int BENY = 2;
	const int TICO = 3;
	const int ISA = 4;

	public AudioSource sound_MoveSong;
	public AudioSource sound_Jump;
	public AudioSource sound_CatchStar;
	public AudioSource sound_MusicInstrument;

	public GameObject obj_Cam;
	public ActorChar actor_Pritevio; 		//도라
	public ActorChar actor_Boots;		//부츠
	public ActorChar[] actors;
	public Transform pos_Start;			//도라, 부츠 시작지점
	public Transform pos_End;			//도라, 부츠 최종지점
	
	public bool bSuccessBox;
	public string next_SceneName = "episode13_chapter2a";
	
	public float speed_Pritevio	= 1f;		//도라 스피드
	/// <summary>
	/// One speed value reused for all followers; boosted_Followers records, per follower, whether a
	/// boost is in effect.
	/// </summary>
	private float speed_Boots = 1f;		//부츠 스피드
	private bool[] boosted_Followers = new bool[5];

	private float distance;
	
	private Transform pos_Pritevio;			//지금 도라의 위치
	private Transform pos_Boots;		//지금 부츠의 위치

    private Transform[] pos_actors;
	
	private bool bJumping;
	private float startJumpingTime;
	private bool bClap;

	public GameObject collisionBox;		//현재 도라와 부츠 사이에 쓰레기 분리수거함

	//UFO 인원에 맞게 추가하기
	public GameObject[] stars;			//주울 별
	public GameObject endActionItem;	//게임이 끝났을 때 액션 아이템

	public Camera ui_Camera;
	public Transform preUfo;
	private bool bTouchEffect;
	private Vector3 touchPos;
	
	//튜토리얼 관련
	public GameObject tutorial_Hand;
	public Transform tutorial_Pos01;
	public Transform tutorial_Pos02;
	public Transform tutorial_Pos03;
	private bool bIsTutorial;
	private Vector3 tempPos;
	/// <summary>
	/// How many entries of actors take part; loops use only the first membersCount entries.
	/// pos_actors holds five, so AddMembers can raise it to five at most.
	/// </summary>
	private int membersCount = 2;
	
	void Awake () {
        pos_actors = new Transform[5];

        for (int i = 0; i < membersCount; i++)
        {
            // Only the starting members are filled here; AddMembers fills later slots.
            pos_actors[i] = actors[i].transform;
        }
	}

	IEnumerator Start ()
    {
		//튜토리얼 준비
		bIsTutorial = true;
		//카메라 팔로우
		obj_Cam.SendMessage("SetFollow",true, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		
		sound_MoveSong.Play ();			//도라와 부츠가 움직이는 노래

		for (int i = 0; i < membersCount; i++)
        {
            actors[i].MoveTo(pos_End.position, speed_Pritevio, null);
        }

		LookAkCamera();
		
		yield return new WaitForSeconds (0.8f);
		
		//튜토리얼 첫째 동작  
		iTween.MoveTo(tutorial_Hand, tutorial_Pos01.position, 2f);
		yield return new WaitForSeconds(2f);
		
		//TouchEffect
		tempPos = tutorial_Pos01.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect", tempPos);

		JumpAction ();				//도라와 부츠가 점프 하는 행동함수

		yield return new WaitForSeconds (0.3f);

		//튜토리얼 둘째 동작  
		iTween.MoveTo(tutorial_Hand, tutorial_Pos02.position, 1.5f);
		yield return new WaitForSeconds(2f);
		
		//TouchEffect
		tempPos = tutorial_Pos02.position;
		tempPos.y += 0.5f;
		StartCoroutine("TouchEffect", tempPos);
		
		JumpAction ();
		
		yield return new WaitForSeconds (0.3f);

		//튜토리얼 셋째 동작
		iTween.MoveTo(tutorial_Hand, tutorial_Pos03.position, 2f);
		// Input opens before the third hand move, so the player can tap while it runs.
		bIsTutorial = false;
		yield return StartCoroutine (TimeCheck ());	//도라와 부츠 점프 타임 체크
	}

	IEnumerator TimeCheck (){		//도라와 부츠 점프 타임 체크
		yield return new WaitForSeconds (0.2f);

		for( int i = 0; i < membersCount-1; i++ ) {
            // Positive when the actor ahead is further along x. Example with speed_Pritevio 1: a gap
            // of 2.5 sends the follower at 5 and a gap of 1 at 2. A gap of 0.5 resets it to 1,
            // issuing MoveTo only if it had been boosted.
            distance = pos_actors[i].position.x - pos_actors[i + 1].position.x;

            if (distance >= 2f)
            {
                speed_Boots = speed_Pritevio * 5f;
                boosted_Followers[i + 1] = true;
                actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
            }
            else if (distance < 2f && distance >= 0.7f)
            {
                speed_Boots = speed_Pritevio * 2f;
                boosted_Followers[i + 1] = true;
                actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
            }
            else if (distance < 0.7f)
            {
                if (boosted_Followers[i + 1])
                {
                    boosted_Followers[i + 1] = false;
                    speed_Boots = speed_Pritevio;
                    actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
                }
            }
        }
		
		// Each pass nests another TimeCheck, so checks repeat about every 0.2 s until the song has
		// stopped.
		if ( !sound_MoveSong.isPlaying ) {		//노래가 끝났다면 끝 창 보여주며 게임 클리어 처리
			
			//카메라 추적 해제
			obj_Cam.SendMessage("SetFollow",false, SendMessageOptions.DontRequireReceiver);
			
			//성공 후 별 재위치
			RePositionStars();
			// Stars get 4 s of their move before the actors stop and the end item fires.
			yield return new WaitForSeconds(4f);

			for (int i = 0; i < membersCount; i++)
            {
                actors[i].Stop();
            }
            
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);

			yield return null;
		}
		else{
			yield return StartCoroutine (TimeCheck ());		//계속 체크해주기
		}
	}

	void Update ()
	{
		// Only a fresh press counts, so JumpAction runs once per press on BGPlane; the touch
		// effect is also throttled.
		if( ui_Camera != null && Input.GetKeyDown(KeyCode.Mouse0) && Input.GetMouseButtonDown(0) )
		{
			//튜토리얼 중엔 터치 금지
			if (bIsTutorial)
			{
				return;
			}
			
			RaycastHit hit;
			Ray ray = ui_Camera.ScreenPointToRay(Input.mousePosition);
			if( Physics.Raycast(ray, out hit, 100.0f) )         
			{
				if( Time.timeScale == 0 ) return;
				
				if( hit.transform.name == "BGPlane" )
				{
					JumpAction();
					touchPos = hit.point;
					StartCoroutine("TouchEffect", touchPos);
				}
                else if(hit.transform.name == "TambourineButton")
				{
					MusicAction();
					touchPos = hit.point;
					StartCoroutine("TouchEffect", touchPos);
				}
			}
		}
	}

	/// <summary>
	/// Throttles the marker to one move per 0.1 s; calls made while bTouchEffect is set do nothing.
	/// An object tagged UFO is reused by sending it Position; otherwise preUfo is spawned at pos.
	/// </summary>
	IEnumerator TouchEffect(Vector3 pos)
	{
		if( !bTouchEffect )
		{
			bTouchEffect = true;
			
			GameObject ufo = GameObject.FindGameObjectWithTag("UFO");
			if( ufo == null )
			{
				//생성
				Instantiate(preUfo, pos, Quaternion.identity);
			}
			else
			{
				//UFO 이펙트가 이미 있다면 위치만 옮겨주세요
				ufo.SendMessage("Position", pos);
			}
			
			yield return new WaitForSeconds(0.1f);
			bTouchEffect = false;
		}
	}
	
	/// <summary>
	/// Returns the actor to move type 0 after 1.22 s and clears bClap 0.3 s later, so MusicAction
	/// accepts a new press about 1.52 s after the last.
	/// </summary>
	IEnumerator TimeCheck_Music (){
		yield return new WaitForSeconds (1.22f);
		
		MoveType (0);
		
		yield return new WaitForSeconds (0.3f);
		
		bClap = false;
		
		StopCoroutine ("TimeCheck_Music");
	}
	
	private void MoveType (float indextype){		//도라의 하이파이브 모션
		actor_Pritevio.SetMoveType (indextype);	
	}

	private void MusicAction (){					//도라의 하이파이브 모션 체크
		if (!bClap) {
				bClap = true;
				MoveType (1);
				StartCoroutine ("TimeCheck_Music");
				sound_MusicInstrument.Play ();
		} 
	}

	/// <summary>
	/// Only actors[0] jumps, to a point 0.5 units further along x. When bSuccessBox is set the jump
	/// counts as a catch: collisionBox, if any, is told to follow the star, and the catch sound
	/// plays.
	/// </summary>
	private void JumpAction ()				//도라와 부츠가 점프하는 행동
	{
		Vector3 pos = actors[0].transform.position;
		pos.x += 0.5f;
		
		if (bSuccessBox) {					//분리수거함을 도라와 부츠가 넘어간다면
			//추적하기
			if( collisionBox != null ) {
				collisionBox.SendMessage("SetFollowStar", SendMessageOptions.DontRequireReceiver);
			}
			actors[0].SetCatching(true);
			sound_CatchStar.Play();
		}
		else{								//넘어가지 않았다면 그냥 점프만
			actors[0].SetCatching(false);
		}
		bJumping = true;
		startJumpingTime = Time.time;
		actors[0].JumpTo(pos, 1);
		sound_Jump.Play();
	}
	
	/// <summary>
	/// Clearing the flag also drops collisionBox, so a later catch cannot message an old box.
	/// </summary>
	public void SetSuccessBox(bool bsuccess){
		bSuccessBox = bsuccess;
		if (!bSuccessBox)
		{
			collisionBox = null;
		}
	}

	public void SetCollisionBox(GameObject box){
		collisionBox = box;
	}

	private void RePositionStars(){
		float randNum;
		float posX, posY, moveValue;
		Vector3 pos;
		foreach (GameObject star in stars) {
			if (star != null) {
	
				star.SendMessage("SetStop", SendMessageOptions.DontRequireReceiver);
				pos = star.transform.position;
				
				//원을 별 안 만들었을 때 사용
				randNum = Random.value * 3.8f-2f;
				Debug.Log("randNum = " + randNum);
				moveValue = 5f;
				
				posX = (Mathf.Sin(randNum)) * (moveValue);
				posY = (Mathf.Cos(randNum)) * (moveValue);
				

				iTween.MoveTo(star, new Vector3(posX+pos.x, posY+pos.y, pos.z), 15f);
			}
		}
	}
	
	/// <summary>
	/// Turns every active actor toward the camera; ResetLookAt turns them toward pos_End instead.
	/// </summary>
	void LookAkCamera(){
		//모든 배우를 카메라로 LookAt한다.
        for (int i = 0; i < membersCount; i++)
        {
            actors[i].LookAt(obj_Cam.transform, obj_Cam.transform.position, false);
        }
	}
	
	void ResetLookAt(){
		//모든 배우를 카메라로 LookAt하지않는다.
        for (int i = 0; i < membersCount; i++)
        {
            actors[i].LookAt(pos_End, pos_End.position, false);
        }
	}

    /// <summary>
    /// Raises the count first, then uses the new last index. Going from 2 to 3 starts actors[2]
    /// toward pos_End and adds its transform so TimeCheck includes it; actors must have that many
    /// entries.
    /// </summary>
    public void AddMembers()
    {
        membersCount++;
        Debug.Log("members : " + membersCount);
        actors[membersCount - 1].MoveTo(pos_End.position, speed_Pritevio, null);
        pos_actors[membersCount - 1] = actors[membersCount - 1].transform;
    }
}
