/*
 * A tap-the-right-spot round. Each stage the player must tap the collider_face entry chosen by
 * gameAnswer[gameState]. A correct tap tweens magicBrush to the matching path point, and its
 * arrival calls BrushAnim. Update then waits for the brush's Animator to play through its "action"
 * state before sending the brush home. Sending it home calls NextGame: CheckEndGame either ends
 * the game or reopens taps. The brush's arrival home calls BrushTweenStart, which restarts its
 * TweenPosition and calls ActionStart. An idle countdown reshows the guide.
 */
using UnityEngine;
using System.Collections;

public class e111w1_Game2_GameController : MonoBehaviour 
{
	public  Camera          cam;
	private Ray             ray;
	private RaycastHit      hit;

	public	GameObject 		startActionItem;
	public	GameObject 		endActionItem;
	public	GameObject 		successActionItem;
	public	GameObject 		failActionItem;
	public 	GameObject		waitActionItem;
	public 	float			waitDelayTime;
	private float			limitTime;

	private bool 			bActionStart;

	public 	GameObject 		guide;

	private GameObject 		target;
	
	private int 			gameState;
	private int 			MaxGameNum;
	
	private int				curDefault = 5;

	public  GameObject      endEff;

	public  int[]			gameAnswer;
	
	public  float           moveTime = 1.0f;
	public	GameObject 		magicBrush;
	
	public	Transform[] 	trans_PathParents;
	public	Transform 		trans_OriginBrush;
	public  GameObject[] 	collider_face;


	private bool			bActing;
	private Animator		targetAnimator;

	void Start()
	{
		Init();
	}

	void Init()
	{
		limitTime = waitDelayTime;
		
		if(startActionItem!=null)
		{
			startActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
		}
		gameState = 0;
		// One stage per gameAnswer entry; each entry indexes both collider_face and
		// trans_PathParents, so both arrays must be long enough for the largest value.
		MaxGameNum = gameAnswer.Length;
		
		if(magicBrush.GetComponent<Animator>())
		{
			targetAnimator = magicBrush.GetComponent<Animator>();
		}
	}

	
	void ActionStart()
	{
		limitTime = waitDelayTime;
		bActionStart = true;
		guide.SetActive(true);
	}
	
	void Update()
	{
		// bActing is set by the tween's oncomplete (BrushAnim). Without an Animator the brush is
		// sent home on the next frame.
		if(bActing)
		{
			if(targetAnimator == null)
			{
				BrushMoveOrigin();
				bActing = false;
			}
			else if(targetAnimator.GetCurrentAnimatorStateInfo(0).IsTag("action"))
			{
				
				// normalizedTime 0.9 means 90% through the clip, so the brush heads home just
				// before the clip ends.
				if(targetAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime>0.9f)
				{
					targetAnimator.SetBool("Action",false);
					BrushMoveOrigin();
					bActing = false;
				}
			} 
		}
		
		if(!bActionStart)
		{
			return;
		}
		
		if(Input.touchCount>0)
		{
			int i = 0;
			while (i < Input.touchCount) 
			{
				Touch touch = Input.GetTouch(i);    
				if(touch.phase == TouchPhase.Began)
				{
				   Ray ray = cam.ScreenPointToRay(touch.position);
				   if (Physics.Raycast(ray, out hit))
				   {
					   // Taps are ignored while the game is paused.
					   if(Time.timeScale==0){
							return ;
					   }
					   if (hit.transform.gameObject.tag == "MiniGameItem")
					   {           
						   target = hit.transform.gameObject;
						   // Input is closed before the tap is judged, so a second touch in the
						   // same frame cannot start another move.
						   bActionStart = false;
						   guide.SetActive(false);
						   ObjectTouch(target);
					   }
				   }
				}
				
				i++;
			}
		}
		
		// Counts down only while input is open, because of the early return above.
		limitTime -= Time.deltaTime;
		if(limitTime<0)
		{
			limitTime = waitDelayTime;
			if(waitActionItem!=null)
			{
				waitActionItem.SendMessage("ActionStart",SendMessageOptions.DontRequireReceiver);
			}
			guide.SetActive(true);
		}
	}
	
	void ObjectTouch(GameObject obj)
	{
		// Example: with gameAnswer = {2, 0}, stage 0 accepts only collider_face[2] and sends the
		// brush to trans_PathParents[2].
		if (obj == collider_face[gameAnswer[gameState]]) 
		{
			bActionStart = false;
			SuccessAction();
		}
		else
		{
			failActionItem.SendMessage("ActionStart");
		}
	}
	
	void SuccessAction()
	{
		successActionItem.SendMessage("ActionStart");	
		BrushTweenStop();
		ITweenMoveTo(magicBrush,trans_PathParents[gameAnswer[gameState]].position,moveTime,0,"BrushAnim",gameObject);
	}

	void NextGame()
	{
		gameState++;
		StartCheckEndGame();
	}
	
	void StartCheckEndGame()
	{
		StartCoroutine("CheckEndGame");
	}
	
	IEnumerator CheckEndGame()
	{
		yield return new WaitForSeconds(0);
		
		// True once gameState has reached MaxGameNum, that is, every stage is done.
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
			bActionStart = true;
		}
	}

	void BrushTweenStart()
	{
		magicBrush.GetComponent<TweenPosition>().enabled = true;
		// After the last stage, input stays closed.
		if(gameState < MaxGameNum)
		{
			ActionStart();
		}
	}

	void BrushTweenStop()
	{
		magicBrush.GetComponent<TweenPosition>().enabled = false;
	}

	void BrushAnim()
	{
		bActing = true;
	}

	void BrushMoveOrigin()
	{
		NextGame();
		ITweenMoveTo(magicBrush,trans_OriginBrush.position,moveTime,0,"BrushTweenStart",gameObject);
	}
	
	void ITweenMoveTo(GameObject v_obj,Vector3 v_pos,float v_time,float v_delay,string v_fName,GameObject v_fTarget)
	{
		iTween.MoveTo(v_obj, iTween.Hash("position", v_pos, "time", v_time, "delay", v_delay, "easeType", iTween.EaseType.easeOutSine, "oncomplete", v_fName, "oncompletetarget", v_fTarget));
	}

	void ShowCleanFx()
	{		
		// The copy takes endEff's parent and position, so the endEff template itself can stay
		// inactive.
		GameObject clone = Instantiate(endEff)  as GameObject;
		clone.transform.parent = endEff.transform.parent;
		clone.SetActive(true);
		clone.transform.position = endEff.transform.position;
	}

}
