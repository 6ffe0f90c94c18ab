/*
 * Shows the parent-menu event banner. Refresh clears all state, fetches the banner data and goes
 * on to RefreshUI only when ISCondition passes. RefreshUI hides the banner for accounts with a
 * login record; otherwise it reads the first button event to make the banner clickable or not.
 * CheckImagePool then takes the texture from the shared image pool by imgId, or downloads it with
 * WebImageLoad and adds it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParentMenuWebViewEventBanner : MonoBehaviour
{
	/// <summary>
	/// WebView in event bunner.
	/// </summary>
	public EventPopupData	eventBannerEventPopupData;
	public UITexture		uITexture;
	public GameObject		userInputGob;
	
	private Texture2D		mTex;
	private string			imageId;
	private string			url = string.Empty;
	private string			mainEvent;				// event name.
	private string 			mainEventDetailTab;
	
	public delegate void deleParentMenuWebViewEvent(string a, string b);
	/// <summary>
	/// This callback is static, so one callback is shared by every banner. Initialization clears
	/// it, and only a "type_banner_on_click" banner sets it to the page selector's GotoPage.
	/// </summary>
	public static deleParentMenuWebViewEvent callBackResult;
	
	
	public void Refresh()
	{
		Initialization ();
		
		eventBannerEventPopupData = PritevioPlatform.GetTableData().GetEventPopupDataController().GetParentMenuBannerEventData();
		
		if (ISCondition (eventBannerEventPopupData))
		{
			RefreshUI ();
		}
		else
		{
			PDebug.Log(" eventPopupData.condtion == 0, NotOpenPopup ");
		}
	}
	
	public bool ISCondition(EventPopupData eventPopupData)
	{
		// Null data or a condition of "0" rejects the banner; any other condition value accepts
		// it.
		if (eventPopupData != null) 
		{
			if(eventPopupData.condition == "0")
				return false;
			
			return true;
		} 
		else 
		{
			return false;
		}
	}
	
	private void RefreshUI()
	{
		if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord())
		{
			// 이벤트 not available.
			this.gameObject.SetActive(false);
			return;
		}
		else 
		{
			// display parent menu event.
			this.gameObject.SetActive(true);
		}
		
		if(string.IsNullOrEmpty(eventBannerEventPopupData.imageUrl))
		{
			PDebug.Log ("eventBannerEventPopupData.null");
			return;
		}
		else
		{
			url = eventBannerEventPopupData.imageUrl;
		}
		
		// Only the first button event is read, so the bundle must hold at least one.
		// "type_banner_off" and unknown types return before any image loading.
		if(eventBannerEventPopupData.buttonEventBundle[0].actionType == "type_banner_off")
		{
			return;
		}
		else if(eventBannerEventPopupData.buttonEventBundle[0].actionType == "type_banner_on_click")
		{
			userInputGob.SetActive(true);
			mainEvent = eventBannerEventPopupData.buttonEventBundle[0].action;
			mainEventDetailTab = eventBannerEventPopupData.buttonEventBundle[0].actionDetail;
			
			callBackResult = PritevioPlatform.GetPageSelector().GotoPage;
		}
		else if(eventBannerEventPopupData.buttonEventBundle[0].actionType == "type_banner_on_non_click")
		{
			userInputGob.SetActive(false);
		}
		else
		{
			PDebug.Log ("action_type error");
			return;
		}
		
		// StartCoroutine needs an active object, so the banner is activated before CheckImagePool
		// can start the download.
		if(this.gameObject.activeInHierarchy == false)
		{
			this.gameObject.SetActive (true);
		}
		
		CheckImagePool ();
	}
	
	public void Initialization()
	{
		eventBannerEventPopupData = null;
		uITexture.mainTexture = null;
		imageId = string.Empty;
		url = string.Empty;
		mainEvent = string.Empty;
		mainEventDetailTab = "0";
		callBackResult = null;
		userInputGob.SetActive(false);
	}
	
	private void CheckImagePool()
	{
		if(string.IsNullOrEmpty(eventBannerEventPopupData.imgId))
		{
			return;
		}
		
		PDebug.Log ("CheckImagePool");
		
		imageId = eventBannerEventPopupData.imgId;
		uITexture.mainTexture = Ralnerel.Util.ImageObjectPool.Get(eventBannerEventPopupData.imgId);
		
		if (uITexture.mainTexture == null) 
		{
			StartCoroutine("WebImageLoad");
		}
	}
	
	public void OnClickBanner()
	{
		PDebug.Log ("OnClickBanner");
		
		if(callBackResult != null)
			callBackResult(mainEvent, mainEventDetailTab);
	}
	
	private IEnumerator WebImageLoad()
	{
		mTex = null;
		
		PDebug.Log ("WebImageLoad");
		WWW www = new WWW (url);
		yield return www;
		
		if (string.IsNullOrEmpty (www.error))
		{
			float targetX = uITexture.width;
			PDebug.Log (targetX);
			Texture2D tex = www.texture;
			float targetA = tex.width;
			PDebug.Log (targetA);
			float targetB = tex.height;
			PDebug.Log (targetB);
			// The height keeps the image's aspect at the texture widget's width: a 1200 by 400
			// image in a 600-wide widget gives 400 * 600 / 1200 = 200.
			float targetY = targetB * targetX / targetA;
			PDebug.Log (targetY);
			
			uITexture.height = (int)targetY;
			
			mTex = tex;
		}
		
		if (mTex != null)
		{
			PDebug.Log ("mTex != null");
			UITexture ut = GetComponentInChildren<UITexture> ();
			ut.mainTexture = mTex;
			
			if (www.error == null)
			{
				Ralnerel.Util.ImageObjectPool.Add(imageId, ut.mainTexture as Texture2D);
			}
		}
		www.Dispose ();
		
	}
}
