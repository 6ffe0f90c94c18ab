/*
 * Runs a walk-and-jump round. Start sets the camera to follow, plays the moving song and sends
 * every active member toward pos_End. It then plays a scripted tutorial in which the hand fires
 * two jumps with touch effects, and hands control to TimeCheck. TimeCheck runs again every 0.2 s
 * and sets each follower's speed from its x gap to the member ahead, until sound_MoveSong stops.
 * When the song stops, it stops the camera follow, scatters the stars, waits 4 s, stops the actors
 * and starts endActionItem. Between those steps, Update turns taps into jumps or instrument play,
 * callers set catch state through SetSuccessBox and SetCollisionBox, and AddMembers grows the
 * group.
 */
using UnityEngine;
using System.Collections;

public class Controller_JumpGame_S101_C2 : MonoBehaviour {

    public string next_SceneName = "episodeS101_chapter2";

	//음원
	public AudioSource sound_MoveSong; //파란 상자의 노래 소리
	public AudioSource sound_Jump; //점프 소리
	public AudioSource sound_CatchStar; //점프 별을 잡는 소리
	public AudioSource sound_MusicInstrument; //악기 소리

	public ActorChar actor_Pritevio; //도라 정보
	public ActorChar actor_Boots; //부츠군 정보

	/// <summary>
	/// All characters in walking order; only the first membersCount entries are moved, and entry 0
	/// is the one that jumps and catches.
	/// </summary>
	public ActorChar[] actors;  //캐릭터들의 위치, 스피드 변수
	public float speed_Pritevio = 1f; //도라 속도
	/// <summary>
	/// Shared by every follower in TimeCheck's loop; each pass loads that follower's own last speed
	/// from speed_Actors before the checks.
	/// </summary>
	private float speed_Boots = 1f; //부츠군 속도
	private float[] speed_Actors = new float[5];
	
	/// <summary>
	/// Count of leading actors/pos_actors entries in play; every loop in the class stops here, and
	/// AddMembers raises it.
	/// </summary>
	int membersCount = 2; //맴버수 도라와 부츠군 2명으로 시작

	private const int PRITEVIO = 0; //Pritevio 식별 숫자
	private const int BOOTS = 1; //Boots 식별 숫자
    private const int BENY = 2; //Beny 식별 숫자
    private const int TICO = 3; //Tico 식별 숫자
    private const int ISA = 4; //Isa 식별 숫자
	
	public Transform pos_Start; //시작 지점
	public Transform pos_End; //도착 지점
    private Transform pos_Pritevio;
    private Transform pos_Boots;
    private Transform[] pos_actors;

	//오브젝트
	public GameObject obj_Cam; //메인 카메라
	
	//파란 상자 성공 체크
	public bool bSuccessBox; //점프 별을 획득 했는가 체크
	/// <summary>
	/// Leader x minus follower x; positive while the follower trails.
	/// </summary>
	private float distance; //간격에 따른 부츠군 속도 조절 변수

	//별
	public GameObject collisionBox; //섞인 파란 상자들 중 도라가 가진 파란 상자에 섞인 별
	public GameObject[] stars; //점프 별

	//스타트/엔딩 파트의 첫 연출을 보낼 오브젝트
	//TimeCheckForMovingPlayer의 FadeOutScreen에 MakeStage1, 마지막 스테이지에는 ending에 사용
	public GameObject endActionItem;
	
	//진행 파트에서 점프
    bool bJumping = false; //진행하고 있는지 체크
	float startJumpingTime; //진행 시작 시간

	//진행 파트에서 악기 연주
	bool bClap = false; //악기를 두드리는 중인지 체크

    
	//마우스 이벤트
    public Camera ui_Camera; //UI 카메라

    //UFO
    public Transform preUfo; //UFO 프리팹
    /// <summary>
    /// Blocks a new touch effect while one began less than 0.1 s ago.
    /// </summary>
    bool bTouchEffect = false; //UFO가 나오는 중인지 체크
    Vector3 touchPos; //UFO가 나오는 위치
    Vector3 tempPos; //UFO가 나오는 위치

    //튜토리얼
    public GameObject tutorial_Hand; //튜토리얼 손
    public Transform tutorial_Pos01; //튜토리얼 손 1 지점
    public Transform tutorial_Pos02; //튜토리얼 손 2 지점
    public Transform tutorial_Pos03; //튜토리얼 손 3 지점
    bool bIsTutorial = false; //튜토리얼 진행 중인지 체크
    
    void Awake()
    {
        // Five slots, one per character identifier; only the starting members are filled here, and
        // AddMembers fills later slots.
        pos_actors = new Transform[5];
        for(int i=0; i<membersCount; i++)
        {
            pos_actors[i] = actors[i].transform;
        }
    }

	//게임 가동 함수 - 캐릭터들을 걷게 하고, 튜토리얼 손을 보여 주고, 체크 함수를 시작
	IEnumerator Start()
	{
        // Makes Update ignore taps while the scripted hand plays.
        bIsTutorial = true;
        
		//메인 카메라 무빙
		obj_Cam.SendMessage ("SetFollow", true, SendMessageOptions.DontRequireReceiver);

        yield return new WaitForSeconds(0.5f);

		sound_MoveSong.Play ();

        // Every member starts at speed_Pritevio; TimeCheck changes follower speeds later.
        for(int i=0; i<membersCount; i++)
            actors[i].MoveTo(pos_End.position, speed_Pritevio, null); //전진 시작

        //튜토리얼 손 하드코딩
        LookAkCamera();
        yield return new WaitForSeconds(0.8f);

        iTween.MoveTo(tutorial_Hand, tutorial_Pos01.position, 2); //튜토리얼 손 pos01로 이동
        
        yield return new WaitForSeconds(2f);

        // The touch effect appears 0.5 above the hand's target point rather than on it.
        tempPos = tutorial_Pos01.position;
        tempPos.y = tempPos.y + 0.5f;
        StartCoroutine ("TouchEffect", tempPos); //UFO 보여주기

        // Calls the jump directly, so the tutorial jump works without any tap.
        JumpAction(); //점프

        yield return new WaitForSeconds(0.3f);

        iTween.MoveTo(tutorial_Hand, tutorial_Pos02.position, 1.5f); //튜토리얼 손 pos02로 이동

        yield return new WaitForSeconds(2f);

        tempPos = tutorial_Pos02.position;
        tempPos.y = tempPos.y + 0.5f;
        StartCoroutine ("TouchEffect", tempPos); //UFO 보여주기

        JumpAction(); //점프

        yield return new WaitForSeconds(0.3f);

        iTween.MoveTo(tutorial_Hand, tutorial_Pos03.position, 2); //튜토리얼 손 pos03로 이동

        // Taps are accepted from here, even though the hand is still travelling to pos03.
        bIsTutorial = false;

		//TimeCheck 시작
		yield return StartCoroutine(TimeCheck ());
	}

	//연주가 끝났는지 체크 - 도라와 부츠군의 무빙이 끝나면 다음 단계로
	IEnumerator TimeCheck ()
	{
        // One pass per 0.2 s; each pass nests a new TimeCheck, so the chain grows by one level per
        // pass for as long as the song plays.
        yield return new WaitForSeconds(.2f); //일단 대기

		//도라와 부츠군의 간격에 따른 부츠군 스피드 조절 (조금 멀어지다 빠르게 쫓아 옴, 멀리 떨어지면 아주 빠르게 쫓아 옴)
        for (int i = 0; i < membersCount-1; i++)
        {
            // Example: leader at x 5.0 and follower at x 3.5 give 1.5, which is in the 0.7–2.0
            // band, so the follower moves at twice speed_Pritevio.
            distance = pos_actors[i].position.x - pos_actors[i + 1].position.x;
            speed_Boots = speed_Actors[i + 1];

            if (distance >= 2.0f)
            {
                speed_Boots = speed_Pritevio * 5f;
                actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
            }
            else if (distance < 2.0f && distance >= 0.7f)
            {
                speed_Boots = speed_Pritevio * 2f;
                actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
            }
            else if (distance < 0.7f)
            {
                // MoveTo is reissued only when a catch-up speed is in force, so a follower already
                // at normal speed is not sent the same move on every pass.
                if (speed_Boots == (speed_Pritevio * 2f) || speed_Boots == (speed_Pritevio * 5f))
                {
                    speed_Boots = speed_Pritevio;
                    actors[i + 1].MoveTo(pos_End.position, speed_Boots, null);
                }
            }
            speed_Actors[i + 1] = speed_Boots;
            Debug.Log("actor i : " + actors[i + 1] + ", distance : " + distance + ", speed : " + speed_Boots);
        }
		//설정된 도착지까지 도달 했을 경우
		if(sound_MoveSong.isPlaying == false)
		{
			//메인 카메라 정지
			obj_Cam.SendMessage ("SetFollow", false, SendMessageOptions.DontRequireReceiver);

            // Stars start scattering during the 4 s wait, while the characters are still walking.
            RePositionStars(); //별들을 재배치

			yield return new WaitForSeconds(4);

            for (int i = 0; i < membersCount; i++)
            {
                actors[i].Stop(); //캐릭터들 정지
            }

			// RequireReceiver makes Unity report an error if endActionItem has no ActionStart
			// handler.
			endActionItem.SendMessage ("ActionStart", SendMessageOptions.RequireReceiver);

			yield return null;
		}
		//아직 미도달 시
		else
		{
			//체크
			yield return StartCoroutine(TimeCheck ());
		}
	}
	
	void Update()
	{
		//⑨ 씬에 대한 기준 작업은 끝나 있고 터치를 탭하면 터치 지점이 어디인지 확인 해야 함
		if(ui_Camera != null && Input.GetKeyDown(KeyCode.Mouse0) && Input.GetMouseButtonDown(0))
		{
            //튜토리얼 손이 옮겨져 있는 중에 터치 불가
            if(bIsTutorial == true)
                return;
            
            //터치를 했을 때 레이캐스트를 쏜다 그리고 그 레이캐스트에 걸리는 놈을 본다
			Ray ray = ui_Camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

            //쏜 레이캐스트에 맞을 시
            if (Physics.Raycast(ray, out hit, 100f))
            {
                //일시 정지 시 터치 무시
                if (Time.timeScale == 0)
                    return;
                
				//터치 한 곳이 오브젝트(바닥)인지 확인 후
                if(hit.transform.name == "BGPlane")
				{
                    JumpAction();

                    touchPos = hit.point;
                    StartCoroutine ("TouchEffect", touchPos); //UFO 보여주기
                }
                else if(hit.transform.name == "TambourineButton")
                {
                    MusicAction();

                    touchPos = hit.point;
                    StartCoroutine ("TouchEffect", touchPos); //UFO 보여주기
                }
            }
        }
    }

    //클릭한 부분에 UFO 보여주기
    IEnumerator TouchEffect (Vector3 pos)
    {
        // Reuses an existing UFO-tagged object by sending it Position; otherwise it spawns one
        // from preUfo.
        if(bTouchEffect == false)
        {
            bTouchEffect = true;

            GameObject ufo = GameObject.FindGameObjectWithTag("UFO");

            if(ufo == null)
                Instantiate (preUfo, pos, Quaternion.identity); //UFO 생성
            else
                ufo.SendMessage ("Position", pos);

            yield return new WaitForSeconds(0.1f);

            bTouchEffect = false;
        }
    }
    
    //파란 상자 내의 별을 점프하면서 획득할 경우, 잡는 소리 나옴
	//TimeCheck_Music일 경우 손을 계속 옆으로 흔드는 중임
	IEnumerator TimeCheck_Music ()
	{
		//잠시 손을 흔들다가
		yield return new WaitForSeconds (1.22f);

		//무빙
        MoveType(0f);

		// Pritevio plays the instrument pose for 1.22 s and returns to move type 0; 0.3 s later taps
		// are accepted again, 1.52 s in total.
		yield return new WaitForSeconds (0.3f);

		//다시 흔들 수 있는 상태로 돌림
		bClap = false;

		StopCoroutine ("TimeCheck_Music");
	}

    void MoveType(float indextype)
    {
        actor_Pritevio.SetMoveType(indextype);
    }

	//악기를 흔들 때의 액션
	void MusicAction ()
	{
		//레이캐스팅을 통해 팜플 버튼을 클릭했을 경우
		if(bClap == false)
		{
			// Stays set until TimeCheck_Music clears it, so further tambourine taps are ignored
			// during that time.
			bClap = true;

            MoveType(1f);

			StartCoroutine ("TimeCheck_Music");

			sound_MusicInstrument.Play (); //탬버린 소리 재생
		}
	}

	//점프 함수
	void JumpAction ()
	{
        // The target is 0.5 ahead on x of actor 0's current position, and JumpTo is given 1 as its
        // second argument.
        Vector3 jumpPos = actors[0].transform.position;
        jumpPos.x = jumpPos.x + 0.5f; //x 위치만 0.5 증가 - 계단이 x 위치 1 기준으로 되어 있기 때문에

		//별 줍기에 성공할 경우 카드 상자는 도라의 좌표를 따른다
		//줍기 성공
		if(bSuccessBox == true)
		{
			// Null-checked because SetSuccessBox(false) clears collisionBox.
			if(collisionBox != null)
				collisionBox.SendMessage ("SetFollowStar", SendMessageOptions.RequireReceiver);

            // The catch flag is passed to the actor before the jump starts.
            actors[0].SetCatching (true);
			
			//잡는 소리
			sound_CatchStar.Play ();
		}
		//줍기 실패
		else
		{
            actors[0].SetCatching (false);
		}

		//캐릭터 별 줍기 - 실제 줍는 기능은 파란상자가 아닌 캐릭터로
		bJumping = true;
		startJumpingTime = Time.time;

        actors[0].JumpTo (jumpPos, 1);

		sound_Jump.Play (); //점프 소리 재생
	}

	//도라 성공 여부 체크
	public void SetSuccessBox (bool bsuccess)
	{
		bSuccessBox = bsuccess;

		// A failed catch also drops the box, so a later successful jump sends SetFollowStar only
		// after SetCollisionBox supplies a box again.
		if(bSuccessBox == false)
			collisionBox = null;
	}

	public void SetCollisionBox (GameObject box)
	{
		collisionBox = box;
	}

    /// <summary>
    /// Stops each star and tweens it 5 units away along a random direction over 15 s. Because sin
    /// gives x and cos gives y, the angle is measured from +y toward +x. For example, randNum 0
    /// sends a star straight up by 5, and randNum ≈ 1.57 sends it right by 5.
    /// </summary>
    void RePositionStars()
    {
        float randNum, tempX, tempY, r, randSpeed;
        Vector3 objPos;

        foreach (GameObject star in stars)
        {
            if (star != null)
            {
                star.SendMessage ("SetStop", SendMessageOptions.RequireReceiver);

                objPos = star.transform.position;
		
                // Random.value lies in [0,1], so randNum lies in [-2.0, 1.8] radians; the
                // directions point mostly upward and to either side.
                randNum = Random.value * 3.8f - 2.0f;

                Debug.Log("randNum = " + randNum);

                r = 5;
                tempX = Mathf.Sin(randNum) * r;
                tempY = Mathf.Cos(randNum) * r;

                randSpeed = 15;
                iTween.MoveTo(star, new Vector3(tempX + objPos.x, tempY + objPos.y, objPos.z), randSpeed);
            }
        }
    }

    //캐릭 처음 등장 시 카메라 쳐다 보기
    void LookAkCamera()
    {
        // Only current members turn to face the camera.
        for(int i=0; i<membersCount; i++)
        {
            actors[i].LookAt(obj_Cam.transform, obj_Cam.transform.position, false);
        }
    }

    /// <summary>
    /// Turns current members to face pos_End.
    /// </summary>
    void ResetLookAt()
    {
        for(int i=0; i<membersCount; i++)
        {
            actors[i].LookAt(pos_End, pos_End.position, false);
        }
    }

    /// <summary>
    /// Raises membersCount first, so the new member is the entry at membersCount-1. It walks at
    /// speed_Pritevio, and its stored transform brings it into TimeCheck's gap checks. Going past five
    /// members indexes beyond pos_actors and throws.
    /// </summary>
    public void AddMembers()
    {
        membersCount = membersCount + 1;
        Debug.Log("members : " + membersCount);
        
		actors[membersCount-1].MoveTo(pos_End.position, speed_Pritevio, null);
        pos_actors[membersCount-1] = actors[membersCount-1].transform;
    }
}
