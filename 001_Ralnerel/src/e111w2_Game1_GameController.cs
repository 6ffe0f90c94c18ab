/*
 * A painting round. The player touches a MiniGameItem and drags. On each touch and drag frame, a
 * second ray from checkCam through the same screen point deactivates and counts any col piece it
 * hits, and col_e pieces as well when bEyes is set. Once every piece has been hit, SuccessPaint
 * stops the drag sound and effect. SuccessAction then advances gameState and starts CheckEndGame,
 * which sends ActionStart to endActionItem. Touch, drag and release are handled as exclusive
 * branches, checked in that order each frame. An idle countdown, paused while dragging, reshows
 * the guides.
 */
using UnityEngine;
using System.Collections;

public class e111w2_Game1_GameController : MonoBehaviour 
{
	public  Camera          cam;

	/// <summary>
	/// Camera whose ray decides which paint pieces the pointer is over. It is separate from cam,
	/// which picks the touched item.
	/// </summary>
	public  Camera          checkCam;

	private Ray             ray;
	private RaycastHit      hit;

	private Ray             ray2;
	private RaycastHit      hit2;

	public	GameObject 		startActionItem;
	public	GameObject 		endActionItem;
	public	GameObject 		successActionItem;
	public	GameObject 		failActionItem;
	public 	GameObject		waitActionItem;
	public 	float			waitDelayTime;
	private float			limitTime;
	
	private Vector3 		curPos;

	private Vector3 		targetScreenPos;
	
	private Vector3 		targetOffset;

	private bool 			bActionStart;
	private bool			isDrag;
	/// <summary>
	/// When set, the col_e pieces and guide2 also take part, and both piece sets must be cleared to
	/// finish.
	/// </summary>
	public 	bool			bEyes;
	
	public 	GameObject 		touchSound;
	public 	GameObject 		dragSound;

	public 	GameObject 		guide;
	public 	GameObject 		guide2;
	
	private int 			gameState;
	private int 			MaxGameNum;

	/// <summary>
	/// Number of col pieces deactivated so far; painting is done when it reaches col.Length.
	/// </summary>
	private int				cCnt;
	/// <summary>
	/// Number of col_e pieces deactivated so far; counted only when bEyes is set.
	/// </summary>
	private int				cCnt_e;

	private GameObject 		target;
	private GameObject 		colTarget;
	
	private Vector3 		hitPoint;

	public  GameObject      endEff;
	
	private bool 			isFailAction;

	public	float 			tweenTime = 0.5f;
	
	public	float 			touchScaleRatio = 1.2f;
	
	private Vector3 		originPos;
	private Vector3 		originScale;

	private Vector3 		touchScale;
	
	public	GameObject[]    col;

	public	GameObject[]    col_e;

	public	GameObject    	touchEff;

	void Start()
	{
		Init();
	}

	void ShuffleArray( GameObject[] shuffleArray )
	{
		// Array to temporarily hold the original array
		GameObject[] tmpArray = new GameObject[shuffleArray.Length];
		
		// Use the original array as the temporary array
		tmpArray = shuffleArray;

		// For each item in the temporary array, swap it with a random item
		for (int idx = 0; idx < tmpArray.Length; idx++)
		{
			GameObject item = tmpArray[idx];
			var newIdx = Random.Range(0, tmpArray.Length-1);  // Random index below Length-1 of tmpArray
			tmpArray[idx] = tmpArray[newIdx];  // Set the current element to the element at the random index
			tmpArray[newIdx] = item;  // Assign the item to the random index element
		}
		
		// Then for each item in the shuffleArray, assign the random item from
		// the temporary array
		for (var i=0; i<shuffleArray.Length; i++)
		{
			shuffleArray[i] = tmpArray[i];
			Debug.Log(i + " : " + shuffleArray[i]);
		}
	}

	void Init()
	{
		limitTime = waitDelayTime;
		
		if(startActionItem!=null)
		{
			startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
		gameState = 0;
		MaxGameNum = 6;
		
		PainterInit();
		
	}
	
	void PainterInit()
	{
	}
	
	
	
	void ActionStart()
	{
		bActionStart = true;
		guide.SetActive(true);
		if(bEyes){
			guide2.SetActive(true);
		}
	}
	
	void Update()
	{
		// Nothing is handled until ActionStart opens input.
		if(!bActionStart)
		{
			return;
		}

		
		if(bActionStart && SHGameBase.GetTouch(cam, out ray)){
			if(Physics.Raycast(ray, out hit)){
				if(Time.timeScale==0){
					return ;
				}
				// Any touch that hits a collider resets the idle countdown.
				limitTime = waitDelayTime;
				if(hit.transform.gameObject.tag =="MiniGameItem"){
					touchSound.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
					target = hit.transform.gameObject;
					originPos = target.transform.position;
					// The screen depth saved here is used while dragging to place touchEff at the
					// target's depth.
					targetScreenPos = cam.WorldToScreenPoint(target.transform.position);
					guide.SetActive(false);
					if(bEyes){
						guide2.SetActive(false);
					}
					ObjectTouch(target);
					isDrag = true;
					dragSound.SetActive(true);
					touchEff.SetActive(true);
				}
			}
			// The first touch frame also paints, using the same screen point SHGameBase reported.
			ray2 = checkCam.ScreenPointToRay(SHGameBase.screenPoint);
			if (Physics.Raycast(ray2, out hit2))
			{
				for(int j=0; bEyes && j<col_e.Length; j++)
				{
					if(hit2.transform.gameObject == col_e[j])
					{
						// An inactive object is no longer hit by Physics.Raycast, so each piece is
						// counted only once.
						col_e[j].SetActive(false);
						cCnt_e++;
					}
				}
				for(int i=0; i<col.Length && bActionStart; i++)
				{
					if(hit2.transform.gameObject == col[i])
					{
						Debug.Log("hit2Obj : " + hit2.transform.gameObject);
						col[i].SetActive(false);
						cCnt++;
						Debug.Log("Touchtarget : " + target);
						// When every col piece is painted, the touched item is told EnableTough
						// false and then hidden.
						if(cCnt == col.Length)
						{
							if(target.activeInHierarchy)
							{
								target.SendMessage("EnableTough",false);
							}
							target.SetActive (false);
						}
					}
					// Checked inside the loop. Setting bActionStart to false ends the loop through
					// its condition, so SuccessPaint runs once. Example: with 5 col and 2 col_e
					// pieces and bEyes set, the round finishes on the 7th hit.
					if(bEyes){
						if(cCnt + cCnt_e == col.Length + col_e.Length)
						{
							
							SuccessPaint();//칠 끝낸다. 
							bActionStart = false;
						}
					}else{
						if(cCnt == col.Length)
						{
							
							SuccessPaint();//칠 끝낸다. 
							bActionStart = false;
						}
					}
				}
				
			}
			
			
		}else if(isDrag && SHGameBase.GetDrag(cam, out ray)){
			
			ray = cam.ScreenPointToRay(SHGameBase.screenPoint);
			ray2 = checkCam.ScreenPointToRay(SHGameBase.screenPoint);
			
			
			if (Physics.Raycast(ray, out hit)){
				
				if(hit.transform.gameObject.tag =="MiniGameItem"){
					colTarget = hit.transform.gameObject;
					// touchEff follows the pointer at the depth the target had when it was
					// touched.
					Vector3 newObjectScreenPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,targetScreenPos.z);
					curPos = cam.ScreenToWorldPoint(newObjectScreenPos)+targetOffset;
					touchEff.transform.position = curPos;
				}else{
					// Pointer is over something that is not an item.
					colTarget = null;
				}
			}
			
			// Dragging paints the same way the initial touch does.
			if (Physics.Raycast(ray2, out hit2))
			{
				for(int j=0; bEyes && j<col_e.Length; j++)
				{
					if(hit2.transform.gameObject == col_e[j])
					{
						col_e[j].SetActive(false);
						cCnt_e++;
					}
				}
				for(int i=0; i<col.Length && bActionStart; i++)
				{
					if(hit2.transform.gameObject == col[i])
					{
						col[i].SetActive(false);
						cCnt++;
						Debug.Log("dragtarget : " + target);
						if(cCnt == col.Length)
						{
							if(target.activeInHierarchy)
							{
								target.SendMessage("EnableTough",false);
							}
							target.SetActive (false);
						}
					}
					if(bEyes){
						if(cCnt + cCnt_e == col.Length + col_e.Length)
						{
							
							SuccessPaint();//칠 끝낸다. 
							bActionStart = false;
						}
					}else{
						if(cCnt == col.Length)
						{
							
							SuccessPaint();//칠 끝낸다. 
							bActionStart = false;
						}
					}
				}
			}
			
		}else if(isDrag && SHGameBase.GetTouchRelease(cam, out ray)){

			// A release over a MiniGameItem tells the touched item EnableTough false.
			if (Physics.Raycast(ray, out hit) && hit.transform.gameObject.tag =="MiniGameItem"){
				
				Debug.Log("Releasetarget : " + target);
				if(target.activeInHierarchy)
				{
					target.SendMessage("EnableTough",false);
				}
			}
			isDrag = false;
			limitTime = waitDelayTime;

			dragSound.SetActive(false);
			touchEff.SetActive(false);

			// Input reopens after a release, and cCnt and cCnt_e are kept, so the painting can be
			// finished over several strokes.
			bActionStart = true;
		}
		
		// The idle countdown stands still while the player is dragging.
		if(!isDrag)
		{
			limitTime -= Time.deltaTime;
		}
		
		if(limitTime<0)
		{
			limitTime = waitDelayTime;
			// The guides are reshown only when a waitActionItem is assigned.
			if(waitActionItem!=null)
			{
				waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				guide.SetActive(true);
				if(bEyes){
					guide2.SetActive(true);
				}
			}
		}
	}

	void StartCheckEndGame()
	{
		StartCoroutine("CheckEndGame");
	}
	
	IEnumerator CheckEndGame()
	{
		yield return new WaitForSeconds(0);
		endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
	}
	
	void ObjectTouch(GameObject obj)
	{
		// The touched item gets EnableTough true; release and completion send false.
		obj.SendMessage("EnableTough",true);

	}
	
	void SuccessAction()
	{			
		gameState++; 

		StartCheckEndGame();
	}

	void FailAction()
	{

		ITweenMoveTo(target,originPos,tweenTime,0,"TouchEnd",gameObject);

		failActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
	}
	
	/// <summary>
	/// Linear move with no callback.
	/// </summary>
	void ITweenMoveTo(GameObject v_obj,Vector3 v_pos,float v_time,float v_delay)
	{
		iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.linear));
	}

	/// <summary>
	/// Ease-out move that sends the v_fName message to v_fTarget when it finishes.
	/// </summary>
	void ITweenMoveTo(GameObject v_obj,Vector3 v_pos,float v_time,float v_delay,string v_fName,GameObject v_fTarget)
	{
		iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.easeOutSine, "oncomplete", v_fName, "oncompletetarget", v_fTarget));
	}

	void ShowCleanFx()
	{		
		GameObject clone = Instantiate(endEff)  as GameObject;

		clone.transform.parent = endEff.transform.parent;

		clone.SetActive(true);

		clone.transform.position = endEff.transform.position;
	}

	/// <summary>
	/// Ends the painting: it silences feedback and moves on to the stage count and end check.
	/// </summary>
	void SuccessPaint()
	{
		Debug.Log("obj paint success!!");
		
		dragSound.SetActive(false);
		touchEff.SetActive(false);
		
		SuccessAction();
	}
}
