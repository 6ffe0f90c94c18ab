/*
 * Shows account information. Each show re-renders the labels, sign-in icons and buttons from the
 * account manager's state. With no login record it shows the guest texts and "Plz Join". A
 * guest-ID member gets the guest texts with the stored email. Any other member gets the member
 * texts and the icon for its sign-path type. The guest and member buttons are always set to
 * opposite states, and the buttons here either log out or open member join.
 */
using UnityEngine;

public class PopupLoginInfo : PopupComponent
{
    public UILabel lableID;
    public GameObject imgSlp;
    public GameObject imgFaceBook;
    public GameObject imgGoogle;
    public UILabel labelTitle;
    public UILabel labelBody;
    public GameObject GuestButton;
    public GameObject MemberButton;

	public override void ShowPopup()
	{
		base.ShowPopup();
		ResetView();
	}
	
	public override void HidePopup()
	{
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup();
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
	}
	
	/// <summary>
	/// Delegates to RefreshView, so a show and an explicit refresh render the same way.
	/// </summary>
	public void ResetView()
	{
		RefreshView();
	}
	
	public void RefreshView()
	{
		PopupAnimationController.PageAnimation(gameObject, 0.0f);
		
		// The login record is tested first; the guest-ID check happens only inside a recorded
		// login.
		if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord())
		{
			//UT, GA - Email
			lableID.text = PritevioPlatform.GetAccountManager().GetEmail();
			
			
			if(PritevioPlatform.GetAccountManager().IsGuestIdMember())
			{
				//guest id invliad
				labelTitle.text = PritevioPlatform.GetLocalizeManager().ReturnId("Page_guestinfo");    // Create ID
				labelBody.text = PritevioPlatform.GetLocalizeManager().ReturnId("Loginfo__guest_msg");       //다이아몬드를 구매하시려면 회원가입을 해주세요. 회원가입을 하시면 기존 구현 된 정보를 2014년 10월 1일 이후에도 보실 수 있습니다. 
				imgSlp.SetActive(false);
				imgGoogle.SetActive(false);
				imgFaceBook.SetActive(false);
				GuestButton.SetActive(true);
				MemberButton.SetActive(false);	
				
				GASendLog.SendScreen("information_guest");
			}
			else
			{
				//guest id valid
				labelTitle.text =   PritevioPlatform.GetLocalizeManager().ReturnId("Page_loginfo");         //로그인 정보
				labelBody.text = PritevioPlatform.GetLocalizeManager().ReturnId("Loginfo_msg");          //다이아몬드를 구매하시려면 회원아이디로 로그인 해주세요. 회원아이디로 로그인을 하시면 기존 구매한 다이아몬드가 충전 됩니다. 
				
				string signPathType = PritevioPlatform.GetAccountManager().GetSignPathType();
				// For a sign-path value other than these three, no case matches and the three
				// icons keep whatever active state they already had.
				switch(signPathType)
				{
				case "slp":
					imgSlp.SetActive(true);
					imgGoogle.SetActive(false);
					imgFaceBook.SetActive(false);
					break;
				case "google":
					imgSlp.SetActive(false);
					imgGoogle.SetActive(true);
					imgFaceBook.SetActive(false);
					break;
				case "facebook":
					imgSlp.SetActive(false);
					imgGoogle.SetActive(false);
					imgFaceBook.SetActive(true);
					break;
				}
				GuestButton.SetActive(false);
				MemberButton.SetActive(true);
				
				// A screen log is sent only in the two logged-in branches; the no-record branch
				// sends none.
				GASendLog.SendScreen("information_login");
			}			
		}
		else
		{
			//UT, GA - Guset
			lableID.text = "Plz Join";
			labelTitle.text = PritevioPlatform.GetLocalizeManager().ReturnId("Page_guestinfo");
			labelBody.text = PritevioPlatform.GetLocalizeManager().ReturnId("Loginfo__guest_msg");
			imgSlp.SetActive(false);
			imgGoogle.SetActive(false);
			imgFaceBook.SetActive(false);
			GuestButton.SetActive(true);
			MemberButton.SetActive(false);
		}
	}	

    /// <summary>
    /// Sends the logout event and sound, then logs out. This popup does not refresh its own view
    /// here.
    /// </summary>
    public void SelectLogout()
    {
        GASendLog.SendEvent(GATYPE.EVENT.LABEL.logout);

        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        PritevioPlatform.GetAccountManager().LogoutAccount();
    }

    public void SelectMember() {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		PritevioPlatform.GetQuickPopupManager().MemberJoinShowPopup();
		
		GASendLog.SendEvent(GATYPE.EVENT.LABEL.signup);
    }

    private void Start() {
    }
}
