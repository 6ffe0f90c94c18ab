/*
 * Builds display-ready CouponCardData objects from the raw CouponData list. SetCouponData supplies
 * that list, and SetupCouponCardData then clears and refills couponCardDataList in place, so
 * callers already holding ListCouponCardData see the new cards. For each coupon it joins the
 * skin's UI data from CouponUIDataController with the in-app product from the product table. It
 * reads the first skin parameter as skinImageType and fills the fields that type needs.
 * Unrecognised types switch to the "default" skin, and some types drop a coupon whose product has
 * no episodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponManager : MonoBehaviour {
	/** 파라미터 존재 유무 Dictionary */
	private static Dictionary<string, int> paramExistDictionary ;
	
	/** 쿠폰 리스트 */
	private List<CouponData> couponDataList = new List<CouponData>() ;
	
	/// <summary>
	/// SetupCouponCardData clears and refills this same instance and never replaces it, so
	/// references handed out through ListCouponCardData stay valid.
	/// </summary>
	private List<CouponCardData> couponCardDataList = new List<CouponCardData>() ;
	
	public List<CouponData> ListCouponData {
		get { return couponDataList ; }
	}
	
	public List<CouponCardData> ListCouponCardData {
		get { return couponCardDataList ; }
	}
	
	public void SetCouponData(List<CouponData> list) {
		couponDataList = list ;
	}
	
	/** 쿠폰 리스트에서 데이터를 모두 얻어와 코드를 실행한다. */
	public void SetupCouponCardData() {
		CouponUIDataController couponUIDataController = PritevioPlatform.GetTableData().GetCouponUIDataController() ;
		
		// The list is cleared rather than replaced because PageCoupon takes the list reference
		// before calling this method.
		couponCardDataList.Clear() ;
		for(int i=0; i < couponDataList.Count; i++) {
			CouponCardData couponCardData = new CouponCardData() ;
			couponCardData.couponData = couponDataList[i] ;
			// An unknown skinId returns a CouponUIData with an empty skinId and empty lists, so
			// skinImageType below stays empty and the default case applies.
			couponCardData.couponUIData = couponUIDataController.GetCouponUIData(couponDataList[i].skinId) ;
			couponCardData.couponTitle = couponDataList[i].couponTitle ;
			couponCardData.skinId = couponCardData.couponUIData.skinId ;
			couponCardData.productData = PritevioPlatform.GetTableData().GetProductDataController().GetInAppProduct(couponCardData.couponData.productId) ;
			// A coupon with no matching product is marked defaultType. The type cases below then
			// skip product fields, and CouponImageUI and CouponTicketUI show their fallbacks.
			if(couponCardData.productData == null) {
				couponCardData.defaultType = true ;
			}
			couponCardData.appId = couponCardData.couponData.appId ;
			couponCardData.startDate = couponCardData.couponData.startDate ;
			couponCardData.endDate = couponCardData.couponData.endDate ;
			couponCardData.specialCode = couponCardData.couponData.specialCode ;
			
			
			string skinImageType = string.Empty ;
			if(couponCardData.couponUIData.listParm.Count != 0)
				skinImageType = couponCardData.couponUIData.listParm[0] ;
			
			couponCardData.skinImageType = skinImageType;
			couponCardData.couponTextTitle = couponCardData.couponUIData.listTextTitle.ToArray() ;
			
			// The first parameter picks the type and later parameters carry values for it. For
			// example, listParm ["pass", "Title", "0"] on a card with a product sets
			// ticketImageTitle to "Title" and ticketImageType to "0".
			switch(skinImageType) {
			case "pass":		// 임시가데이터 입장권 타입 파라미터 (1개)
				if(!couponCardData.defaultType) {
					if(couponCardData.couponUIData.listParm.Count >= 3) {
						couponCardData.ticketImageTitle = couponCardData.couponUIData.listParm[1] ;
						couponCardData.ticketImageType = couponCardData.couponUIData.listParm[2] ;
					}
				}
				break ;
			case "epall":		// 에피소드 전체 > string ID 파라미터 (1개)
				if(couponCardData.couponUIData.listParm.Count >= 2) {
					couponCardData.episodeAllBoxCenterTitleString = couponCardData.couponUIData.listParm[1] ;
				}
				break ;
			case "ep":			// 에피소드 1개짜리	> 에피소드 ID 파라미터 (1개)
				if(!couponCardData.defaultType) {
					// continue skips the Add at the end of the loop, so a coupon whose product has
					// no episodes is left out of the list entirely.
					if(couponCardData.productData.episodeIdBundle.Length == 0) { continue ; }
					couponCardData.epId = couponCardData.productData.episodeIdBundle[0] ;
				}
				break ;
			case "eps":			// 에피소드 2개짜리	> 에피소드 ID 파라미터 (2개
				if(!couponCardData.defaultType) {
					couponCardData.epIdBundle = couponCardData.productData.episodeIdBundle ;
				}
				break ;
			case "Ca":			// 캐릭터 1개짜리(아이템)	> 캐릭터 ID 파라미터 (1개)
				if(!couponCardData.defaultType) {
					
				}
				break ;
			case "Cas":			// 캐릭터 2개짜리(아이템)	> 캐릭터 ID 파라미터 (2개)
				if(!couponCardData.defaultType) {
					
				}
				break ;
			case "step":			// 스텝 1개짜리 > 스텝 ID 파라미터 (1개)
				if(!couponCardData.defaultType) {
					if(couponCardData.productData.episodeIdBundle.Length != 0) {
						couponCardData.stepId = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(couponCardData.productData.episodeIdBundle[0]) ;
					} else {
						continue ;
					}
				}
				break ;
			case "steps":			// 스텝 2개짜리 > 스텝 ID 파라미터 (2개)
				if(!couponCardData.defaultType) {
					// Each episode id maps to one step id at the same position. For example, three
					// episodes give a three-entry stepIdBundle, of which CouponImageUI uses the
					// first two.
					if(couponCardData.productData.episodeIdBundle.Length == 0) { continue ; }
					int Length = couponCardData.productData.episodeIdBundle.Length ;
					couponCardData.stepIdBundle = new string[Length] ;
					for(int j=0; j < Length; j++) {
						couponCardData.stepIdBundle[j] = PritevioPlatform.GetTableData().GetSequenceDataController().GetStepIdAtEpisodeId(couponCardData.productData.episodeIdBundle[j]) ;
					}
				}
				break ;
			case "obbevoLv":		// 에피소드 약국 대화 포인트 > string Id 파라미터 (1개)
				if(!couponCardData.defaultType) {
					if(couponCardData.couponUIData.listParm.Count >= 2) {
						couponCardData.episodeAllBoxCenterTitleString = couponCardData.couponUIData.listParm[1] ;
					}
				}
				break ;
			default :
				// Any other type, including empty, forces defaultType and swaps couponUIData and
				// couponTextTitle to the "default" skin. skinId keeps the value set earlier in the
				// loop.
				couponCardData.defaultType = true ;
				couponCardData.couponUIData = couponUIDataController.GetCouponUIData("default") ;
				couponCardData.couponTextTitle = couponCardData.couponUIData.listTextTitle.ToArray() ;
				break ;
			}
			
			couponCardDataList.Add(couponCardData) ;
		}
	}
}
