/*
 * Runs the flying game, where the player drags the plane, collects balloons and gets stopped by
 * obstacles. Touches reported through SHGameBase start a drag that keeps the plane under the
 * finger and inside set bounds. The plane's triggers call CheckCollider, which counts new balloons
 * in gameState and runs CheckEndGame after each one; eight finds stop the game and play the end
 * item. An idle timer, paused while dragging, brings back the guide and wait cue.
 */
using UnityEngine;
using System.Collections;

public class e211_w2_game3_Controller : MonoBehaviour {
	
	public Camera cam;
	private Ray ray;
	private RaycastHit hit;
	
	public GameObject startActionItem;
	public GameObject endActionItem;
	public GameObject successActionItem;
	public GameObject failActionItem;
	public GameObject waitActionItem;
	public float waitDelayTime;
	/// <summary>
	/// Idle countdown in seconds; it only runs while no drag is active.
	/// </summary>
	private float limitTime;
	private bool bActionStart;
	
	public GameObject guide;
	
	public GameObject airPlane;
	
	private int gameState;
	private int MaxGameNum;
	
	public GameObject touchSound;
	public GameObject failSound;
	
	public GameObject endEff;
	public e211_w2_game3_ObstacleCreator obstacleCreator;
	public int returnBalloon = 2;
	
	public float waitMapTime;
	
	#region test
		private bool isDrag;
	    private GameObject target;
	    private Vector3 originPos;
	    private Vector3 targetScreenPos;
	    private Vector3 targetOffset;
	    public float gab;
	
		public GameObject test_left;
		public GameObject test_right;
	#endregion test
	
	public GameObject eff_success;
	public GameObject eff_fail;
	
	public GameObject endSound;
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	void Init()
	{
		limitTime = waitDelayTime;
		if(startActionItem != null)
		{
			startActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
		gameState = 0;
		
		// Eight balloons must be found to finish.
		MaxGameNum = 8;
	}
	
	void ActionStart()
	{
		limitTime = waitDelayTime;
		bActionStart = true;
		guide.SetActive(true);
		// Lets the plane start scrolling.
		airPlane.SendMessage("MoveStart", true);
	}
	
	/// <summary>
	/// Re-sends ActionStart to every component on this GameObject, which includes this class's
	/// ActionStart.
	/// </summary>
	void PassCheck()
	{
		gameObject.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void MoveStart()
	{
		obstacleCreator.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!bActionStart)
			return;
		      
		// A new touch on the collision box starts dragging the plane.
		if(bActionStart && SHGameBase.GetTouch(cam, out ray))
		{
			if (Physics.Raycast(ray, out hit))
            {
				if(Time.timeScale == 0)
					return;
				
				// Any touch that hits a collider resets the idle timer, even one off the plane.
				limitTime = waitDelayTime;
				if (hit.transform.gameObject.tag == "CollisionBox")
	                {
						touchSound.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	                    target = airPlane;
						guide.SetActive(false);
						
						isDrag = true;
						originPos = target.transform.position;
						targetScreenPos = cam.WorldToScreenPoint(target.transform.position);
						// Offset between the plane and the finger's world point at the plane's
						// depth, so the drag moves the plane by the finger's motion instead of
						// snapping its centre to the finger.
						targetOffset = target.transform.position - cam.ScreenToWorldPoint(new Vector3(SHGameBase.screenPoint.x, SHGameBase.screenPoint.y, cam.WorldToScreenPoint(target.transform.position).z));
	                }
            }
		}
		else if(isDrag && SHGameBase.GetDrag(cam, out ray))
		{
			Vector3 v3_fingerPos = new Vector3(SHGameBase.screenPoint.x, SHGameBase.screenPoint.y, cam.WorldToScreenPoint(target.transform.position).z);  
			Vector3 v3_pos = cam.ScreenToWorldPoint(v3_fingerPos) + targetOffset;  
			target.transform.position = v3_pos;
			guide.SetActive(false);
			
			// Keeps the dragged height between -4 and 2 world units.
			if(target.transform.position.y > 2.0f)
			{
				Vector3 pos = target.transform.position;
				pos.y = 2.0f;
				target.transform.position = pos;
			}
			if(target.transform.position.y < -4.0f)
			{
				Vector3 pos = target.transform.position;
				pos.y = -4.0f;
				target.transform.position = pos;
			}
			
			//타겟 world좌표찍어
			Vector3 targetScreenPos = Camera.main.WorldToScreenPoint(target.transform.position);
			//x값이 0미만이면 target.x를 0으로 해
			if(targetScreenPos.x <= 0)
			{
				// These edge checks use Camera.main rather than cam. Projecting the same screen y
				// and depth at x 0 puts the plane on the edge, e.g. a screen x of -20 becomes 0.
				Vector3 leftEdgePos = Camera.main.ScreenToWorldPoint(new Vector3(0,targetScreenPos.y,targetScreenPos.z) );
				target.transform.position = leftEdgePos;
			}
			//x값이 화면넓이보다 크면 target.x를 화면넓이로 해
			if(targetScreenPos.x >= Screen.width)
			{
				Vector3 rightEdgePos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,targetScreenPos.y,targetScreenPos.z) );
				target.transform.position = rightEdgePos;
			}
			
			
		}
		else if(isDrag && SHGameBase.GetTouchRelease(cam, out ray))
		{
			isDrag = false;
			limitTime = waitDelayTime;
		}
		
		if(!isDrag)
			limitTime -= Time.deltaTime;
		
		if(limitTime < 0)
		{
			limitTime = waitDelayTime;
			guide.SetActive(true);
			if(waitActionItem != null)
			{
				waitActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Ends a drag the same way a touch release does.
	/// </summary>
	void ReleaseTouch()
	{
		isDrag = false;
		limitTime = waitDelayTime;
	}
	
	void StartCheckEndGame()
	{
		StartCoroutine("CheckEndGame");
	}
	
	IEnumerator CheckEndGame()
	{
		yield return new WaitForSeconds(0.0f);
		
		if(gameState - MaxGameNum >= 0)
		{
			bActionStart = false;
			// ActionStop goes to every component on this GameObject, and input and the guide are
			// turned off before the half-second pause and the end item.
			gameObject.SendMessage("ActionStop", SendMessageOptions.DontRequireReceiver);
			guide.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			endActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void EndAction()
	{
		// Makes the plane use endSpeed and ignore further triggers.
		airPlane.GetComponent<e211_w2_game3_AirPlaneCon>().bGameEnd = true;
	}
	
	public void ITweenMoveTo( GameObject v_obj, Vector3 v_pos, float v_time, float v_delay, string v_fName, GameObject v_fTarget ) 
	{
		iTween.MoveTo( v_obj, iTween.Hash( "position", v_pos, 
										   "time", v_time, 
										   "delay", v_delay, 
										   "easeType", iTween.EaseType.easeInOutCubic, 
										   "oncomplete", v_fName, 
										   "oncompletetarget", v_fTarget ) );
	}
	
	void CheckCollider(GameObject obj)
	{
		if(!obj.GetComponent<e211_w2_game3_ObjectCon>())
		{
			Debug.Log("WHAT???? " + obj);	
		}
		
		// Balloon hit: only a balloon not yet found scores; touching a found one does nothing.
		if(obj.GetComponent<e211_w2_game3_ObjectCon>().isObject)
		{
			if(!obj.GetComponent<e211_w2_game3_ObjectCon>().isFind)
			{
				successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
				
				ShowEff(eff_success);
				
				//여기는 재활용 안하는 경우
				if(obstacleCreator.reSetting)
				{
					obj.SendMessage("TweenObjectDisable", SendMessageOptions.DontRequireReceiver);
				}
				
				obj.SendMessage("FindObject", SendMessageOptions.DontRequireReceiver);
				gameState++;
				StartCheckEndGame();
			}
		}
		else
		{
			failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
			eff_fail.SetActive(true);
			// Obstacle hit: its collider is switched off so it cannot trigger again while
			// ShowSound knocks it away. The plane halts until MoveNext, after waitMapTime,
			// restores the collider, restarts the plane and hides the fail effect.
			obj.collider.enabled = false;
			airPlane.SendMessage("MoveStart", false);
			obj.SendMessage("ShowSound", SendMessageOptions.DontRequireReceiver);
			StartCoroutine("MoveNext", obj);
		}
	}
	
	void SuccessAction()
	{
		successActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void FailAction()
	{
		failActionItem.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator MoveNext(GameObject obj)
	{
		yield return new WaitForSeconds(waitMapTime);
		obj.collider.enabled = true;
		airPlane.SendMessage("MoveStart", true);
		eff_fail.SetActive(false);
	}
	
	void ShowEff(GameObject eff)
	{
		// Each call clones the effect template under the same parent at the same position and
		// activates the copy, leaving the template unchanged.
		GameObject _eff = Instantiate(eff) as GameObject;
		_eff.transform.parent = eff.transform.parent;
		_eff.SetActive(true);
		_eff.transform.position = eff.transform.position;
	}
	
}
