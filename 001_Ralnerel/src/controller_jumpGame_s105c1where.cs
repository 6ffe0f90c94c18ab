/*
 * Runs a jump game: the actors walk toward pos_End while a song plays, taps on the background make
 * the first two actors jump and maybe catch a star, and a tambourine button triggers a clap
 * animation. Start plays a scripted tutorial in which a hand taps twice, then hands over to
 * TimeCheck. TimeCheck reruns every 0.2 seconds to keep each follower close to the actor ahead
 * until the song ends. A catch depends on SetSuccessBox and SetCollisionBox being called from
 * outside. When the song stops, the camera stops following, the stars drift away and the end
 * action item starts.
 */
using UnityEngine;
using System.Collections;

public class controller_jumpGame_s105c1where : MonoBehaviour {
	private const int PRITEVIO = 0;
	private const int BOOTS = 1;
	private const int BENY = 2;
	private const int TICO = 3;
	private const int ISA = 4;
	
	public string next_SceneName = "episode13_chapter2a";
	
	public AudioSource sound_MoveSong;
	
	public AudioSource sound_Jump;
	public AudioSource sound_CatchStar;
	public AudioSource sound_MusicInstrument;
	
	public GameObject obj_Cam;
	
	public ActorChar actor_Pritevio;
	public ActorChar actor_Boots;
	
	public ActorChar[] actors;
	
	public Transform pos_Start;
	public Transform pos_End;
	
	public float speed_Pritevio = 1f;
	/// <summary>
	/// Shared by every follower in TimeCheck; each actor's own speed is kept in speeds_Actor for its
	/// reset check.
	/// </summary>
	private float speed_Boots = 1f;
	
	private float[] speeds_Actor = new float[5];
	
	/// <summary>
	/// Number of actors walking now; AddMembers raises it.
	/// </summary>
	private int membersCount = 2;

	public bool bSuccessBox;
	
	private float distance;
	
	public GameObject collisionBox;
	public GameObject[] stars;
	
	public GameObject endActionItem;
	
	private Transform pos_Pritevio;
	private Transform pos_Boots;
	
	private Transform[] pos_actors;
	
	private bool bJumping;
	private float startJumpingTime;
	
	private bool bClap;
	
	public Camera ui_Camera;
	public Transform preUfo;
	
	private bool bTouchEffect;
	private Vector3 touchPos;
	
	private Vector3 tempPos;
	
	public GameObject tutorial_Hand;
	public Transform tutorial_Pos01;
	public Transform tutorial_Pos02;
	public Transform tutorial_Pos03;
	
	private bool bIsTutorial;

	void Awake()
	{
		// Sized for five actors, but only the first membersCount slots are filled here; AddMembers
		// fills the rest as actors join.
		pos_actors = new Transform[5];
		for(int i=0;i<membersCount;i++){
			pos_actors[i] = actors[i].transform;	
		}
	}
	
	IEnumerator Start () {
		// While this is true, Update ignores taps, so player jumps don't mix with the tutorial's
		// scripted jumps.
		bIsTutorial = true;
		obj_Cam.SendMessage("SetFollow", true, SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.5f);
		
		sound_MoveSong.Play();
		for(int i=0;i<membersCount;i++){
			actors[i].MoveTo(pos_End.position, speed_Pritevio);
		}
		
		LookAkCamera();
		
		yield return new WaitForSeconds(0.8f);
		
		iTween.MoveTo(tutorial_Hand, tutorial_Pos01.position, 2f);
		yield return new WaitForSeconds(2f);
		
		tempPos = tutorial_Pos01.position;
		
		// The touch effect appears half a unit above the tutorial hand's target point.
		tempPos.y += 0.5f;
		
		StartCoroutine("TouchEffect", tempPos);
		
		JumpAction();
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.MoveTo(tutorial_Hand, tutorial_Pos02.position, 1.5f);
		yield return new WaitForSeconds(2f);
		
		tempPos = tutorial_Pos02.position;
		
		tempPos.y += 0.5f;
		
		StartCoroutine("TouchEffect", tempPos);
		
		JumpAction();
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.MoveTo(tutorial_Hand, tutorial_Pos03.position, 2f);
		
		bIsTutorial = false;
		
		yield return StartCoroutine(TimeCheck());
	}
	
	/// <summary>
	/// Instead of looping, it starts itself again every 0.2 seconds; each pass compares every actor
	/// with the one ahead of it on x.
	/// </summary>
	IEnumerator TimeCheck()
	{
		yield return new WaitForSeconds(0.2f);
		
		for(int i=0;i<membersCount-1;i++){
		
            distance = pos_actors[i].position.x - pos_actors[i+1].position.x;
			
			// The catch-up speed depends on the gap: 2 units or more gives five times speed_Pritevio,
			// 0.7 to 2 gives double, and under 0.7 gives normal speed. For example, a gap of 1.2
			// with speed_Pritevio 1 sets the speed to 2.
			if(distance >= 2f)
			{
				speed_Boots = speed_Pritevio * 5f;
				speeds_Actor[i+1] = speed_Boots;
				actors[i+1].MoveTo(pos_End.position, speed_Boots);
			}
			else if(distance < 2f && distance >= 0.7f)
			{
				speed_Boots = speed_Pritevio * 2f;
				speeds_Actor[i+1] = speed_Boots;
				actors[i+1].MoveTo(pos_End.position, speed_Boots);
			}
			else if(distance < 0.7f)
			{
				// Normal speed is restored only when the stored speed is a boosted one, so an
				// actor already at normal speed isn't sent a new MoveTo on every pass.
				if(speeds_Actor[i+1] == speed_Pritevio * 2f || speeds_Actor[i+1] == speed_Pritevio * 5f)
				{
					speed_Boots = speed_Pritevio;
					speeds_Actor[i+1] = speed_Boots;
					actors[i+1].MoveTo(pos_End.position, speed_Boots);
				}
			}
		}
		
		// The end of the song works as the game's timer; until then TimeCheck starts itself again.
		if(!sound_MoveSong.isPlaying)
		{
			obj_Cam.SendMessage("SetFollow", false, SendMessageOptions.DontRequireReceiver);
			
			RePositionStars();
			
			yield return new WaitForSeconds(4f);
			
			for(int i=0;i<membersCount;i++){
				actors[i].Stop();	
			}
			
			endActionItem.SendMessage("ActionStart" , SendMessageOptions.DontRequireReceiver);
			
			yield return null;
		}
		else
		{
			yield return StartCoroutine(TimeCheck());
		}
		
	}
	
	void Update () {
		if(ui_Camera != null)
		{
			// This checks whether the button is newly pressed, so JumpAction runs once per tap.
			if(Input.GetKeyDown(KeyCode.Mouse0) && Input.GetMouseButtonDown(0))
			{
				if(bIsTutorial)
				{
					return;
				}
				
				RaycastHit hit;
				
				Ray ray = ui_Camera.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray,out hit, 100f))
				{
					// Taps are dropped while Time.timeScale is 0.
					if(Time.timeScale == 0)
					{
						return;
					}
					
					if(hit.transform.name == "BGPlane")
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
	}
	
	/// <summary>
	/// bTouchEffect allows one effect move per 0.1 seconds. A single object tagged UFO is reused by
	/// sending it Position, and preUfo is only instantiated when no such object exists.
	/// </summary>
	IEnumerator TouchEffect(Vector3 pos)
	{
		if(!bTouchEffect)
		{
			bTouchEffect = true;
			
			GameObject ufo = GameObject.FindGameObjectWithTag("UFO");
			
			if(ufo == null)
			{
				Instantiate(preUfo, pos, Quaternion.identity);
			}
			else{
				ufo.SendMessage("Position", pos);
			}
			
			yield return new WaitForSeconds(0.1f);
			
			bTouchEffect = false;
		}
	}
	
	/// <summary>
	/// Returns the animation to move type 0 after 1.22 seconds and lets MusicAction run again 0.3
	/// seconds later.
	/// </summary>
	IEnumerator TimeCheck_Music()
	{
		yield return new WaitForSeconds(1.22f);
		
		MoveType(0f);
		
		yield return new WaitForSeconds(0.3f);
		
		bClap = false;
		
		StopCoroutine("TimeCheck_Music");
	}
	
	void MoveType(float indextype)
	{
		actor_Pritevio.SetMoveType(indextype);
	}
	
	private void MusicAction()
	{
		// Further clap taps are ignored until TimeCheck_Music clears bClap, 1.52 seconds after the
		// tap.
		if(!bClap)
		{
			bClap = true;
			MoveType(1f);
			StartCoroutine("TimeCheck_Music");
			sound_MusicInstrument.Play();
		}
	}
	
	void JumpAction()
	{
		// Each jump lands 0.5 units further along x than where the actor stands.
		Vector3 pos_pritevio = pos_actors[PRITEVIO].position;
		Vector3 pos_boots = pos_actors[BOOTS].position;
		
		pos_pritevio.x += 0.5f;
		pos_boots.x += 0.5f;
		
		// When bSuccessBox is true the jump counts as a catch, and the current collisionBox is
		// told to follow.
		if(bSuccessBox)
		{
			if(collisionBox != null)
			{
				collisionBox.SendMessage("SetFollowStar", SendMessageOptions.DontRequireReceiver);
			}
			
			actors[PRITEVIO].SetCatching(true);
			actors[BOOTS].SetCatching(true);
			sound_CatchStar.Play();
		}
		else
		{
			actors[PRITEVIO].SetCatching(false);
			actors[BOOTS].SetCatching(false);
		}
		
		bJumping = true;
		startJumpingTime = Time.time;
		
		actors[PRITEVIO].JumpTo(pos_pritevio, 1f);
		actors[BOOTS].JumpTo(pos_boots, 1f);
		
		sound_Jump.Play();
	}
	
	public void SetSuccessBox(bool bsuccess)
	{
		bSuccessBox = bsuccess;
		
		// On failure collisionBox is cleared, so a later jump cannot send SetFollowStar to an old
		// box.
		if(!bSuccessBox)
		{
			collisionBox = null;
		}
	}
	
	public void SetCollisionBox(GameObject box)
	{
		collisionBox = box;
	}
	
	private void RePositionStars()
	{
		float num;
		float x,y,amount;
		
		Vector3 temp_starPos;
		
		foreach(GameObject star in stars)
		{
			if(star != null)
			{
				star.SendMessage("SetStop", SendMessageOptions.DontRequireReceiver);
				
				temp_starPos = star.transform.position;
				
				// num falls between -2 and 1.8 radians, so each star moves 5 units in a random
				// direction over 15 seconds; for example, num 0 moves it straight up by 5.
				num = Random.value * 3.8f - 2f;
				amount = 5f;
				
				x = Mathf.Sin (num) * amount;
				y = Mathf.Cos (num) * amount;
				
				iTween.MoveTo(star,new Vector3(x + temp_starPos.x,y + temp_starPos.y,temp_starPos.z), 15f);
			}
		}
	}
	
	void LookAkCamera()
	{
		for(int i=0;i<membersCount;i++){
			actors[i].LookAt(obj_Cam.transform, obj_Cam.transform.position, false);
		}
	}
	
	void ResetLookAt()
	{
		for(int i=0;i<membersCount;i++){
			actors[i].LookAt(pos_End, pos_End.position, false);
		}
	}
	
	public void AddMembers()
	{
		// The count goes up first, so membersCount-1 is the new actor's index; going from 2 to 3
		// starts actors[2] walking and records its transform for TimeCheck.
		++membersCount;
		Debug.Log("members : " + membersCount);
		actors[membersCount-1].MoveTo(pos_End.position, speed_Pritevio);
		pos_actors[membersCount-1] = actors[membersCount-1].transform;
	}
}
