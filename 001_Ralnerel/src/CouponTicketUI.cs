/*
 * Shows a pass ticket banner on a coupon card only when appId is "1000000001", the card is not
 * defaultType and skinImageType is "pass"; otherwise the object is hidden. The title and
 * ticketImageType, both filled by CouponManager from skin parameters, set the label and the two
 * background colours.
 */
using UnityEngine;

public class CouponTicketUI : MonoBehaviour {
	public UISprite bg_out ;
	public UISprite bg_in ;
	public UILabel typeTitle ;
	/// <summary>
	/// The default colours for both ticket types are the same, so the two types only look different
	/// if other values are set on the component.
	/// </summary>
	public Color32 lifeTimeBgOut = new Color32(145, 190, 1, 255) ;
	public Color32 lifeTimeBgIn = new Color32(178, 210, 77, 255) ;
	public Color32 sessionTimeBgOut = new Color32(145, 190, 1, 255) ;
	public Color32 sessionTimeBgIn = new Color32(178, 210, 77, 255) ;
	
	private CouponCardData couponCardData ;
	
	public void Setup(CouponCardData cCd) {
		couponCardData = cCd ;
	}
	
	public void Refresh() {
		if(!(couponCardData.appId == "1000000001")) { gameObject.SetActive(false) ; return ; }
		
		if(couponCardData.defaultType) { gameObject.SetActive(false) ; return ; }
		
		if(couponCardData.skinImageType == "pass") {
			gameObject.SetActive(true) ;
			
			SetTitle() ;
			
			SetBgColor() ;
		} else {
			gameObject.SetActive(false) ;
			return ;
		}
	}
	
	private void SetTitle() {
		typeTitle.text = couponCardData.ticketImageTitle ;
	}
	
	private void SetBgColor() {
		// ticketImageType "0" or "1" picks a colour pair. Any other value, including the null left
		// when a pass skin has fewer than three parameters, shows the title "Pass" with the
		// session colours.
		if(couponCardData.ticketImageType == "0") {	// 평생 입장권
			bg_out.color = lifeTimeBgOut ;
			bg_in.color = lifeTimeBgIn ;
		} else if(couponCardData.ticketImageType == "1") { // 세션 입장권
			bg_out.color = sessionTimeBgOut ;
			bg_in.color = sessionTimeBgIn ;
		} else {
			SetDafultUI() ;
		}
	}
	
	private void SetDafultUI() {
		typeTitle.text = "Pass" ;
		bg_out.color = sessionTimeBgOut ;
		bg_in.color = sessionTimeBgIn ;
	}
}
