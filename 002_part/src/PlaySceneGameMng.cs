/*
 * Runs a three-lane tap-rhythm scene: once the chosen music starts, notes are spawned at preset
 * times and fall past a touch line, and a click on a falling note is graded by how far its y
 * position is from that line. Update drives three jobs each frame: PlayMusic spawns scheduled
 * notes while bMusicPlay is set, a fresh UserInput coroutine handles any click, and isOverChkTime
 * shows a random wait dialog after ten seconds without a graded tap. A round begins with
 * SoundPlayStart. When the 19-entry schedule runs out in the first round, PlayMusic uses Invoke to
 * start a second round and the idle timer five seconds later. When it runs out in the second
 * round, the idle timer stops and endDialog is shown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlaySceneGameMng : MonoBehaviour
{
	// 본인 GameObject를 등록합니다.
	public GameObject gameManager;
	
	// 거의 사용은 하지않지만, Raycast가 필요한 카메라를 지정해 줍니다.
	public Camera targetCamera;
	
	/// <summary>
	/// Note templates per lane, indexed 0 to 2 to match arrStartNotePosition and
	/// arrEndNotePosition; UserInput recognizes a clicked clone only by the names "note00(Clone)",
	/// "note01(Clone)" and "note02(Clone)".
	/// </summary>
	public GameObject[] note;
	/// <summary>
	/// Burst effect templates, one per lane, cloned at the clicked note's position and destroyed
	/// after 0.3 seconds.
	/// </summary>
	public GameObject[] note_Over;

	// 사운드오브젝트
	public GameObject flute_MusicSource;
	/// <summary>
	/// Second-round sources, activated by SoundPlayReStart instead of the first-round ones.
	/// </summary>
	public GameObject flute_MusicSource2;
	public GameObject guitar_MusicSource;
	public GameObject guitar_MusicSource2;

	public GameObject againDialog;

	/// <summary>
	/// One entry of each array is picked at random per graded hit, and the same index is used in
	/// the matching Text array, so each Text array must be at least as long as its partner.
	/// </summary>
	public GameObject[] reaction100;
	public GameObject[] reaction90;
	public GameObject[] reaction80;
	
	public GameObject[] reaction100Text;
	public GameObject[] reaction90Text;
	public GameObject[] reaction80Text;
	
	/// <summary>
	/// isOverChkTime activates one random entry, so the array must hold at least one element.
	/// </summary>
	public GameObject[] waitDialog;

	// 터치했을때 생성하는 FX 이펙트 프레이팅 오브젝트
	public GameObject reactive100Effect;

	/// <summary>
	/// Activated when the second round's schedule is exhausted.
	/// </summary>
	public GameObject endDialog;

	/// <summary>
	/// Hit effect per lane, indexed by lane number in UserInput.
	/// </summary>
	public GameObject[] hitEff;
	public AudioClip touchEff;

	/// <summary>
	/// Per-lane spawn points; notes fall straight down in y from about -98.8 to about -101.22.
	/// </summary>
	private Vector3[] arrStartNotePosition = new Vector3[3];
	private Vector3[] arrEndNotePosition = new Vector3[3];
	/// <summary>
	/// Per-lane y of the touch line that AccuracyTest measures against; lane 2 is graded against
	/// index 0.
	/// </summary>
	private float[] arrTouchPoint = new float[3];
	
	/// <summary>
	/// Spawn times in seconds after startTime, ascending; PlayMusic walks them in order with step.
	/// </summary>
	private float[] arrCreateNoteTime = new float[19];
	
	/// <summary>
	/// Time.time when the current round began; PlayMusic measures every spawn time from it.
	/// </summary>
	private float startTime;
	private float playRunTime;
	
	/// <summary>
	/// Gates PlayMusic in Update; cleared when the schedule ends and set again by the start
	/// methods.
	/// </summary>
	private bool bMusicPlay;
	/// <summary>
	/// step indexes the next entry of arrCreateNoteTime; Playstep counts finished first rounds, so
	/// 0 means the first round is still running.
	/// </summary>
	private int step;
	private int Playstep;
	
	// 카메라의 Raycast
	private Ray ray;
	/// <summary>
	/// Filled by Physics.Raycast in UserInput; targetObj is the object it hit.
	/// </summary>
	private RaycastHit hit;
	private GameObject targetObj;
	
	/// <summary>
	/// Time.time of the last activity; -1 means unset, and isOverChkTime ignores any value that is
	/// not positive.
	/// </summary>
	private float waitCheckTimer;
	/// <summary>
	/// Seconds without a graded tap before a wait dialog appears.
	/// </summary>
	private float _WAITTIME = 10f;
	/// <summary>
	/// When true, Update calls isOverChkTime every frame.
	/// </summary>
	private bool isCheckTimer;

	// 최초 시작점
	public virtual void  Start () 
	{
		// Keeps the idle check inert until setChkTimer stores a real time.
		waitCheckTimer = -1;
		
		// note 시작위치
		arrStartNotePosition[0] = new Vector3(0.222f, -98.8f, 5);
		arrStartNotePosition[1] = new Vector3(0.498f, -98.8f, 5);
		arrStartNotePosition[2] = new Vector3(0.754f, -98.8f, 5);
		
		// note 끝나는위치
		arrEndNotePosition[0] = new Vector3(0.222f, -101.2195f, 5);
		arrEndNotePosition[1] = new Vector3(0.498f, -101.2255f, 5);
		arrEndNotePosition[2] = new Vector3(0.754f, -101.2195f, 5);
		
		// The touch line lies about two-thirds of the way down: for lane 0, (-98.8 - -100.413) /
		// (-98.8 - -101.2195) = 1.613 / 2.4195 ≈ 0.667, so a note spawned with a 3 second fall
		// reaches it about 2 seconds after spawning.
		arrTouchPoint[0] = -100.413f;
		arrTouchPoint[1] = -100.417f;
		arrTouchPoint[2] = -100.413f;
				
		bMusicPlay = false;
		
		// note 등장시간 배열값
		arrCreateNoteTime[0] = 3.8642f;
		arrCreateNoteTime[1] = 4.6873f;
		arrCreateNoteTime[2] = 5.7327f;
		arrCreateNoteTime[3] = 6.7508f;
		arrCreateNoteTime[4] = 7.8019f;
		arrCreateNoteTime[5] = 8.8695f;
		arrCreateNoteTime[6] = 9.9697f;
		arrCreateNoteTime[7] = 11.0379f;
		arrCreateNoteTime[8] = 12.1385f;
		arrCreateNoteTime[9] = 13.2061f;
		arrCreateNoteTime[10] = 14.2625f;
		arrCreateNoteTime[11] = 15.2974f;
		arrCreateNoteTime[12] = 16.4582f;
		arrCreateNoteTime[13] = 17.6261f;
		arrCreateNoteTime[14] = 18.8097f;
		arrCreateNoteTime[15] = 19.8947f;
		arrCreateNoteTime[16] = 20.8947f;
		arrCreateNoteTime[17] = 21.8947f;
		arrCreateNoteTime[18] = 22.8947f;

		// note가 나타날때 등장 연출
		iTween.MoveTo(note[0].gameObject, iTween.Hash("x", 0.222f, "y", -100.413f, "z", 5, "time", 2f, "delay", 1f, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(note[0].gameObject, iTween.Hash("x", 0.222f, "y", -101.2195f, "z", 5, "time", 1f, "delay", 4f, "easeType", iTween.EaseType.linear));
	}
	
	public virtual void  Update () 
	{
		// The spawn check runs before input, so a note spawned this frame can already be hit by a
		// click in the same frame.
		if (bMusicPlay) PlayMusic();
		// A new coroutine is started every frame; most finish at once, but a graded hit keeps its
		// coroutine alive through a 0.3 second wait while later frames start others.
		StartCoroutine(UserInput());
		// Runs only between startCheckTimer and endCheckTimer.
		if (isCheckTimer) isOverChkTime();
	}
	
	// 게임시작후 일정 시간후에 음원 플레이
	// 사운드가 게임오브젝트에 액티브가 되면서 플레이 됨
	public virtual void  SoundPlayStart () 
	{
		// Resets the baseline so arrCreateNoteTime is measured from this call.
		startTime = Time.time;

		// For any stored value other than "flute" or "guitar", no source is activated, but
		// bMusicPlay is still set, so notes spawn in silence.
		switch(PlayerPrefs.GetString("epS201C3_Choice_Music"))
		{
			case "flute":
				flute_MusicSource.SetActive(true);
				break;
			case "guitar":
				guitar_MusicSource.SetActive(true);
				break;
		}
				
		bMusicPlay = true;
	}
	
	/// <summary>
	/// Called by name through Invoke from PlayMusic, so renaming it silently stops the second
	/// round.
	/// </summary>
	public virtual void  SoundPlayReStart () 
	{
		startTime = Time.time;
		
		switch(PlayerPrefs.GetString("epS201C3_Choice_Music"))
		{
			case "flute":
				flute_MusicSource2.SetActive(true);
				break;
			case "guitar":
				guitar_MusicSource2.SetActive(true);
				break;
		}
		
		bMusicPlay = true;
		
		playRunTime = 0;
		// Rewinds the schedule so the second round replays all 19 spawn times from index 0.
		step = 0;
	}
	
	// note 배열 설정에 따라서 설정된 시간에 노트 등장 시키기
	public virtual void  PlayMusic () 
	{
		// Elapsed seconds of the current round, compared against the next scheduled time.
		playRunTime = Time.time - startTime;
		
		
		// At most one note spawns per frame; if a long frame passes two scheduled times, the
		// second note appears on the next frame. For example, at 3.9 s step 0 (3.8642) fires and
		// step becomes 1.
		if(playRunTime >= arrCreateNoteTime[step])
		{		
			step++;
			
			// The integer overload excludes the upper bound, so the lane is 0, 1 or 2.
			int ran = Random.Range(0, 3);
			
			// The clone starts at its lane's start point and falls linearly to the end point in 3
			// seconds. The Destroy below removes it at the same moment, whether or not it was hit.
			GameObject cloned = (GameObject)Instantiate(note[ran].gameObject,arrStartNotePosition[ran],note[ran].gameObject.transform.rotation);
			iTween.MoveTo(cloned.gameObject, iTween.Hash("x",arrEndNotePosition[ran].x, "y",arrEndNotePosition[ran].y, "z", arrEndNotePosition[ran].z, "time", 3f, "easeType", iTween.EaseType.linear));
			
			Destroy(cloned, 3f);
			
			// True after the 19th spawn, since step then equals the array length.
			if(step >= arrCreateNoteTime.Length)
			{
				bMusicPlay = false;
				
				// The first time through, Playstep becomes 1 and the second round is queued. The
				// next time through, the game ends.
				if(Playstep <= 0)
				{
					Playstep++;
					
					// Both calls fire five seconds after the last spawn; the idle timer starts
					// together with the second round.
					Invoke("SoundPlayReStart",5f);
					Invoke("startCheckTimer",5f);
				}
				else
				{
					endCheckTimer();
					endDialog.SetActive(true);
				}
			}
		}		
	}
	
	// 사용자 노트 액션
	public virtual IEnumerator  UserInput () 
	{
		// Only the frame of a primary button press does anything; otherwise the coroutine just
		// yields once.
		if (Input.GetMouseButtonDown(0))
		{			
			// Raycast를 이용한 좌표값
			ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			// The ray reaches at most 50 units, so only notes with colliders within that range can
			// be hit.
			if (Physics.Raycast(ray, out hit, 50.0f))
			{
				// Clicks while time is paused (timeScale 0) are ignored.
				if(Time.timeScale != 0)
				{
					targetObj = hit.transform.gameObject;
					string OverType = null;
					Vector3 tmpEff = new Vector3();			// Effect 생성위치
					Vector3 textPos;
					// A note still above y -100 is not graded. That is before the widest "80" band
					// around the lane 0 line begins at -100.293, so such clicks could never score
					// anyway.
					if(targetObj.gameObject.transform.position.y <= -100)
					{
						
						string tmpNoteName = targetObj.name;
						// The lane comes from the clone's name; a hit on any other object, or on a
						// template instance without "(Clone)", has no effect.
						switch(tmpNoteName)
						{
							case "note00(Clone)":
								// Every click on a recognized note resets the idle timer, even
								// when AccuracyTest returns null.
								setChkTimer();
								// Lane 2's case below also passes 0; AccuracyTest treats 0 and 2
								// the same.
								OverType = AccuracyTest(0,targetObj.transform.position.y);
								// The note is only hidden; the Destroy scheduled in PlayMusic
								// still removes it later. If OverType is null, no case below
								// matches and the note disappears with no feedback.
								targetObj.gameObject.SetActive(false);
								int randomindex = 0;
								switch(OverType)
								{
									case "100":
										// Uses the legacy audio shortcut, so this GameObject needs
										// an AudioSource.
										audio.PlayOneShot(touchEff);
										hitEff[0].SetActive(true);
										randomindex = Random.Range(0,reaction100.Length);
										reaction100[randomindex].SetActive(true);
										reaction100Text[randomindex].SetActive(true);
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 X 위치 값으로 이동
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 Y 위치 값 보다 up시키기
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										
										// Only a "100" grade spawns reactive100Effect, offset 0.06
										// units right of the note and destroyed after 0.7 seconds.
										tmpEff = targetObj.transform.position;
										tmpEff.x += 0.06f;
										
										GameObject rEffect00 = (GameObject)Instantiate(reactive100Effect.gameObject,tmpEff,Quaternion.identity);
										rEffect00.gameObject.SetActive(true);
										
										Destroy(rEffect00,0.7f);
										
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over00 = (GameObject)Instantiate(note_Over[0].gameObject,targetObj.gameObject.transform.position,note_Over[0].gameObject.transform.rotation);
										note_over00.gameObject.SetActive(true);
										
										Destroy(note_over00, 0.3f);
										
										// Keeps the text in place for 0.3 seconds; during that
										// time later frames keep running their own UserInput
										// coroutines.
										yield return new WaitForSeconds(0.3f);
										
										// Reaction 텍스트 각각의 오브젝트 현재의 위치 Y값 -10으로 변경
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										// Moves the text down to y -10 instead of deactivating it;
										// the reaction object itself stays active.
										textPos.y = -10;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										break;
									// Same as the "100" grade but without reactive100Effect.
									case "90":
										audio.PlayOneShot(touchEff);
										hitEff[0].SetActive(true);
										randomindex = Random.Range(0,reaction90.Length);
										reaction90[randomindex].SetActive(true);
										reaction90Text[randomindex].SetActive(true);
	
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over90 = (GameObject)Instantiate(note_Over[0].gameObject,targetObj.gameObject.transform.position,note_Over[0].gameObject.transform.rotation);
										note_over90.gameObject.SetActive(true);
										
										Destroy(note_over90, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										break;
									case "80":
										audio.PlayOneShot(touchEff);
										hitEff[0].SetActive(true);
										randomindex = Random.Range(0,reaction80.Length);
										reaction80[randomindex].SetActive(true);
										reaction80Text[randomindex].SetActive(true);
		
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 X 위치 값으로 이동
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 Y 위치 값 보다 up시키기
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over80 = (GameObject)Instantiate(note_Over[0].gameObject,targetObj.gameObject.transform.position,note_Over[0].gameObject.transform.rotation);
										note_over80.gameObject.SetActive(true);
										
										Destroy(note_over80, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										// Reaction 텍스트 각각의 오브젝트 현재의 위치 Y값 -10으로 변경
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										break;
								}
								break;
							case "note02(Clone)":
								setChkTimer();
								// Graded against arrTouchPoint[0], the same line as lane 0.
								OverType = AccuracyTest(0,targetObj.transform.position.y);
								targetObj.gameObject.SetActive(false);					
								switch(OverType)
								{
									case "100":
										audio.PlayOneShot(touchEff);
										hitEff[2].SetActive(true);
										randomindex = Random.Range(0,reaction100.Length);
										reaction100[randomindex].SetActive(true);
										reaction100Text[randomindex].SetActive(true);
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 X 위치 값으로 이동
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 Y 위치 값 보다 up시키기
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										
										tmpEff = targetObj.transform.position;
										tmpEff.x += 0.06f;
										
										GameObject rEffect00 = (GameObject)Instantiate(reactive100Effect.gameObject,tmpEff,Quaternion.identity);
										rEffect00.gameObject.SetActive(true);
										
										Destroy(rEffect00,0.7f);
										
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over02 = (GameObject)Instantiate(note_Over[2].gameObject,targetObj.gameObject.transform.position,note_Over[2].gameObject.transform.rotation);
										note_over02.gameObject.SetActive(true);
										
										Destroy(note_over02, 0.3f);
	
										yield return new WaitForSeconds(0.3f);
										
										// Reaction 텍스트 각각의 오브젝트 현재의 위치 Y값 -10으로 변경
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										break;
									case "90":
										audio.PlayOneShot(touchEff);
										hitEff[2].SetActive(true);
										randomindex = Random.Range(0,reaction90.Length);
										reaction90[randomindex].SetActive(true);
										reaction90Text[randomindex].SetActive(true);
	
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over90 = (GameObject)Instantiate(note_Over[2].gameObject,targetObj.gameObject.transform.position,note_Over[2].gameObject.transform.rotation);
										note_over90.gameObject.SetActive(true);
										
										Destroy(note_over90, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										break;
									case "80":
										audio.PlayOneShot(touchEff);
										hitEff[2].SetActive(true);
										randomindex = Random.Range(0,reaction80.Length);
										reaction80[randomindex].SetActive(true);
										reaction80Text[randomindex].SetActive(true);
		
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 X 위치 값으로 이동
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 Y 위치 값 보다 up시키기
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										
										// 노트 없어짐과 동시에 불꽃 효과가 나타나는 이팩트
										GameObject note_over80 = (GameObject)Instantiate(note_Over[2].gameObject,targetObj.gameObject.transform.position,note_Over[2].gameObject.transform.rotation);
										note_over80.gameObject.SetActive(true);
										
										Destroy(note_over80, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										// Reaction 텍스트 각각의 오브젝트 현재의 위치 Y값 -10으로 변경
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										break;
								}
								break;
							case "note01(Clone)":
								setChkTimer();
								// Lane 1 is the only lane graded against arrTouchPoint[1].
								OverType = AccuracyTest(1,targetObj.transform.position.y);
								targetObj.gameObject.SetActive(false);
								switch(OverType)
								{
									case "100":
										audio.PlayOneShot(touchEff);
										hitEff[1].SetActive(true);
										randomindex = Random.Range(0,reaction100.Length);										
										reaction100[randomindex].SetActive(true);
										reaction100Text[randomindex].SetActive(true);
										
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										
										tmpEff = targetObj.transform.position;
										tmpEff.x += 0.06f;
										
										GameObject rEffect00 = (GameObject)Instantiate(reactive100Effect.gameObject,tmpEff,Quaternion.identity);
										rEffect00.gameObject.SetActive(true);
										
										Destroy(rEffect00,0.7f);
										
										GameObject note_over00 = (GameObject)Instantiate(note_Over[1].gameObject,targetObj.gameObject.transform.position,note_Over[1].gameObject.transform.rotation);
										note_over00.gameObject.SetActive(true);
										
										Destroy(note_over00, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										textPos = reaction100Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction100Text[randomindex].gameObject.transform.position = textPos;
										break;
									case "90":
										audio.PlayOneShot(touchEff);
										hitEff[1].SetActive(true);
										randomindex = Random.Range(0,reaction90.Length);
										reaction90[randomindex].SetActive(true);
										reaction90Text[randomindex].SetActive(true);
	
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										
										GameObject note_over90 = (GameObject)Instantiate(note_Over[1].gameObject,targetObj.gameObject.transform.position,note_Over[1].gameObject.transform.rotation);
										note_over90.gameObject.SetActive(true);
										
										Destroy(note_over90, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										textPos = reaction90Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction90Text[randomindex].gameObject.transform.position = textPos;
										break;
									case "80":
										audio.PlayOneShot(touchEff);
										hitEff[1].SetActive(true);
										randomindex = Random.Range(0,reaction80.Length);
										reaction80[randomindex].SetActive(true);
										reaction80Text[randomindex].SetActive(true);
		
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 X 위치 값으로 이동
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.x = targetObj.transform.position.x;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										// Reaction 텍스트 각각의 오브젝트 현재 오브젝트 Y 위치 값 보다 up시키기
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = targetObj.transform.position.y + 0.3f;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										
										GameObject note_over80 = (GameObject)Instantiate(note_Over[1].gameObject,targetObj.gameObject.transform.position,note_Over[1].gameObject.transform.rotation);
										note_over80.gameObject.SetActive(true);
										
										Destroy(note_over80, 0.3f);
										
										yield return new WaitForSeconds(0.3f);
										
										textPos = reaction80Text[randomindex].gameObject.transform.position;
										textPos.y = -10;
										reaction80Text[randomindex].gameObject.transform.position = textPos;
										break;
								}
								break;
						}						
					}
					else
					{
						yield break;
					}
				}
				else
				{
					yield break;
				}
			}
		}
		// Reached only when no click happened or the ray hit nothing; clicks that are ignored end
		// earlier through yield break.
		yield return null;
	}
	
	// note가 있는 구간에 터치 했을 경우 체크해서 오차 범위를 리턴 시킴.
	public virtual string AccuracyTest ( int slotType ,   float yPos   ) 
	{
		// Returns a grade string from the signed distance to the lane's touch line, using
		// symmetric bands: within ±0.04 gives "100", ±0.08 gives "90", ±0.12 gives "80", and
		// anything farther gives null. For example, on lane 0 yPos -100.46 gives -100.46 + 100.413
		// = -0.047, which is outside 0.04 but inside 0.08, so "90".
		float accuracyPoint = 0.0f;
		
		switch(slotType)
		{
			case 0:
			case 2:
				accuracyPoint = yPos - arrTouchPoint[0];
				
				if(accuracyPoint <= 0.04f && accuracyPoint >= -0.04f) return "100";
				if(accuracyPoint <= 0.08f && accuracyPoint >= -0.08f) return "90";
				if(accuracyPoint <= 0.12f && accuracyPoint >= -0.12f) return "80";
				break;
			// Any slotType other than 0, 1 or 2 falls through to null.
			case 1:
			accuracyPoint = yPos - arrTouchPoint[1];
				
				if(accuracyPoint <= 0.04f && accuracyPoint >= -0.04f) return "100";
				if(accuracyPoint <= 0.08f && accuracyPoint >= -0.08f) return "90";
				if(accuracyPoint <= 0.12f && accuracyPoint >= -0.12f) return "80";
				break;
		}
		
		return null;
	}
	
	public virtual void  startCheckTimer () 
	{
		Debug.Log("startCheckTimer()======");
		// Resets the timestamp first so the ten-second count starts now and not from a tap made
		// during the first round.
		setChkTimer();
		isCheckTimer = true;
	}
	
	public virtual void  endCheckTimer () 
	{
		// The timestamp is left as is; only the per-frame check stops.
		isCheckTimer = false;
	}
	
	public virtual void  setChkTimer () 
	{
		// Any positive Time.time arms the check in isOverChkTime.
		waitCheckTimer = Time.time;
	}
	
	public virtual void  isOverChkTime () 
	{
		// The positive test excludes the initial -1. Example: with the last tap at 30 s, a dialog
		// appears at 40 s, the timer resets to 40, and another appears at 50 s if there is still
		// no tap.
		if ( ( Time.time - waitCheckTimer ) >= _WAITTIME && waitCheckTimer > 0)
		{
			setChkTimer();
			// Each firing activates one random entry; an entry that is already active just stays
			// active.
			waitDialog[Random.Range(0,waitDialog.Length)].SetActive(true);
		}
	}
}
