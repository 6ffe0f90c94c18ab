/*
 * Animates a star field and its camera from held mouse or touch input. While the button is held,
 * raycast hits on four edge boxes step the camera within fixed limits, and background hits pull
 * nearby stars toward the touch point and place or move a UFO object. On release, stars near the
 * last touch point scatter through iTween, and the exit button hands control to controller_Home.
 * Outside a drag, Update gives each star a small idle wobble from per-star values prepared in
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller_StarWorld : MonoBehaviour {
	public GameObject controller_Home;
	public Camera cam;
	public Transform plane_Background;
	public Transform checkBox_Left;
	public Transform checkBox_Right;
	public Transform checkBox_Top;
	public Transform checkBox_Bottom;
	public Transform btn_Exit;
	
	public List<GameObject> stars;
	
	public List<AudioSource> sounds_Click;
	public AudioSource sound_Star;
	public AudioSource sound_HomeButton;
	
	public Transform preUfo;
	
	public float targetPointRange = 1.0f;
	
	// temp variables
	private Vector3 touchPos;
	private Vector3 tempPos;
	private bool bDragingStars = false;
	private bool bMovingStars = false;
	
	public float speed_Cam = 1.5f;
	public float distance_CamMove = 1.0f;
	private bool bMovingCamera = false;
	
	private Vector3[] m_vec3RandPos;
	private float[] m_fTrailSpeed;
	private float[] m_fWaveXTime;
	private float[] m_fWaveYTime;
	private float[] m_fWaveLevel;
	private float[] m_fWaveXSpeed;
	private float[] m_fWaveYSpeed;
	
	// Use this for initialization
	void Start () {
		int cnt = stars.Count;

		m_vec3RandPos = new Vector3[cnt];
		m_fTrailSpeed = new float[cnt];
		m_fWaveXTime = new float[cnt];
		m_fWaveYTime = new float[cnt];
		m_fWaveLevel = new float[cnt];
		m_fWaveXSpeed = new float[cnt];
		m_fWaveYSpeed = new float[cnt];

		int ii = 0;
		foreach(GameObject star in stars) {
			if(star != null) {
				// Random direction of length 0.2, later scaled by distance in MoveStars. ii
				// advances only for non-null stars, so slots past that count stay zero.
				m_vec3RandPos[ii] = Random.onUnitSphere * 0.2f;
				// Slerp factor per second, between 2 and 12; at 60 fps a value of 6 moves a star
				// about a tenth of the remaining way each frame.
				m_fTrailSpeed[ii] = 2 + Random.value * 10.0f;
				m_fWaveLevel[ii] = 0.01f + Random.value * 0.04f;
				m_fWaveXSpeed[ii] = 3 + Random.value * 2;
				m_fWaveYSpeed[ii] = 3 + Random.value * 2;
		
				ii ++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(cam != null) 
		{
			if(Input.GetKey(KeyCode.Mouse0) && Input.GetMouseButton(0)) 
			{
				// While timeScale is 0, as the quick menu sets it, held input is ignored and stars
				// do not idle.
				if(Time.timeScale == 0) return;
				
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit[] hits = Physics.RaycastAll(ray, 100.0f);
				foreach(RaycastHit hit in hits) 
				{
					if(hit.transform == checkBox_Left) 
					{
						// MoveCamera holds bMovingCamera for 0.15 s, so a held edge box steps the
						// camera at most once per 0.15 s.
						if(!bMovingCamera) 
						{
							tempPos = cam.transform.position;
							// When x already equals the limit this returns from Update, skipping
							// other hits and IdleStars this frame. Otherwise the step is clamped:
							// x = -2.0 minus 1 gives -3.0, stored as -2.4.
							if(tempPos.x == -2.4f) return;
							tempPos.x -= distance_CamMove;
							if(tempPos.x < -2.4f) tempPos.x = -2.4f;
							
							StartCoroutine("MoveCamera", tempPos);
						}
					}
					else if(hit.transform == checkBox_Right) 
					{
						if(!bMovingCamera) 
						{
							tempPos = cam.transform.position;
							if(tempPos.x == 2.4f) return;
							tempPos.x += distance_CamMove;
							if(tempPos.x > 2.4f) tempPos.x = 2.4f;
							
							StartCoroutine("MoveCamera", tempPos);
						}
					}
					else if(hit.transform == checkBox_Top) 
					{
						if(!bMovingCamera) 
						{
							tempPos = cam.transform.position;
							if(tempPos.y == 53.6f) return;
							tempPos.y += distance_CamMove;
							if(tempPos.y > 53.6f) tempPos.y = 53.6f;
							
							StartCoroutine("MoveCamera", tempPos);
						}
					}
					else if(hit.transform == checkBox_Bottom) 
					{
						if(!bMovingCamera) 
						{
							tempPos = cam.transform.position;
							if(tempPos.y == 43.75f) return;
							tempPos.y -= distance_CamMove;
							if(tempPos.y < 43.75f) tempPos.y = 43.75f;
							
							StartCoroutine("MoveCamera", tempPos);
						}
					}
					
					if(hit.transform == plane_Background) 
					{
						bDragingStars = true;
						touchPos = hit.point;
						touchPos.z = -3;
						MoveStars(touchPos);
						// TouchEffect ignores calls during its 0.2 s gate, so the UFO and star
						// sound update at most five times a second.
						StartCoroutine("TouchEffect", touchPos);
					}
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				if(bDragingStars) 
				{
					// The scatter uses the last dragged point and runs before the exit-button
					// check.
					RePositionStars(touchPos);
					bDragingStars = false;
				}
				
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100.0f)) 
				{
					if(Time.timeScale == 0) return;
					
					if(hit.transform == btn_Exit) 
					{
						sound_HomeButton.Play();
						GameObject gameObjAppmgr = GameObject.FindWithTag("AppMgr");
						if (gameObjAppmgr != null)
						{
							// With an AppMgr object present, the scene name is cleared and
							// controller_Home is told after a 0.4 s wait; without one it is told
							// at once.
							gameObjAppmgr.SendMessage("SetSceneName", string.Empty, SendMessageOptions.DontRequireReceiver);
							StartCoroutine("GoToHomeWorld");
						}
						else
							controller_Home.SendMessage("GoToHomeWorld", SendMessageOptions.DontRequireReceiver);
					}	

				}
			}
			
			if(!bDragingStars) 
			{
				IdleStars();
			}
		}
	}
	
	void IdleStars() 
	{
		float x, y;
		Vector3 pos2;
		
		int ii = 0;
		foreach(GameObject star in stars) 
		{
			if(star != null) 
			{
				x = Mathf.Sin(m_fWaveXTime[ii]) * m_fWaveLevel[ii];
				y = Mathf.Cos(m_fWaveYTime[ii]) * m_fWaveLevel[ii];
				
				pos2 = star.transform.position + new Vector3(x, y, 0);
				star.transform.position = Vector3.Slerp(star.transform.position, pos2, Time.deltaTime * m_fTrailSpeed[ii]);
		
				m_fWaveXTime[ii] += Time.deltaTime * m_fWaveXSpeed[ii];
				m_fWaveYTime[ii] += Time.deltaTime * m_fWaveYSpeed[ii];
			}
			// Here ii advances for every entry, null ones included.
			ii ++;
		}
	}

	void MoveStars(Vector3 pos) 
	{
		float fDistance;
		float x, y;
		Vector3 pos2;
		
		int ii = 0;
		foreach(GameObject star in stars) 
		{
			if(star != null) 
			{
				fDistance = Vector3.Distance(star.transform.position, pos);
				// Only stars within 9 units are pulled; the others keep both position and wave
				// phase.
				if(Mathf.Abs(fDistance) < 9.0f) 
				{
					x = Mathf.Sin(m_fWaveXTime[ii]) * m_fWaveLevel[ii];
					y = Mathf.Cos(m_fWaveYTime[ii]) * m_fWaveLevel[ii];
					
					// The target is the touch point plus wobble plus the random offset times 2 +
					// 2·distance; a star 4 units away gets factor 10, so it lands up to 2 units
					// off.
					pos2 = pos + new Vector3(x, y, 0) + m_vec3RandPos[ii] * (2 + fDistance * 2);
					star.transform.position = Vector3.Slerp(star.transform.position, pos2, Time.deltaTime * m_fTrailSpeed[ii]);
			
					m_fWaveXTime[ii] += Time.deltaTime * m_fWaveXSpeed[ii];
					m_fWaveYTime[ii] += Time.deltaTime * m_fWaveYSpeed[ii];
				}
			
				ii ++;
			}
		}
	}
	
	void RePositionStars(Vector3 pos) 
	{
		float fDist;
		float angle, dist;
		float pX, pY;
		
		foreach(GameObject star in stars) 
		{
			if(star != null) 
			{
				fDist = Vector3.Distance(star.transform.position, pos);
				if(Mathf.Abs(fDist) < 5.0f) 
				{	
					// Stars within 5 units get a target 1 to 6 units from pos at the same z,
					// reached over 2.5 s; the angle Random.value * 360 is passed to Sin and Cos.
					angle = Random.value * 360;
					dist = 1 + Random.Range(0f, 5.0f);
					pX = Mathf.Sin(angle) * dist;
					pY = Mathf.Cos(angle) * dist;
					
					iTween.MoveTo(star, new Vector3(pX + pos.x, pY + pos.y, pos.z), 2.5f);
				}
			}
		}
	}
	
	IEnumerator TouchEffect (Vector3 pos) 
	{
		if(!bMovingStars) 
		{
			bMovingStars = true;
			GameObject ufo = GameObject.FindGameObjectWithTag("UFO");
			// The first touch creates the UFO from preUfo; later touches send the existing tagged
			// object its new position.
			if(ufo == null) Instantiate(preUfo, pos, Quaternion.identity);
			else 
			ufo.SendMessage("Position", pos);
			
			if(!sound_Star.isPlaying)
				sound_Star.Play();
				
			yield return new WaitForSeconds(0.2f);
			bMovingStars = false;
		}
	}
	
	IEnumerator MoveCamera(Vector3 pos) 
	{
		bMovingCamera = true;
		GameObject camObject = cam.transform.gameObject;
		iTween.Stop(camObject);
		Vector3 posBak = camObject.transform.position;
		Vector3 posToGo = pos;
		iTween.EaseType easeType = iTween.EaseType.linear;
		// Linear, speed-based move: one unit at speed_Cam 1.5 takes about 0.67 s. iTween calls
		// OnITweenComplete on the camera object with CutsceneStep.Action.MoveTo when it ends.
		Hashtable hash = iTween.Hash("position", posToGo, "speed", speed_Cam, "oncomplete", "OnITweenComplete", "oncompleteparams", CutsceneStep.Action.MoveTo);
		hash.Add("easetype", easeType);
		iTween.MoveTo(camObject, hash);	
		
		yield return new WaitForSeconds(0.15f);
		bMovingCamera = false;
	}
	
	IEnumerator GoToHomeWorld() {
		yield return new WaitForSeconds(0.4f);
		controller_Home.SendMessage("GoToHomeWorld", SendMessageOptions.DontRequireReceiver);
		
		yield return null;
	}
}
