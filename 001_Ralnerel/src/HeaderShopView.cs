/*
 * Shows the remaining pass period in the header and marks the shop button with a pulsing badge. It
 * refreshes on enable and on OnChangeShopValue. The remaining-day string from the buy history
 * drives both the label and the badge. A tap goes through the kids lock unless the parent modal is
 * open, then closes all popups and opens the shop modal. isKidsLock keeps the analytics event to
 * one send per tap.
 */
using UnityEngine;

public class HeaderShopView : MonoBehaviour
{
	public delegate void delegateCallBack();

	public delegateCallBack finishKidsLock;

	private bool isKidsLock = false;
	
	private void Awake()
	{
		Messenger.AddListener("OnChangeShopValue", RefreshView);
	}

	public UILabel mainText;
	public UnityEngine.GameObject newIcon;
	public UILabel newIconLabel;

	private void OnEnable() {
		isKidsLock = false;
		RefreshView();
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("OnChangeShopValue", RefreshView);
	}

	public void RefreshView()
	{
		string strDday = PritevioPlatform.BuyManager.BuyHistoryController.GetRemainDay ();

		// The two special tokens are shown as localized text and "0" shows today. Any other value
		// is put in place of [p0], so "5" gives the Pass_dday text with 5 in it.
		if (strDday.Equals("Pass_lifetime") || strDday.Equals("Pass_upgrade"))
		{
			mainText.text = PritevioPlatform.GetLocalizeManager().ReturnId(strDday);
		}
		else if (strDday.Equals("0"))
		{
			mainText.text = PritevioPlatform.GetLocalizeManager().ReturnId("today");
		}
		else
		{
			string strAdd = PritevioPlatform.GetLocalizeManager().ReturnId("Pass_dday");
			mainText.text = strAdd.Replace("[p0]", strDday);
		}

		CheckShopNotice(strDday);
	}


	public void OnSelectShopKidsLock( delegateCallBack finishKidsLock = null )
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		PageModalComponent pageModal  = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Parent");

		if (pageModal.gameObject.activeSelf )
		{
			OnSelectShop ();
		}
		else
		{
			isKidsLock = true;
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.pass, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 패스 BUTTON
			new CommandOpenKidsLock(
				(bool a) => 
				{
					OnSelectShop();
					if (finishKidsLock != null) {
						finishKidsLock.Invoke();
					}
				}			
				).Execute();//키즈락 오픈, 콜백 전달 - OnSelectShop함수 호출
            GASendLog.SendScreen("unlock_upgrade", "", "", "", "", "", "", "");
		}
	}

	public void OnSelectShop()
	{
		if (isKidsLock) {
			isKidsLock = false;
		} else {
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.pass, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 패스 BUTTON
		}
		PritevioPlatform.GetPopupManager().GetPopupPageController().AllPopupClose();	//전체팝업닫고 패스페이지 오픈
		PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.OverTop);
	}

	private void CheckShopNotice(string strDday)
	{
        // With no icon wired there is no badge to update, so the refresh ends after the label.
        if(newIcon == null)
        {
            return;
        }

		// Pass_upgrade shows the sale badge, a day count of 3 or less shows "!", and Pass_lifetime
		// hides the icon. A count above 3 leaves the icon as it was.
		if (strDday.Equals("Pass_upgrade"))
		{
            newIconLabel.text = PritevioPlatform.GetLocalizeManager().ReturnId("sale");
            newIcon.SetActive(true);
			LoopScaleAction();
		}
		else if(!strDday.Equals("Pass_lifetime"))
		{
			// Any string other than the two tokens reaches int.Parse, which throws on non-numeric
			// text.
			int day = int.Parse(strDday);

			if(day <= 3)
			{
                newIconLabel.text = "!";
				newIcon.SetActive(true);
				LoopScaleAction();
			}
		}
		else
		{
			newIcon.SetActive(false);
		}
	}

	private void LoopScaleAction()
    {
        iTween.ScaleTo(newIcon, iTween.Hash("scale", Vector3.one*0.7f, "time", 0.6f, "easetype", iTween.EaseType.linear, "looptype",
                                                iTween.LoopType.pingPong, "onstart", "DefaultScaleObject", "onstarttarget", gameObject));
    }
}
