/*
 * Runs the same guest sign-up agreement as a terms popup, with an optional app-push checkbox and
 * an all-pass checkbox that sets every box at once. Only the boxes in checkBoxArray gate the
 * confirm button; the push box only decides the push agreement sent to the native layer before the
 * account is created. After the create request, success or the existing-account code leads to a
 * guest login and then to the account_info flow, and any other failure reopens the popup.
 */
using UnityEngine;

/*
 * 정책 제안 팝업                                    
 * 
 * 버튼 2종 
 * 1. 체크박스 확인 - 체크박스 DeselectCheck()                            
 * 2. 확인 버튼 - 비활성화                                                                                               
 */

public class UsageAgreementPushAllow : MonoBehaviour {

    public string guestId = null;
    public UISprite btnConfirm;
    public GameObject[] checkBoxArray;

    /// <summary>
    /// This box is kept outside checkBoxArray, so leaving it unchecked never blocks confirmation.
    /// </summary>
    public CheckBoxController checkBoxAppPush;
    /// <summary>
    /// This box reflects only the last all-pass toggle; taps on single boxes do not update it.
    /// </summary>
    public CheckBoxController checkBoxAllPass;

    void OnEnable()
    {
        // Turns on input for the system UI cameras and sets the static flag that UICameraSetActive
        // checks to false.
        PlatformUiCamera.Instance.SystemUICameraSetActive(true, false);

        for (int i = 0; i < checkBoxArray.Length; ++i)
        {
            checkBoxArray[i].GetComponent<CheckBoxController>().DeselectCheck();
        }

        // These two boxes are cleared too, so a reopened popup starts with every box unchecked.
        checkBoxAppPush.DeselectCheck();
        checkBoxAllPass.DeselectCheck();
        CheckConfirm();
    }

    public void ShowPopup()
    {
        gameObject.SetActive(true);
    }

    public void ClosePopup()
    {
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
        this.gameObject.SetActive(false);
    }

    public void QuitApp()
    {
        ClosePopup();
        Application.Quit();
    }

    #region 커튼버튼 공통 함수
    public void SetCheckBox(GameObject obj)
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        obj.GetComponent<CheckBoxController>().ChangeCheckBox();

        CheckConfirm();
    }
    #endregion

    // 모든 체크가 True일 때 확인 버튼 색 변경 표시
    bool CheckConfirm()
    {
        // Adds one per checked box and subtracts one per unchecked box, so count reaches the array
        // length only when all are checked; 4 boxes with one unchecked give 2. An empty array
        // counts as confirmed.
        int count = 0;

        for (int i = 0; i < checkBoxArray.Length; i++)
        {
            if (checkBoxArray[i].GetComponent<CheckBoxController>().bChecked)
            {
                count++;
            }
            else
            {
                count--;
            }
        }

        if (count == checkBoxArray.Length)
        {
            btnConfirm.color = OBBEVOColor.iconColor03;
            return true;
        }


        btnConfirm.color = OBBEVOColor.normalColor;
        return false;
    }


    // 확인 버튼 하위 클릭 메소드
    public void SelectConfirm()
    {
        // 체크 확인
        if (CheckConfirm())
        {
            ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

            //인터넷 연결 상태 체크 후 진행
            if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
            {
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            }
            else
            {
                //앱 푸시 설정
                AppPushUsageAgreement();

                //게스트 로그인으로 가입 처리
                string key = Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetUDID() + guestId;
                string guestID = key + "@guest.com";
                string guestPw = "pw_" + Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetUDID() + guestId;

                // By this point the push choice has already been sent to the native layer, whether
                // or not account creation succeeds.
                PritevioPlatform.GetAccountManager().GetAccountController().NotPasswordLenCheckAccountCreate(guestID, guestPw, "slp", AccountCreateResult);
                // The popup is gone while the request runs, and AccountCreateResult shows it again
                // on a failure it does not recognize.
                this.gameObject.SetActive(false);
            }
        }       
    }

    public void SelectTerms()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.term);
    }

    public void SelectPrivacy()
    {
        WebviewPlugin.Load(OBBEVOServiceClient.Web.privacy);
    }

    void Start()
    {
        CheckConfirm();
    }

    void AppPushUsageAgreement()
    {
        if (checkBoxAppPush.bChecked)
        {
            PDebug.Log("AppPushUsageAgreement : " + true);

            PritevioPlatform.GetAppManager().GetAppPushController().SetNativeAppPushAgree(true);
        }
        else
        {
            PDebug.Log("AppPushUsageAgreement : " + false);
            
            PritevioPlatform.GetAppManager().GetAppPushController().SetNativeAppPushAgree(false);
        }
    }

    public void OnAllPassUsageAgreement()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        // The all-pass box toggles first, and its new state is then passed to every required box
        // and to the push box. Toggling it on checks them all and enables confirm.
        checkBoxAllPass.ChangeCheckBox();

        bool bChecked = checkBoxAllPass.bChecked;

        for (int i = 0; i < checkBoxArray.Length; ++i)
        {
            checkBoxArray[i].GetComponent<CheckBoxController>().ChangeCheckBox(bChecked);
        }

        checkBoxAppPush.ChangeCheckBox(bChecked);
       
        CheckConfirm();
    }

    void AccountCreateResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            TapjoyLog.AccountCreate("slp");
            AccountLogin();
        }
        else if (pResult.res == "-200001")
        {
            //이미 가입된 유저입니다.
            AccountLogin();
        }
        else
        {
            ShowPopup();
        }
    }

    void FuncCallbackdummy()
    {
    }

    void AccountLogin()
    {
        // This must match the id and password built in SelectConfirm, so that login reaches the
        // created account.
        string key = Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetUDID() + guestId + "@guest.com";
        string guestPw = "pw_" + Ralnerel.RalnerelApplicationContext.GetConext().GetAccountManager().GetUDID() + guestId;

        PritevioPlatform.GetAccountManager().GetAccountController().GuestAccountLogin(key, guestPw, "slp", AccountLoginResult);
    }

    void AccountLoginResult(ApiResultData pResult)
    {
        if (pResult.Success())
        {
            //Flow 진행
            PritevioPlatform.GetFlowController().NextFlow(FlowName.account_info);
        }
        else
        {
            //실패시 로그아웃 처리
            PritevioPlatform.GetAccountManager().LogoutAccount();
        }
    }

}
