/*
 * Picks which coupon picture panel to show for one CouponCardData and fills in its textures. Setup
 * stores the card, and Refresh must be called after it. Refresh first hides every entry in
 * imageTypeArr, then turns on at most one panel based on appId, productData, defaultType and
 * skinImageType. Episode and step thumbnails are loaded by id from Resources under ThumbnailIcon;
 * when a load fails, SetDefaultUI hides everything again and shows entry 9. Cards with any other
 * appId get the icon panel at entry 8, with a sprite chosen by appId.
 */
using UnityEngine;

public class CouponImageUI : MonoBehaviour {
	private CouponCardData couponCardData ;
	
	/// <summary>
	/// Panels are indexed by image type: SetVisibleGob uses entries 0, 1, 2, 5, 6 and 7,
	/// AnotherAppCouponUI uses 8 and SetDefaultUI uses 9, so the array needs at least ten entries.
	/// </summary>
	public GameObject[] imageTypeArr ;
	
	/** 에피소드 1개짜리 */
	public UITexture oneEpTexture ;
	/** 에피소드 2개짜리 */
	public UITexture twoEpTexture0 ;
	/** 에피소드 2개짜리 */
	public UITexture twoEpTexture1 ;
	/** 개별 캐릭터아이템 1개짜리 */
	public UITexture oneCaTexture ;
	/** 개별 캐릭터 아이템 2개짜리 */
	public UITexture twoCaTexture0 ;
	/** 개별 캐릭터 아이템 2개짜리 */
	public UITexture twoCaTexture1 ;
	
	public UITexture oneStepTexture ;
	public UITexture twoStepTexture0 ;
	public UITexture twoStepTexture1 ;
	
	public UILabel epAllBoxCenterText;
	
	/** 다른 앱의 쿠폰일 때 */
	public UISprite appIcon ;
	
	public void Setup(CouponCardData cCd) {
		couponCardData = cCd ;
	}
	
	/// <summary>
	/// Only appId "1000000001" with product data and defaultType false reaches SetVisibleGob. That
	/// appId without product data, or with defaultType true, gets the default panel, and any other
	/// appId goes to AnotherAppCouponUI.
	/// </summary>
	public void Refresh() {
		// Hiding every panel first stops a reused card from keeping the previous coupon's panel
		// visible alongside the new one.
		InitializeUI() ;
		
		if(couponCardData.appId == "1000000001") {
			if(couponCardData.productData != null) {
				if(couponCardData.defaultType) {
					SetDefaultUI() ;
				} else {
					SetVisibleGob() ;
				}
			} else {
				SetDefaultUI() ;
			}
		} else {
			AnotherAppCouponUI() ;
		}
	}
	
	private void InitializeUI() {
		for(int i=0;i<imageTypeArr.Length;i++) {
			imageTypeArr[i].SetActive(false) ;
		}
	}
	
	private void SetVisibleGob() {
		// The epall and obbevoLv types show a text-only box whose centre label is the second skin
		// parameter, which CouponManager stores in episodeAllBoxCenterTitleString.
		if(couponCardData.skinImageType == "epall") {
			imageTypeArr[0].SetActive(true) ;
			epAllBoxCenterText.text = couponCardData.episodeAllBoxCenterTitleString ;
		} else if(couponCardData.skinImageType == "ep") {
			imageTypeArr[1].SetActive(true) ;
			// CouponManager drops "ep" cards whose product has no episodes before they reach this
			// point, so index 0 exists here.
			string epId = couponCardData.productData.episodeIdBundle[0] ;
			Texture tex = Resources.Load("ThumbnailIcon/" + epId) as Texture2D ;
			if(tex == null) { SetDefaultUI() ; return ; }
			oneEpTexture.mainTexture = tex ;
		} else if(couponCardData.skinImageType == "eps") {
			imageTypeArr[2].SetActive(true) ;
			string[] epIds = couponCardData.productData.episodeIdBundle ;
			Texture tex0 = Resources.Load("ThumbnailIcon/" + epIds[0]) as Texture2D ;
			Texture tex1 = Resources.Load("ThumbnailIcon/" + epIds[1]) as Texture2D ;
			// The two-slot panel is kept if either thumbnail loads, and only both failing falls
			// back; a single failure leaves that slot with a null texture.
			if(tex0 == null && tex1 == null) { SetDefaultUI() ; return ; }
			twoEpTexture0.mainTexture = tex0 ;
			twoEpTexture1.mainTexture = tex1 ;
		} else if(couponCardData.skinImageType == "Ca") {
		} else if(couponCardData.skinImageType == "Cas") {
		} else if(couponCardData.skinImageType == "obbevoLv") {
			imageTypeArr[5].SetActive(true) ;
			epAllBoxCenterText.text = couponCardData.episodeAllBoxCenterTitleString ;
		} else if(couponCardData.skinImageType == "step") {
			imageTypeArr[6].SetActive(true) ;
			string stepId = couponCardData.stepId ;
			Texture tex = Resources.Load("ThumbnailIcon/" + stepId) as Texture2D ;
			if(tex == null) { SetDefaultUI() ; return ; }
			oneStepTexture.mainTexture = tex ;
		} else if(couponCardData.skinImageType == "steps") {
			imageTypeArr[7].SetActive(true) ;
			string[] stepId = couponCardData.stepIdBundle ;
			// Fewer than two step ids cannot fill both slots, so the default panel is shown before
			// the array is indexed.
			if(couponCardData.stepIdBundle.Length < 2) { SetDefaultUI() ; return ; }
			Texture tex0 = Resources.Load("ThumbnailIcon/" + stepId[0]) as Texture2D ;
			Texture tex1 = Resources.Load("ThumbnailIcon/" + stepId[1]) as Texture2D ;
			if(tex0 == null && tex1 == null) { SetDefaultUI() ; return ; }
			twoStepTexture0.mainTexture = tex0 ;
			twoStepTexture1.mainTexture = tex1 ;
		} else if(couponCardData.skinImageType == "pass") {
			
		} else {
			// Any unrecognised or empty image type falls back to the default panel.
			SetDefaultUI() ;
		}
	}
	
	private void AnotherAppCouponUI() {
		imageTypeArr[8].SetActive(true) ;
		string spriteName = string.Empty ;
		if(couponCardData.appId == "1000000003") {
			spriteName = "icon_heart_17" ;
		} else if(couponCardData.appId == "1000000004") {
			spriteName = "icon_heart_18" ;
		} else if(couponCardData.appId == "1000000005") {
			spriteName = "icon_heart_19" ;
		} else if(couponCardData.appId == "1000000001") {
			spriteName = "icon_heart_20" ;
		}
		
		// An appId that matches none of the branches leaves spriteName empty, and the card shows
		// the default panel instead of an icon.
		if(string.IsNullOrEmpty(spriteName)) {
			SetDefaultUI() ;
		} else {
			appIcon.spriteName = spriteName ;
		}
	}
	
	private void SetDefaultUI() {
		// Clears any panel already switched on, such as entry 1 turned on before its thumbnail
		// failed to load, so that only entry 9 stays visible.
		InitializeUI() ;
		imageTypeArr[9].SetActive(true) ;
	}
}
