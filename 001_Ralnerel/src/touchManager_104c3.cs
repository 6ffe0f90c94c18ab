/*
 * Lets the player pick one of two pies. Update checks for taps while bStart is set and runs an
 * idle timer while bTime is set. Tapping "heart_pie" or "smile_pie" stops the hint and timer,
 * plays a scale pulse and activates gameMgr1 or gameMgr2. After any raycast hit, this object is
 * deactivated, which ends its input handling.
 */
using UnityEngine;
using System.Collections;

public class touchManager_104c3 : MonoBehaviour
{
	//마우스 정보 저장용
	Ray		ray;
	RaycastHit		hit;
	
	//버튼 관리
	public		bool		bStart;
	public		bool		bTime;
	float		limitTime;
	
	Vector3		originScale;
	
	public		Camera		cam;
	public		GameObject		gameMgr1;
	public		GameObject		gameMgr2;
	public		GameObject		waitDialog;
	
	public		float		scaleValue;
	public		float		scaleTime;
	public		float		waitTime;
	
	public		AudioSource		clickSE;

	// Use this for initialization
	void Start ()
	{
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
				if(hit.transform.gameObject.name == "heart_pie")
				{
					SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
					bTime = false;
					// The scale is saved before the pulse, so OriginScale can restore it when
					// iTween calls back on completion.
					originScale = hit.transform.localScale;
					clickSE.Play();
					iTween.ScaleBy(hit.transform.gameObject, iTween.Hash("x",scaleValue, "y", scaleValue, "z", scaleValue, "Time", scaleTime, "oncomplete", "OriginScale", "oncompletetarget", this.gameObject));
					hit.transform.gameObject.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					gameMgr1.SetActive(true);
				}
				if(hit.transform.gameObject.name == "smile_pie")
				{
					SendMessage("TwinkleStop", SendMessageOptions.DontRequireReceiver);
					bTime = false;
					originScale = hit.transform.localScale;
					clickSE.Play();
					iTween.ScaleBy(hit.transform.gameObject, iTween.Hash("x",scaleValue, "y", scaleValue, "z", scaleValue, "Time", scaleTime, "oncomplete", "OriginScale", "oncompletetarget", this.gameObject));
					hit.transform.gameObject.SendMessage("ActionStart", SendMessageOptions.DontRequireReceiver);
					gameMgr2.SetActive(true);
				}
				this.gameObject.SetActive(false);
			}
		}
	}
	
	void OriginScale()
	{
		hit.transform.localScale = originScale;
	}
	
	/// <summary>
	/// Once limitTime drops below zero with bTime set, the wait dialog appears, TwinkleStart
	/// follows 4 s later, and the countdown restarts from waitTime. Both repeat until a pie is
	/// tapped.
	/// </summary>
	void TimeCheck()
	{
		limitTime -= Time.deltaTime;
		if((limitTime < 0)&&bTime)
		{
			limitTime = waitTime;
			waitDialog.SetActive(true);
			StartCoroutine("WaitTime");
		}
	}

	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(4.0f);
		SendMessage("TwinkleStart", SendMessageOptions.DontRequireReceiver);
	}
	
	void ClickEnable()
	{
		bStart = true;
	}
	
	void TimeEnable()
	{
		bTime = true;
	}
}
