/*
 * Drives the top-left header buttons. It swaps between a parent button and a back button, and
 * between the main and report back buttons, and it opens the profile or parent page modals. Child
 * views join stackObj through StackCloseObj and leave through PopCloseObj. While that list is
 * non-empty the header shows the back button, and emptying it restores the parent button.
 * OnSelectParent either closes the top stacked view or, behind the kids lock, opens the parent
 * modal, and several actions run in short-delay coroutines started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeaderController : MonoBehaviour
{
	public UISprite topLeftButton_Parent;
	public UISprite topLeftButton_Back;
	public GateKeeperComponent parentGateKeeper;

	public GameObject mainBackButton;
	public GameObject reportBackButton;
	/// <summary>
	/// Background color index saved when the parent modal opens, so CloseView can restore it later.
	/// </summary>
	private int colorIndex;

	//자식기준으로 최고 위치컴포넌트 배치(stack구조) 
	public List<GameObject> stackObj = new List<GameObject>();

	void Awake()
	{
		// Starting with an empty stack puts the header in parent-button mode and broadcasts
		// OnShowMain.
		stackObj.Clear();
		ChangeToParentButton();

	}

	private void OnClosedPage()
	{
	}

	private void OnDestroy()
	{
	}


	//login => change
	public void OnSelectChildKidsLockPopup()
	{
	    GASendLog.SendEvent(GATYPE.EVENT.LABEL.profile, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 메인 BUTTON   
		OnSelectChild();
	}

	public void OnSelectChild()
	{
		StartCoroutine("PageModalShowProfileCoroutine");
	}

	IEnumerator PageModalShowProfileCoroutine()
	{
		yield return new WaitForSeconds(0.1f);

		// Zero edits the first stored profile, which assumes the bundle has at least one entry;
		// any other value opens the profile selection modal.
		int profileAccess = PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayerPrefsProfileAccess();		
		if(profileAccess == 0)	//Profile_Child_CreatePage
		{			
			ProfileData[] profileBundleArray = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();
			PopupProfileModify editPageModal = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("Popup0_Profile_Child_Modify") as PopupProfileModify;
			editPageModal.SetTargetProfileData( profileBundleArray[0],0);
			//이 방식은 기존 팝업 재사용이라 data setting이 active on이후 이루어진다. 그래서 onEnable데이터 초기화 이펙트 초기화
			PageModalController.Show("Popup0_Profile_Child_Modify", PageModalController.PageFlag.OverTop);
		}
		else
		{
			PageModalController.Show("PageModal_Profile_Select", PageModalController.PageFlag.OverTop);
		}
	}


	public void OnSelectParentKidsLockPopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.parent, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 메인 BUTTON
		// The kids-lock result flag is ignored, so any callback from the popup goes on to
		// OnSelectParent.
		new CommandOpenKidsLock(
			(bool a) =>
			{
				OnSelectParent();
			}
		).Execute();//키즈락 오픈, 콜백 전달 - OnSelectParent함수 호출
        GASendLog.SendScreen("unlock_parent", "", "", "", "", "", "", "");
	}

	public void OnSelectParent()
	{
		// A non-empty stack means a child view is open, so the button acts as back and sends
		// CloseView to the most recently stacked one.
		if (stackObj.Count > 0)
		{
			stackObj[stackObj.Count - 1].SendMessage("CloseView");
			ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		}
		else if (topLeftButton_Parent.gameObject.activeSelf)
		{
			// Reached only in parent-button mode: opens the parent modal, switches to the report
			// back button, and saves the current background index before tinting with color 2.
			PageModalController.Show("PageModal_Parent", PageModalController.PageFlag.SingleTop);
			ChangeToReportBackButton();
			colorIndex = Linker.mainBg.currentIndex;
			Linker.mainBg.ChangeBgColor(2);

			// 게스트 신분이면 가입 팝업창 노출한다.
			if (PritevioPlatform.GetAccountManager().IsGuestIdMember())
			{
				StartCoroutine("MemberJoinCoroutine");
			}
		}
	}


	private IEnumerator PageModalShowCoroutine()
	{
		yield return new WaitForSeconds(0.1f);

		PageModalController.Show("PageModal_Parent", PageModalController.PageFlag.SingleTop);
	}

	IEnumerator MemberJoinCoroutine()
	{
		yield return new WaitForSeconds(1.0f);

		PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
	}

	public void ChangeToParentButton()
	{
		Messenger.Broadcast("OnShowMain");

		mainBackButton.SetActive(true);
		reportBackButton.SetActive(false);

		topLeftButton_Parent.gameObject.SetActive(true);
		topLeftButton_Back.gameObject.SetActive(false);

	}

	void ChangeToBackButton()
	{
		Messenger.Broadcast("OnShowParent");
		topLeftButton_Parent.gameObject.SetActive(false);
		topLeftButton_Back.gameObject.SetActive(true);
	}

	public void CloseView()
	{
		// Restores the background color saved by OnSelectParent before the modal closes.
		Linker.mainBg.ChangeBgColor(colorIndex);

		Linker.headerController.PopCloseObj(gameObject);
		StartCoroutine("PageModalCloseCoroutine");
	}

	private IEnumerator PageModalCloseCoroutine()
	{
		yield return new WaitForSeconds(0.1f);

		PageModalController.CloseCurrentPageModal();

	}

	
	#region Header Child Button stack

	//자식버튼 생성될때마다 스택에 계속해서 쌓는다.
	public void StackCloseObj(GameObject obj) {
		// Removes any earlier entry for the same object, so registering it again moves it to the
		// top instead of adding it twice.
		for (int i = 0; i < stackObj.Count; i++)
		{
			if (stackObj[i].Equals(obj))
			{
				stackObj.RemoveAt(i);
			}
		}
		stackObj.Add(obj);
		ChangeToBackButton();
	}

	//자식버튼 닫힐때마다 스택에 넣었던 자식버튼을 뺀다. 
	public void PopCloseObj(GameObject obj)
	{
		for (int i = 0; i < stackObj.Count; i++)
		{
			if (stackObj[i].Equals(obj))
			{
				stackObj.RemoveAt(i);
			}
		}

		// Only when the last child leaves does the header go back to the parent button and the
		// main back button.
		if (stackObj.Count <= 0) {
			ChangeToParentButton();
		}
	}
	#endregion

	public void OnReportBackButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		PritevioPlatform.GetPageSelector().GetReportPageHistoryController().OnReportMenuBackButton();
	}

	void ChangeToReportBackButton()
	{
		mainBackButton.SetActive(false);
		reportBackButton.SetActive(true);
	}
}
