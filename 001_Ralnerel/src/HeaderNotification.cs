using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeaderNotification : MonoBehaviour {

	private enum TitleType {None = 0, MainGuest, MainMemberNonPlay, MainMemberUpdateReport, ParentMember};
	public enum TopBannerType {Main = 0, Parent};

	private TitleType bannerTitleType;

	//* 게스트 페이지, 체험판등에서 말풍선 노출
//	상시 떠있는것 계층
//	1. 어린이 정보 모달창
	//2. 부모님영역
	//3. main 풍선 
	//highest - > lowest
	//구조 모달 -> 부모영역이 있으면 노출 말자
	//배너 진입 조건	
	/*메인 배너 -> 게스트면 2탭4탭, 회원이면 2탭4탭 
*/
	public TopBanner ParentBanner;
	public TopBanner ChildBanner;
	
	public void CloseBanner()
	{
		ParentBanner.gameObject.SetActive(false);
		ChildBanner.gameObject.SetActive(false);

	}

	//모두 공유 가능한 배너 
	// 메인 배너 : 비회원, 회원 미플레이
	// 부모님 배너 : 회원

	public void InvokeBanner( TopBannerType bType)
	{

		CloseBanner();

		switch (bType) {
		case TopBannerType.Main:

			if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
			{
				 StartCoroutine("ShowBanner", TitleType.MainGuest );
			}
			else
			{
				  StartCoroutine("ShowBanner", TitleType.MainMemberNonPlay );
			}

			break;
		case TopBannerType.Parent:

			if (Linker.main.gameObject.activeSelf
				&& PritevioPlatform.GetAccountManager().IsGuestIdMember() == false
				&& PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount() > 1){ 
				StartCoroutine("ShowBanner", TitleType.ParentMember);
			}
		        break;
		}

	}



	IEnumerator ShowBanner ( TitleType tType)
	{
		bannerTitleType = tType;
		yield return 	new WaitForSeconds(1.0f);

		int ranNum = 0;
		switch (bannerTitleType) {
		case TitleType.MainGuest:

			//예외처리 넣어줌 , 회원과 비회원이 적용 명칭이 다름
			//메인 2, 상세 1 개, 비회원 2개 1개
			ranNum = Random.Range(0, 3) % 3;
			
			switch(ranNum)
			{
			case 0: ParentBanner.gameObject.SetActive(true);  ParentBanner.SetTitle("Bub_mom_msg1");
				break;
			case 1: ParentBanner.gameObject.SetActive(true);  ParentBanner.SetTitle("Bub_mom_msg2");
				break;
			
			case 2: ChildBanner.gameObject.SetActive(true);  ChildBanner.SetTitle("Bub_profile_msg1");
				break;
			}
			break;
		case TitleType.MainMemberNonPlay:
			ParentBanner.gameObject.SetActive(true);  ParentBanner.SetTitle("Bub_mom_msg3");

			break;
		case TitleType.MainMemberUpdateReport:
			ParentBanner.gameObject.SetActive(true);  ParentBanner.SetTitle("Bub_mom_msg4");

			break;
		case TitleType.ParentMember:

			ChildBanner.gameObject.SetActive(true);  ChildBanner.SetTitle("Bub_profile_msg2");

			break;
		}
		bannerTitleType = TitleType.None;

	}


	//ParentController PopupTouch와 기능 중복 제거
	public void HideStrongAction()
	{
		ParentBanner.gameObject.SetActive(false);
		ChildBanner.gameObject.SetActive(false);
	}
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (ParentBanner.gameObject.activeSelf ||
		    ChildBanner.gameObject.activeSelf)
		{
			if (Input.GetMouseButtonDown(0) ||
			    Input.touchCount > 0)
			{
				HideStrongAction();
			}
		}
	}


}
