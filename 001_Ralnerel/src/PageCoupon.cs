/*
 * Modal page that lists the user's coupons in an NGUI wrap-based scroll view. ShowView resets the
 * close flag and calls Setup, which rebuilds the card data through CouponManager. RefreshView then
 * shows the empty-state object or lays out the wrap children, and OnInitializeItem refills
 * children as the wrap recycles them. Closing through the close button reopens the shop modal, and
 * the add-coupon button either asks a guest to join or opens the add-coupon popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageCoupon : RalnerelPageModalView {
	public UIScrollView scrollView ;
	public UIWrapContent wrap ;
	public GameObject emptyData ;
	public int viewItemCount ;
	public int nWrapChildrenCount;
	
	/// <summary>
	/// Only OnClickCloseButton sets this flag, so a CloseView call from elsewhere, such as
	/// CallBackJoin, does not return to the shop.
	/// </summary>
	private bool userInputCloseButton ;
	
	private List<CouponCardData> listCouponCardData = new List<CouponCardData>() ;
	
	/** 3개부터 뷰포트에서 프레임 움직임 유무 설정 */
	public int addButtonDefaultCount = 3 ;
	
	public override void ShowView() {
		base.ShowView();
		userInputCloseButton = false ;
		Setup() ;
	}

	public void OnClickCloseButton() {
		userInputCloseButton = true ;
	}

	public override void CloseView() {
		base.CloseView() ;
		
		if(userInputCloseButton) {
			PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.SingleTop) ;
		}
	}

	public override void RefreshView() {
		base.RefreshView();
		
		if(listCouponCardData.Count == 0) {
			emptyData.SetActive(true) ;
			scrollView.gameObject.SetActive(false) ;
		} else {
			emptyData.SetActive(false) ;
			scrollView.gameObject.SetActive(true) ;
			SetUIScrollView() ;
		}
	}
	
	public void Setup() {
		
		// 쿠폰 리스트를 가져온다.
		listCouponCardData = PritevioPlatform.GetCouponManager().ListCouponCardData;
		// 리스트로 저장 된 쿠폰 카드 정보로 설정한다.
		PritevioPlatform.GetCouponManager().SetupCouponCardData() ;
		
		BaseCouponPage() ;
	}
	
	private void BaseCouponPage() {
		if(listCouponCardData.Count == 0) {
			emptyData.SetActive(true) ;
		} else {
			emptyData.SetActive(false) ;
		}
	}
	
	private void SetUIScrollView() {
		wrap.minIndex = 0 ;
		viewItemCount = 4 ;
		int nCouponCount = listCouponCardData.Count ;
		
		/**
		 * 뷰포인트에 보여줄 쿠폰개수
		 */
		if(nCouponCount <= viewItemCount) {					// <= 4(viewItemCount)
			wrap.maxIndex = viewItemCount - 1 ;				// 4 - 1								= 3		- 다른 값 설정 금지
			// 쿠폰의 버튼 보여주니 실제 생성된 Wrap 자식 개수
			nWrapChildrenCount = viewItemCount - (viewItemCount - listCouponCardData.Count) ;
		} else if(nCouponCount >= wrap.transform.childCount) {		// >= 'Wrap'의 자식 개수
			wrap.maxIndex = nCouponCount - 1 ;
			nWrapChildrenCount = wrap.transform.childCount ;
		} else {											// 4 < 쿠폰 개수,  쿠폰 개수 < Wrap 자식 개수
			wrap.maxIndex = nCouponCount - 1 ;
			nWrapChildrenCount = nCouponCount ;
		}
		
		// UIScrollView의 ContentPivot 변경 : 쿠폰 3장 이하 > Center
		// 쿠폰 3장 초과 > TopLeft
		if(nWrapChildrenCount <= addButtonDefaultCount) {
			scrollView.contentPivot = UIWidget.Pivot.Center ;
		} else {
			scrollView.contentPivot = UIWidget.Pivot.TopLeft ;
		}
		
		// Children after the filled ones but below addButtonDefaultCount become add-coupon
		// buttons. For example, 1 coupon with 4 children gives one card at 0, add buttons at 1 and
		// 2, and child 3 is not activated here.
		for(int i=0;i<wrap.transform.childCount;i++) {
			CouponCardUI cCUI = wrap.transform.GetChild(i).GetComponent<CouponCardUI>() ;
			cCUI.ObjectVisible(false) ;
			if(i < nWrapChildrenCount) {
				cCUI.Setup(listCouponCardData[i]) ;
				cCUI.gameObject.SetActive(true) ;
				cCUI.UIRefresh() ;
			} else if(i < addButtonDefaultCount) {
				cCUI.gameObject.SetActive(true) ;
				cCUI.UIRefreshAddButton() ;
			}
		}
		
		// The callback is assigned after the first fill; from then on the wrap passes realIndex as
		// it recycles children, and indices past the end of the list are left unchanged.
		wrap.onInitializeItem = OnInitializeItem ;
		if(gameObject.activeSelf) {
			// StartCoroutine needs an active object. The short wait delays the alphabetical child
			// sort and the scroll position reset until after the layout above.
			StartCoroutine(ResetScrollview()) ;
		}
	}
	
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
		int i = realIndex;
		if(i < listCouponCardData.Count){
			go.GetComponent<CouponCardUI>().Setup(listCouponCardData[i]) ;
			go.GetComponent<CouponCardUI>().UIRefresh();
		}
	}
	
	private IEnumerator ResetScrollview() {
		yield return new WaitForSeconds(0.01f) ;
		wrap.SortAlphabetically() ;
		scrollView.ResetPosition() ;
	}
	
	public void OnClickAddCoupon() {
		// 회원가입유도, 쿠폰세팅화면으로 이동
		if(PritevioPlatform.GetAccountManager().IsGuestIdMember()) {
			CouponStringTableController ctc = PritevioPlatform.GetTableData().GetCouponStringTableController() ;
			string content = ctc.ReturnId("C_Alert_joinfirst") ;
			string buttonOne = ctc.ReturnId("C_Btn_later") ;
			string buttonTwo = ctc.ReturnId("C_Btn_join") ;
			PritevioPlatform.GetRalnerelPopupManager().RalnerelAlertController.Show(content, buttonOne, buttonTwo, null, CallBackJoin) ;
		} else {
			PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Show("Popup_AddCoupon", false).RefreshView() ;
		}
	}
	
	private void CallBackFunc() {
		
	}
	
	private void CallBackJoin() {
		CloseView() ;
		PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup() ;
	}
}
