/*
 * Shows decoration badges on a coupon card from a three-character specialCode. An empty code or
 * "none" hides the whole object, and a code of any other length gets the defaultDecoArr textures.
 * Otherwise each character chooses a texture loaded from Resources by slot index and character,
 * and '0' clears that slot.
 */
using UnityEngine;

public class CouponSpecialUI : MonoBehaviour {
	private CouponCardData couponCardData ;
	
	public UITexture[] decoArr ;
	public Texture[] defaultDecoArr ;

	public void Setup(CouponCardData cCd) {
		couponCardData = cCd ;
	}
	
	public void Refresh() {
		SetSpecialUI() ;
	}
	
	private void SetSpecialUI() {
		gameObject.SetActive(true) ;
		if(string.IsNullOrEmpty(couponCardData.specialCode)) {
			SetDefaultUI() ;
			return ;
		}
		
		if(couponCardData.specialCode == "none") {
			SetDefaultUI() ;
			return ;
		}
		
		if(couponCardData.specialCode.Length != 3) {
			SetDefaultSpecialUI() ;
			return ;
		}
		
		// 0 > 비노출
		// 1 > Best
		// 2 > New
		// 3 > 3D View
		for(int i=0;i<decoArr.Length;i++) {
			
			// The code is indexed by slot, so decoArr must have no more than three entries. For
			// example, code "120" loads cou_type_special_0_1 for slot 0 and cou_type_special_1_2
			// for slot 1, and clears slot 2.
			if(couponCardData.specialCode[i] == '0') {
				decoArr[i].mainTexture = null ;
				continue ;
			}
			
			Texture2D spTexture = Resources.Load("Texture/Coupon/cou_type_special_" + i.ToString() + "_" + couponCardData.specialCode[i]) as Texture2D ;
			if(spTexture != null) {
				decoArr[i].mainTexture = spTexture ;
			} else {
				SetDefaultSpecialUI();
			}
		}		
	}
	
	private void SetDefaultUI() {
		gameObject.SetActive(false) ;
	}
	
	private void SetDefaultSpecialUI() {
		for(int i=0;i<defaultDecoArr.Length;i++) {
			decoArr[i].mainTexture = defaultDecoArr[i] ;
		}
	}
}
