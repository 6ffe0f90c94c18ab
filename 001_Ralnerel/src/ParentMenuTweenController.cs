/*
 * Slides the parent menu in and out with iTween, toggled by buttonCheck, where true means closed.
 * Awake records the closed position and hides the menu. Opening activates the menu and slides it
 * 857 units right of that position; closing slides it back and deactivates it once the tween ends.
 * ParentMenuTweenBlind is on while a tween runs, and RefreshUI snaps everything closed without
 * animation.
 */
using UnityEngine;

public class ParentMenuTweenController : MonoBehaviour
{
	/// <summary>
	/// ParentMenuTween
	/// </summary>
	public GameObject nonmemberMenu;
	public GameObject memberMenu;
	public GameObject ParentMenuGob;
	public GameObject ParentMenuTweenBlind;
	public GameObject ParentSideBlind;
	public float timeSpeed;
	public bool buttonCheck = true;
	public UIPanel uiPanel;
	
	private GameObject parentMenu0;
	private GameObject parentMenu1;
	private Vector3 pMoriginV3;
	private Vector3 pMaOriginV3;
	
	static private ParentMenuTweenController instance;
	
	public bool checkOnce;
	
	
	//-----------------------------------
	// MonoBehaviour Extention.
	//-----------------------------------
	
	void Awake()
	{
		instance = this;
		
		// The origin is recorded and the object hidden only when checkOnce is set; otherwise
		// pMoriginV3 stays at zero and ParentMenuGob keeps its assigned value.
		if(checkOnce)
		{
			ParentMenuGob = this.gameObject;
			
			MemberCheck();
			pMoriginV3 = ParentMenuGob.transform.localPosition;
			checkOnce = false;
			this.gameObject.SetActive(false);
		}
	}
	
	private void OnDestroy()
	{
		instance = null;
	}
	
	public void RefreshUI()
	{
		SwitchOffParentTweenBlind();
		
		buttonCheck = true;
		ParentMenuGob.transform.localPosition = pMoriginV3;
		OffParentBlind();
	}
	
	public static ParentMenuTweenController GetInstance()
	{
		return instance;
	}
	
	
	// ParentMenu 스크롤 초기화하는 함수
	private void ResetScrollPosition()
	{
		uiPanel.transform.localPosition = new Vector3(-662f, 0f, -60f);
		uiPanel.clipOffset = new Vector2(0f, 0f);
	}
	
	public void OnParentMenuTween()
	{
		if(buttonCheck)
		{
			this.gameObject.SetActive(true);
			SwitchOnParentTweenBlind();
			ParentSideBlind.gameObject.SetActive(true);
			// iTween calls oncomplete by message on this object, which is how the private blind
			// methods are reached. The target z is always 0, whatever the origin's z.
			iTween.MoveTo(ParentMenuGob, iTween.Hash("position", new Vector3(pMoriginV3.x + 857, pMoriginV3.y, 0),
			                                         "islocal", true, 
			                                         "time", timeSpeed, 
			                                         "easetype", iTween.EaseType.easeOutExpo,
			                                         "oncomplete", "SwitchOffParentTweenBlind",
			                                         "oncompletetarget", this.gameObject));
			// The flag flips as soon as the tween starts, not when it ends, so the next call
			// always runs the opposite direction.
			buttonCheck = false;
		}
		else
		{
			SwitchOnParentTweenBlind();
			iTween.MoveTo(ParentMenuGob, iTween.Hash("position", new Vector3(pMoriginV3.x, pMoriginV3.y, 0),
			                                         "islocal", true, 
			                                         "time", timeSpeed, 
			                                         "easetype", iTween.EaseType.easeOutExpo,
			                                         "oncomplete", "OffParentBlind",
			                                         "oncompletetarget", this.gameObject));
			buttonCheck = true;
		}
	}
	
	public void CloseParentMenu()
	{
		RefreshUI ();
	}
	
	private void SwitchOnParentTweenBlind()
	{
		ParentMenuTweenBlind.gameObject.SetActive(true);
	}
	
	private void SwitchOffParentTweenBlind()
	{
		ParentMenuTweenBlind.gameObject.SetActive(false);
	}
	
	private void OffParentBlind()
	{
		SwitchOffParentTweenBlind();
		ParentSideBlind.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}
	
	private void MemberCheck()
	{
		
	}
}
