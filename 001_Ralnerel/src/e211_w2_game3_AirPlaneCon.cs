/*
 * Moves the plane in the flying game. Start parks it just inside the screen edge nearest to it and
 * puts trans_startPos at its in-game spot. Once MoveStart enables it, Update scrolls the plane,
 * the camera and trans_startPos to the right together, and two wall groups leapfrog 120 units
 * ahead. Trigger hits with MiniGameItem objects go to gameCon's CheckCollider until bGameEnd is
 * set.
 */
using UnityEngine;

public class e211_w2_game3_AirPlaneCon : MonoBehaviour {
	
	public GameObject gameCon;
	public Camera cam;
	private bool bStart;
	public float speed;
	public float endSpeed;
	
	public bool bGameEnd;
	
	private Vector3 pos;
	private Vector3 cam_pos;
	private Vector3 firstPos;
	public Transform trans_startPos;
	
	public float time_startMove;
	public float speed_inGameTween;
	
	public float offsetXPos;
	public float offsetXFinalPos;
	
	public Camera ui_cam;
	
	//이 오브젝트가 최종적으로 이동해야 할 지점.
	private Vector3 finalPos;
	
	public GameObject[] wallGroup;
	public GameObject[] wall;
	public bool wallGroup_0;
	
	// Use this for initialization
	void Start () 
	{
		Vector3 screenPos = cam.WorldToScreenPoint(transform.position);
		Vector3 endPos = Vector3.zero;
		finalPos = Vector3.zero;

		// Picks the nearer screen edge. The ScreenToWorldPoint calls keep the plane's depth
		// (screenPos.z) and step inward by half the collider width plus an offset, so the plane
		// stays fully on screen.
		if(screenPos.x < Screen.width / 2)
		{
			endPos = cam.ScreenToWorldPoint(new Vector3(0, screenPos.y, screenPos.z)) + cam.transform.right * (collider.bounds.size.x / 2 + offsetXPos);
			finalPos = cam.ScreenToWorldPoint(new Vector3(0, screenPos.y, screenPos.z)) + cam.transform.right * (collider.bounds.size.x / 2 + offsetXFinalPos);
		}
		else
		{
			endPos = cam.ScreenToWorldPoint(new Vector3(Screen.width, screenPos.y, screenPos.z)) - cam.transform.right * (collider.bounds.size.x / 2 + offsetXPos);
			finalPos = cam.ScreenToWorldPoint(new Vector3(Screen.width, screenPos.y, screenPos.z)) - cam.transform.right * (collider.bounds.size.x / 2 + offsetXFinalPos);
		}
		
		transform.position = endPos;
		
		wallGroup_0 = true;
		trans_startPos.position = finalPos;
	}
	
	void MoveFirst()
	{
		// Tweens over a fixed time_startMove, while MoveInGame moves at speed_inGameTween toward
		// trans_startPos, which keeps scrolling with the camera.
		iTween.MoveTo(gameObject, iTween.Hash("position", finalPos, "time", time_startMove, "delay", 0, "easeType", iTween.EaseType.easeInOutQuad));
	}
	
	void MoveInGame()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", trans_startPos.position, "speed", speed_inGameTween, "delay", 0, "easeType", iTween.EaseType.easeInOutQuad));
	}
	
	void MoveStart(bool start)
	{
		bStart = start;
	}
	
	void MoveStart()
	{
		bStart = true;
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(bGameEnd)
			return;
		
		if(other.gameObject.tag == "MiniGameItem")
		{
			gameCon.SendMessage("CheckCollider", other.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!bStart)
			return;
		
		// After the end the plane uses endSpeed while the camera and trans_startPos keep speed, so
		// the plane drifts relative to the view.
		if(bGameEnd)
		{
			pos = gameObject.transform.position;
			pos.x += Time.deltaTime * endSpeed;
			gameObject.transform.position = pos;
		}
		else
		{
			pos = gameObject.transform.position;
			pos.x += Time.deltaTime * speed;
			gameObject.transform.position = pos;
		}
		cam_pos = cam.transform.position;
		cam_pos.x += Time.deltaTime * speed;
		cam.transform.position = cam_pos;
		
		firstPos = trans_startPos.transform.position;
		firstPos.x += Time.deltaTime * speed;
		trans_startPos.transform.position = firstPos;
		
		// Leapfrog: while wallGroup_0 is set, the plane coming within 30 units of wall[5] moves
		// group 0 120 units right and switches the watch to wall[2]; reaching that moves group 1
		// and switches back.
		if(wallGroup_0)
		{
			if(pos.x + 30 > wall[5].transform.position.x)
			{
				wallGroup_0 = false;
				Vector3 groupPos = wallGroup[0].transform.position;
				groupPos.x += 120;
				wallGroup[0].transform.position = groupPos;
			}
		}
		else
		{
			if(pos.x + 30 > wall[2].transform.position.x)
			{
				wallGroup_0 = true;
				Vector3 groupPos = wallGroup[1].transform.position;
				groupPos.x += 120;
				wallGroup[1].transform.position = groupPos;
			}
		}
	}
}
