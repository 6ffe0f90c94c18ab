using Ralnerel.Util;
using UnityEngine;
using Ralnerel;

public class LoginCheckFlow : IPlatformFlow
{
	RalnerelAccount ralnerelAccount;

	#region IPlatformFlow implementation

	public void FlowStart ()
	{
		if(PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == true)
		{
			FlowEnd(FlowName.account_info);
			return;
		}

		//제일처음 흐름
		if(SystemGlobal.lockRalnerelAutoLogin == true)
		{
			//RALNEREL 자동로그인 잠금. 
			FlowEnd(FlowName.popup_usage_agreement); //이용약관 체크 UI 팝업창
			return;
		}

		RalnerelAccountManager accountManager = RalnerelApplicationContext.GetConext().GetAccountManager();
		RalnerelAccount recentlyAcc = accountManager.GetRecentlyUsedAccount();

		//004 자동 로그인
		if(string.IsNullOrEmpty(recentlyAcc.id) == false)
		{
			//Token 만료된 SNS계정인지 확인.
			if(RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess() == false)
			{
				FlowEnd(FlowName.popup_usage_agreement);	// 이용약관 체크 UI 팝업창
			}
			else
			{
				ralnerelAccount = recentlyAcc;
				PritevioPlatform.GetAccountManager().GetAccountController().SignupPathCheck(ralnerelAccount.id, SignupPathCheckCallback);
			}
		}
		else //자동로그인 정보 없을때
		{
			FlowEnd(FlowName.popup_usage_agreement);	// 이용약관 체크 UI 팝업창
		}
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.login_check;
	}
	#endregion

	#region check token acc
	void SignupPathCheckCallback(ApiResultData aRdOrigin)
	{
		//AccountInfo Profile 요청 시 올라온 결과를 토대로 계정 상태를 체크한다.
		AccountManager am  = PritevioPlatform.GetAccountManager();

		SignupPathCheckResultData aRd = aRdOrigin as SignupPathCheckResultData;

		if(aRd.Success() == true)
		{
			if(aRd.secession == "y")
			{
				RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(ralnerelAccount.id);

				FlowEnd(FlowName.popup_usage_agreement);
			}
			else
			{
				if(aRd.signup_path == string.Empty)
				{
					FlowEnd(FlowName.popup_usage_agreement);
					return;
				}
				if(aRd.signup_path == "slp")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(ralnerelAccount.id, ralnerelAccount.password, "slp", LoginCallback);
				}
				else if(aRd.signup_path == "google")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(ralnerelAccount.id, ralnerelAccount.password, "google", LoginCallback);
				}
				else if(aRd.signup_path == "facebook")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(ralnerelAccount.id, ralnerelAccount.password, "facebook", LoginCallback);
				}
				else
				{
					FlowEnd(FlowName.popup_usage_agreement);
					return;
				}
			}
		}
		else
		{
			FlowEnd(FlowName.popup_usage_agreement);
		}
	}

	void LoginCallback(ApiResultData aRd)
	{
		if(aRd.Success() == true)
		{
			//만료된 Sns토큰으로 로그인 요청이 성공함. 
			//이미 프로파일 데이터가 메니저에서 세팅이 되어 있으므로 따로 프로파일 데이터를 세팅해줄 필요가 없음.
			FlowEnd(FlowName.account_info);
		}
		else
		{
			//Expiration NET Token Login Fail.
			RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(ralnerelAccount.id);

			FlowEnd(FlowName.popup_usage_agreement);
		}
	}
	#endregion
}
