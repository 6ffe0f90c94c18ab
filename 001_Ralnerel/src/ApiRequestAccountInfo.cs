/*
 * Fetches the signed-in account's details and profile list using the stored account id and token.
 * Every reply with res 0 is saved in encrypted player prefs under LastAccountInfo. When the
 * request fails, that saved reply is parsed instead and the offline controller is started; with
 * nothing saved, a first-connection error popup is shown and parsing stops. The profile list
 * becomes a ProfileData array on the result, and the profile access flag may be turned on from the
 * profile count.
 */
using UnityEngine;

public class ApiRequestAccountInfo : BaseApiRequest
{
    /// <summary>
    /// Rebuilt on every Parsing call and handed to the result, so both refer to the same array.
    /// </summary>
    private ProfileData[] profileDataArray;

    public ApiRequestAccountInfo(BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.get.info");
        this.OnCallBackEvent += callBack;
        this.AddParameter();
    }

    public ApiRequestAccountInfo(BaseApiRequest.delegateCallBackEvent callBack,BaseApiRequest.delegateCallBackEvent callBack2)
    {
        this.SetUrl("https://api.learnapp.example/slp.user.account.get.info");
        this.OnCallBackEvent += callBack;
		this.OnCallBackEvent2 += callBack2;
        this.AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        
		AddFieldData ("account_id", PritevioPlatform.AccountManager.GetAccountId ());
        AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
    }

    public override void Parsing()
    {
        AccountInfoResultData accountInfoResultData = new AccountInfoResultData();
        this.resultData = accountInfoResultData;
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            if (EncryptedPlayerPrefs.HasKey("LastAccountInfo"))
            {
                nodeJ = SimpleJSON.JSONNode.Parse(EncryptedPlayerPrefs.GetString("LastAccountInfo"));
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();
            }

            else
            {
                Debug.Log("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
                return;
            }
        }
        else if (nodeJ["res"].Value == "0") // 온라인 결과 
        {
            EncryptedPlayerPrefs.SetString("LastAccountInfo", nodeJ.ToString());
        }

        PDebug.Log(nodeJ.ToString());

        // Read again from the JSON because after an offline fallback the base result still says
        // serverRequestFail while the cached reply says 0.
        string _res = nodeJ["res"].Value;
        accountInfoResultData.res = _res;

        // 결과 값이 이상하다면 return
        if (accountInfoResultData.res != "0")
            return;

        _res = nodeJ["email"].Value;
        accountInfoResultData.email = _res;

        _res = nodeJ["account_id"].Value;
        accountInfoResultData.accountId = _res;

        _res = nodeJ["access_token"].Value;
        accountInfoResultData.accessToken = _res;

        _res = nodeJ["is_allow_app"].Value;
        accountInfoResultData.isAllowApp = _res;

        _res = nodeJ["country"].Value;
        accountInfoResultData.country = _res;

        _res = nodeJ["cur_pf_id"].Value;
        accountInfoResultData.curPfId = _res;

        _res = nodeJ["star"].Value;
        accountInfoResultData.star = _res;

        _res = nodeJ["login_type"].Value;
        accountInfoResultData.loginType = _res;

        _res = nodeJ["pf_list"].Value;
        accountInfoResultData.pf_list = _res;


		PDebug.TalrerenLog(" pf_list.count :  "+nodeJ["pf_list"].Count);

        // 이곳에 Profile List 저장 
		this.profileDataArray = new ProfileData[nodeJ["pf_list"].Count];

		for (int i = 0; i < nodeJ["pf_list"].Count; i++) {


			this.profileDataArray [i] = new ProfileData ();

			this.profileDataArray [i].pf_id = nodeJ ["pf_list"] [i] ["pf_id"].Value;
			this.profileDataArray [i].name = nodeJ ["pf_list"] [i] ["name"].Value;
			this.profileDataArray [i].birthday = nodeJ ["pf_list"] [i] ["birthday"].Value;
			this.profileDataArray [i].gender = nodeJ ["pf_list"] [i] ["gender"].Value;
			this.profileDataArray [i].img_url = nodeJ ["pf_list"] [i] ["img_url"].Value;
			this.profileDataArray [i].img_th_url = nodeJ ["pf_list"] [i] ["img_th_url"].Value;
			this.profileDataArray [i].hidden = nodeJ ["pf_list"] [i] ["hidden"].Value;
			this.profileDataArray [i].limit_time = nodeJ["pf_list"] [i] ["limit_time"].Value;
		}


		accountInfoResultData.profileDataArray = this.profileDataArray;


		// The flag is only changed while it is still off, and it is only ever set to 1. Three or
		// more profiles set it. With fewer, a second entry named guest with birthday 2015-01-01
		// leaves it off and any other second entry sets it; fewer than two entries also leave it
		// off.
		if (!PritevioPlatform.GetAccountManager().GetProfileManager().ProfileAccess()) {
			
			//프로필이 게스트를 제외하고 2개 이상이면 
			if(nodeJ["pf_list"].Count >= 3)
			{
				PritevioPlatform.GetAccountManager().GetProfileManager().SetPlayerPrefsProfileAccess(1);
			}
			else if(nodeJ["pf_list"].Count < 2 || (nodeJ["pf_list"][1]["name"].Value=="guest" && nodeJ["pf_list"][1]["birthday"].Value == "2015-01-01")){
				PDebug.Log("profile access Guest check : default guest profile");

			}
			else { 
				PritevioPlatform.GetAccountManager().GetProfileManager().SetPlayerPrefsProfileAccess(1);
			}
		}
	}




}
