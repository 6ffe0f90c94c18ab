/*
 * A pick-the-pair round among three Objs. At start, GameAnswer picks index 0 to 2, and ChangeFace
 * swaps the positions of the other two objects. The player touches a MiniGameItem, drags it
 * vertically and releases it over another one. checkAnswer succeeds only when neither the dragged
 * object's ObjectType nor the hovered object's ObjectType equals GameAnswer. On success the two
 * objects tween into each other's places and StartCheckEndGame runs when the move ends. On failure
 * the dragged object tweens back, and its TouchEnd callback reopens input.
 */
using UnityEngine;
using System.Collections;

public class gameController_e111w1 : MonoBehaviour 
{
	public  Camera          cam;
	private Ray             ray;
	private RaycastHit      hit;
		
	public	GameObject[] 	Objs;
	
	public	GameObject 		startActionItem;
	public	GameObject 		endActionItem;
	public	GameObject 		successActionItem;
	public	GameObject 		failActionItem;
	public 	GameObject		waitActionItem;
	public 	float			waitDelayTime;
	private float			limitTime;

	public 	bool			bActionStart;
	private bool			isDrag;

	public 	GameObject 		touchSound;
	public 	GameObject 		meetSound;
	
	public 	GameObject 		guide;
	
	private int 			gameState;
	private int 			MaxGameNum;

	public  GameObject      endEff;

	private GameObject 		target;
	private GameObject 		colTarget;
	
	private Vector3 		hitPoint;
	
	public  GameObject[]    selectEff;
	
	private bool 			isFailAction;

	public	float 			tweenTime = 0.5f;

	public	float 			touchScaleRatio = 1.2f;

	private Vector3 		originPos;
	private Vector3 		originScale;

	private Vector3 		touchScale;

	/// <summary>
	/// Index 0 to 2 of the object that must not be moved.
	/// </summary>
	private int 			GameAnswer;

	/// <summary>
	/// ObjectType of the object being dragged.
	/// </summary>
	private int 			curChoiseNumber;
	/// <summary>
	/// ObjectType of the object the pointer was last over.
	/// </summary>
	private int 			colTargetNumber;

	private bool 			bTime= true;
	void Start()
	{
		Init();
		RandomAnswer();
	}

	void Init()
	{
		limitTime = waitDelayTime;
		gameState = 0;
		
		
	}

	void RandomAnswer()
	{
		// Random.Range with ints excludes the upper bound, so the result is 0, 1 or 2.
		GameAnswer = Random.Range(0,3);
		ChangeFace();
		}

	void ChangeFace()
	{
		// Swaps the positions of the two objects other than the answer; for example, GameAnswer 1
		// swaps Objs[0] and Objs[2] and leaves Objs[1] in place.
		Vector3 tempPos;
		// 0의 자리에 있는 친구가 답이되러면...
		if(GameAnswer == 0)
		{
			tempPos = Objs[1].transform.position;
			Objs[1].transform.position = Objs[2].transform.position;
			Objs[2].transform.position = tempPos;
		}
		else if(GameAnswer == 1 )// 1의 자리에 있는 친구가 답이되려면...
		{
			tempPos = Objs[0].transform.position;
			Objs[0].transform.position = Objs[2].transform.position;
			Objs[2].transform.position = tempPos;
		}
		else if(GameAnswer == 2)// 2의 자리에 있는 친구가 답이되려면...
		{
			tempPos = Objs[0].transform.position;
			Objs[0].transform.position = Objs[1].transform.position;
			Objs[1].transform.position = tempPos;
		}
	}
	
	void ActionStart()
	{
		bActionStart = true;
		guide.SetActive(true);
		if(startActionItem!=null)
		{
			startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void ActionStop()
	{
		bActionStart = false;
	}
	
	void Update()
	{
		if(!bActionStart){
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
					bTime= false;
					touchSound.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
					target = hit.transform.gameObject;
					colTarget = null;
					guide.SetActive(false);
					ObjectTouch(target);
					isDrag = true;
					originPos = target.transform.position;
					originScale = target.transform.localScale;

					// Example: a localScale of (1,1,1) with ratio 1.2 becomes (1.2,1.2,1.2) while
					// held; ObjectRelease restores it.
					touchScale = originScale * touchScaleRatio;

					// 지금 선택한 듯이 뭔지 개체갯값을 통해서 구분해준다.
					if(target.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 0)
					{
						curChoiseNumber = 0;
					}
					else if(target.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 1)
					{
						curChoiseNumber = 1;

					}
					else if(target.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 2)
					{
						curChoiseNumber = 2;
					}

					target.transform.localScale = touchScale;
				}
			}
		}else if(isDrag && SHGameBase.GetDrag(cam, out ray)){
			// Only the screen y follows the pointer. Screen x and depth come from the target's
			// current screen position, so the object slides vertically.
			target.transform.position = cam.ScreenToWorldPoint(new Vector3(cam.WorldToScreenPoint(target.transform.position).x,SHGameBase.screenPoint.y,cam.WorldToScreenPoint(target.transform.position).z));
			ray = cam.ScreenPointToRay(SHGameBase.screenPoint);
			// The dragged object's collider was disabled in ObjectTouch, so this ray finds
			// whatever lies under it.
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.gameObject.tag =="MiniGameItem"){
					colTarget = hit.transform.gameObject;

					if(colTarget.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 0)
					{
						colTargetNumber = 0;
					}
					else if(colTarget.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 1)
					{
						colTargetNumber = 1;
						
					}

					else if(colTarget.GetComponent<e111w1_Game1_ObjectSetting>().ObjectType == 2)
					{
						colTargetNumber = 2;
					}

					meetSound.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				}else{
					colTarget = null;
				}
				
				 
				// selectEff runs parallel to Objs and highlights only the object under the
				// pointer; it must have at least as many entries as Objs.
				for(int i =0;i<Objs.Length;i++)
				{
					if (hit.transform.gameObject == Objs[i]) {
						
						selectEff[i].SetActive(true);
	 
					}else{
						selectEff[i].SetActive(false);
					}
				}
			}else{
				colTarget = null;
			}
		}else if(isDrag && SHGameBase.GetTouchRelease(cam, out ray)){
			ObjectRelease(target);
			isDrag = false;
			limitTime = waitDelayTime;
			bActionStart = false;
		}
		
		if(!isDrag)
		{
			limitTime -= Time.deltaTime;
		}
		
		if(limitTime<0)
		{
			limitTime = waitDelayTime;
			if(waitActionItem!=null)
			{
				waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
				guide.SetActive(true);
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
		
		// True once gameState has reached MaxGameNum.
		if(gameState-MaxGameNum>=0)
		{
			yield return new WaitForSeconds(0);
			endActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			ShowCleanFx();
			yield return new WaitForSeconds(0);
		}
		else
		{		
			yield return new WaitForSeconds(0);
		}
	}
	
	void ObjectTouch(GameObject obj)
	{
		// Turning the collider off lets the drag raycast pass through the held object.
		obj.collider.enabled = false;
	}
	
	void ObjectRelease(GameObject obj)
	{
		target.transform.localScale = originScale;
		obj.collider.enabled = true;
		checkAnswer();
	}
						 
	void checkAnswer()
	{
		// A release over no item counts as a miss.
		if(colTarget == null)
		{
			FailAction();
		}
		else
		{
			// Example: with GameAnswer 2, dragging type 0 onto type 1 succeeds; involving type 2
			// on either side fails.
			if(colTargetNumber != GameAnswer && curChoiseNumber != GameAnswer) // 충돌 개체의 번호가 답안이랑 다르고 현재 선택한 친구도 답이랑 다르면 정답 입니다.
			{
				SuccessAction();
			}
			else
			{
				FailAction();
			}

			bTime = true;
		}		
	}
	
	void SuccessAction()
	{			
		
		gameState++; 

		// Indexes Objs with selectEff's length. Disabling every collider stops any further picks
		// while the tweens run.
		for(int i=0;i<selectEff.Length;i++)
		{
			selectEff[i].SetActive(false);
			Objs[i].collider.enabled = false;
		}
		// The dragged object takes the hovered object's place, and the hovered object moves to the
		// dragged object's starting point.
		ITweenMoveTo(target,colTarget.transform.position,tweenTime,0,"StartCheckEndGame",gameObject);
		ITweenMoveTo(colTarget,originPos,tweenTime,0);
		successActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
	}
	
	void FailAction()
	{
		for(int i=0;i<selectEff.Length;i++)
		{
			selectEff[i].SetActive(false);
		}
		// Returns the dragged object to where it was picked up; TouchEnd then reopens input.
		ITweenMoveTo(target,originPos,tweenTime,0,"TouchEnd",gameObject);
		failActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);	
	}
	
	void TouchEnd()
	{
		bActionStart = true;		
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
		// The copy keeps endEff's parent and position, so the template can stay inactive.
		GameObject clone = Instantiate(endEff)  as GameObject;

		clone.transform.parent = endEff.transform.parent;

		clone.SetActive(true);

		clone.transform.position = endEff.transform.position;
	}
}
