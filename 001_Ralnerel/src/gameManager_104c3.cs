/*
 * Runs a tap-driven berry-gathering game across several sub-scenes. Update checks for taps while
 * bStart is set and counts idle time while bTime is set. A tap on a "Player"-tagged bush starts
 * the berryAppear coroutine. Taps on "MiniGameItem" or "CollisionBox" objects instead play a
 * failure or lob effect and re-arm input after 1.5 s. Every tap clears bStart first, so the shared
 * hit and sceneCnt stay fixed until the animation ends. sceneCnt selects the current entry of the
 * per-scene arrays, and totalCnt selects the next blueberry to reveal.
 */
using UnityEngine;
using System.Collections;

public class gameManager_104c3 : MonoBehaviour
{
	//마우스 정보 저장용
	Ray		ray;
	RaycastHit		hit;
	
	//카운트 관리
	int		turnCnt;
	/// <summary>
	/// sceneCnt, turnCnt and totalCnt drive progress: every five bush taps advance sceneCnt, and
	/// the twelfth revealed berry ends the game.
	/// </summary>
	int		sceneCnt;
	int		totalCnt;
	
	//타임 관리
	public		bool		bStart;
	public		bool		bTime;
	/// <summary>
	/// limitTime counts down from waitTime and is reset on every tap, so the hint fires only after
	/// waitTime seconds without a tap.
	/// </summary>
	float		limitTime;
	
	Vector3		pos;
	GameObject		clone;
	
	public		Camera		cam;
	public		ActorBase[]		ladyBug;
	public		Animator[]		berryTree;
	public		GameObject[]		allObj;
	public		GameObject[]		blueberry;
	public		GameObject[]		nextScene;
	public		GameObject		MovePie;
	public		GameObject		successDialog;
	public		GameObject[]		failEff;
	public		GameObject[]		parentObject;
	public		GameObject[]		core;
	public		GameObject		targetPosition;
	public		GameObject		appearEff;			//진로아이템 나타나는 연출
	public		GameObject		endEff;			//파이 완성후 연출
	
	public		bool		berryTypeHeart = true;		//true면 하트, false면 별
	public		float		waitTime;
	
	public		float		lobHeight = 1f;
	public		float		lobTime = 0.7f;
	
	public		float		scaleValue;
	
	public		AudioSource		clickSE;
	public		AudioSource		berryAppearSE;
	public		AudioSource		bugFlySE;
	public		AudioSource		pieCompleteSE;
	public		AudioSource		berryTreeSE;

	// Use this for initialization
	void Start ()
	{
		// The effect's scene position is kept as the spawn point for clones, and each clone is
		// then moved onto the revealed berry.
		pos = appearEff.transform.position;
		limitTime = waitTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bStart)
		{
			ClickCheck();
		}
		if(bTime)
		{
			TimeCheck();
		}
	}
	
	void ClickCheck()
	{
		if(Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, out hit, 100.0f))
			{
				if(hit.transform.gameObject.tag == "Player")
				{
					// bStart is cleared first so that no second tap can overwrite hit while
					// berryAppear is still reading it.
					bStart = false;
					
					clickSE.Play();
					turnCnt++;
					limitTime = waitTime;
					SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
					StartCoroutine("berryAppear");
				}
				else if(hit.transform.gameObject.tag == "MiniGameItem")
				{
					bStart = false;
					limitTime = waitTime;
					SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
					// sceneCnt selects the failure effect that belongs to the current sub-scene.
					failEff[sceneCnt].SetActive(true);					//아이템 터질때 연출
					hit.transform.gameObject.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					StartCoroutine("WaitReStart");
				}
				else if(hit.transform.gameObject.tag == "CollisionBox")
				{
					bStart = false;
					limitTime = waitTime;
					SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
					bugFlySE.Play();
					ladyBug[sceneCnt].LoopAction(1, true);
					
					// Two stacked MoveBy calls on core make the vertical arc: up by lobHeight over
					// the first half of lobTime, then back down after a half-lobTime delay. With
					// lobTime 0.7 each half lasts 0.35 s. Meanwhile the parent slides to
					// targetPosition over the whole lobTime, so the combined path is a lob.
					iTween.MoveBy(core[sceneCnt], iTween.Hash("y", lobHeight, "time", lobTime/2f, "easeType", iTween.EaseType.easeOutQuad));
					iTween.MoveBy(core[sceneCnt], iTween.Hash("y",  -lobHeight,  "time", lobTime/2f, "delay", lobTime/2f, "easeType", iTween.EaseType.easeInExpo));
					
					iTween.MoveTo(parentObject[sceneCnt], iTween.Hash("position", targetPosition.transform.position, "time", lobTime, "easeType", iTween.EaseType.easeInOutSine));
					
					StartCoroutine("WaitReStart");
				}
			}
		}
	}
	
	/// <summary>
	/// Blocks taps for 1.5 s after a wrong tap, then enables them again.
	/// </summary>
	IEnumerator WaitReStart()
	{
		yield return new WaitForSeconds(1.5f);
		bStart = true;
	}
	
	IEnumerator berryAppear()
	{
		berryTreeSE.Play();
		berryTree[sceneCnt].SetBool("Action", true);
		berryTree[sceneCnt].SetFloat("ActionType", 1);
		// Four alternating rotations of equal size, 0.15 s apart, shake every object back and
		// forth and leave a net rotation of zero.
		for(int i = 0; i < allObj.Length; i++)
		{
			iTween.RotateBy(allObj[i], iTween.Hash("y", 0.1f, "time", 0.15f));		//점프후 좌우로 흔들흔들
		}
		yield return new WaitForSeconds(0.15f);
		for(int i = 0; i < allObj.Length; i++)
		{
			iTween.RotateBy(allObj[i], iTween.Hash("y", -0.1f, "time", 0.15f));		//점프후 좌우로 흔들흔들
		}
		yield return new WaitForSeconds(0.15f);
		for(int i = 0; i < allObj.Length; i++)
		{
			iTween.RotateBy(allObj[i], iTween.Hash("y", 0.1f, "time", 0.15f));		//점프후 좌우로 흔들흔들
		}
		yield return new WaitForSeconds(0.15f);
		for(int i = 0; i < allObj.Length; i++)
		{
			iTween.RotateBy(allObj[i], iTween.Hash("y", -0.1f, "time", 0.15f));		//점프후 좌우로 흔들흔들
		}
		yield return new WaitForSeconds(0.15f);
		berryTree[sceneCnt].SetBool("Action", false);
					
		
		// hit still refers to the tapped bush, because bStart has stayed false since the tap.
		iTween.ScaleBy(hit.transform.gameObject, iTween.Hash("x",scaleValue, "y", scaleValue, "z", scaleValue, "Time", 0.5f));		//흔들리고나서 크기 변경 연출
		
		yield return new WaitForSeconds(0.5f);
		if(!berryTypeHeart)
		{
			hit.transform.gameObject.SendMessage("berryTypeChange", SendMessageOptions.DontRequireReceiver);	
		}
		// This message is sent without DontRequireReceiver, so the tapped object is expected to
		// have an ActionStart receiver that accepts totalCnt.
		hit.transform.gameObject.SendMessage("ActionStart", totalCnt);
		yield return new WaitForSeconds(0.7f);
		yield return new WaitForSeconds(0.5f);
		berryAppearSE.Play();
		// totalCnt still holds its value from before the increment, so the berries revealed use
		// indexes 0 to 11 of blueberry.
		blueberry[totalCnt].SetActive(true);
		
		clone = (GameObject) Instantiate(appearEff, pos, Quaternion.identity);
		clone.transform.position = blueberry[totalCnt].transform.position;
		if(clone != null)
		{
			clone.SetActive(true);
		}
		Destroy(clone, 1.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		// Taps are enabled again after about 2.8 s of animation (0.6 s shake, 0.5 s scale, 1.2 s
		// wait, 0.5 s settle), unless one of the thresholds below turns them off.
		bStart = true;
		// On the fifth tap of a sub-scene, input and hints stop, the next sub-scene object is
		// shown and turnCnt restarts from zero. Input comes back only through ClickEnable and
		// TimeEnable.
		if(turnCnt == 5)
		{
			bStart = false;
			bTime = false;
			nextScene[sceneCnt].SetActive(true);
			sceneCnt++;
			turnCnt = 0;
		}
		
		totalCnt++;
		
		// At twelve berries, for example after sub-scenes of five, five and two taps, the pie
		// moves by a fixed offset. When that tween completes, iTween calls EndAction on this
		// object.
		if(totalCnt == 12)
		{
			bStart = false;
			bTime = false;
			iTween.MoveBy(MovePie, iTween.Hash("x",-0.453f, "y", 0.27f, "z", -0.74f, "time", 1, "easeType", iTween.EaseType.easeOutQuad, "oncomplete", "EndAction", "oncompletetarget", this.gameObject));		//하트 파이 완성후 accessible_pie 위치로 이동 연출
		}
	}
	
	/// <summary>
	/// Flips berryTypeHeart each time this message is received.
	/// </summary>
	void berryTypeChange()
	{
		if(berryTypeHeart)
		{
			berryTypeHeart = false;
		}
		else
		{
			berryTypeHeart = true;
		}
	}
	
	void EndAction()
	{
		endEff.SetActive(true);
		pieCompleteSE.Play();
		successDialog.SetActive(true);
	}
	
	/// <summary>
	/// When the countdown passes zero it restarts from waitTime, so the hint repeats every waitTime
	/// seconds until a tap resets the count.
	/// </summary>
	void TimeCheck()
	{
		limitTime -= Time.deltaTime;
		if(limitTime < 0)
		{
			limitTime = waitTime;
			SendMessage("TwinkleStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Nothing in this class calls ClickEnable or TimeEnable; they are reached by name through
	/// Unity messages.
	/// </summary>
	void ClickEnable()
	{
		bStart = true;
	}
	
	void TimeEnable()
	{
		bTime = true;
	}

}
