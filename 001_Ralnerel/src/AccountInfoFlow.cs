/*
 * Loads the profile data and, on success, opens the main scene. When the profile bundle cannot be
 * fetched, it tries to recover the session by logging in again with stored credentials.
 * CallBackEvent picks the credentials, SignupPathCheckCallback turns the account's signup path
 * into a login request, and LoginCallback either restarts from the profile request or logs out.
 * currentId and currentPassword are shared across these callbacks, so they are filled before
 * SignupPathCheck is sent. Every dead end calls LogoutAccount.
 */
using Ralnerel.Util;
using UnityEngine;
using Ralnerel;

public class AccountInfoFlow : IPlatformFlow
{
	/// <summary>
	/// Credentials chosen in CallBackEvent and reused for the login request in
	/// SignupPathCheckCallback.
	/// </summary>
	string currentId;
	string currentPassword;

	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		PritevioPlatform.GetAccountManager().GetProfileManager().ProfileDataSetup( new BaseApiRequest.delegateCallBackEvent(CallBackEvent) );
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.account_info;
	}

	#endregion

	void Setup()
	{
		currentId 			= string.Empty;
		currentPassword 	= string.Empty;
	}

	void CallBackEvent(ApiResultData aRd)
	{
		// Clears credentials from any earlier attempt, so a restart from LoginCallback never
		// reuses old values.
		Setup();

		if(aRd.Success() == true)
		{
			if(PritevioPlatform.GetAppManager().IsPlatformScene() == false)
			{
				//안드로이드 백키로 종료하고 되돌아옴.
				Application.LoadLevel("Obbevo_Main_Scene");
			}
			else
			{
				//Guest PlatformScene 으로 처리가 완료됨.
				Application.LoadLevel("Obbevo_Main_Scene");
			}

			return;
		}
		else
		{
			//프로파일 번들 리스트를 못받아 왔을 때.
			if(aRd.res == "-200100")
			{
				AccountManager am  = PritevioPlatform.GetAccountManager();
				RalnerelAccountManager bam = RalnerelApplicationContext.GetConext().GetAccountManager();

				RalnerelAccount recentlyAcc = bam.GetRecentlyUsedAccount();

				// Prefers the most recently used local account and falls back to the account
				// manager's email and password.
				if(string.IsNullOrEmpty(recentlyAcc.id) == true)
				{
					if(string.IsNullOrEmpty(am.GetEmail()) == true)
					{
						//평소 안쓰던 경로로 진입헀다.
						PritevioPlatform.GetAccountManager().LogoutAccount();
						return;
					}

					currentId 			= am.GetEmail();
					currentPassword 	= am.GetPassword();
				}
				else
				{
					currentId 			= recentlyAcc.id;	//ID는 Email 이다.
					currentPassword 	= recentlyAcc.password;
				}

				// The signup path in the answer decides which login type is sent next.
				am.GetAccountController().SignupPathCheck(currentId, SignupPathCheckCallback);
			}
			else if(aRd.Success() == false)
			{
				PritevioPlatform.GetAccountManager().LogoutAccount();
			}
		}
	}

	void SignupPathCheckCallback(ApiResultData aRdOrigin)
	{
		//AccountInfo Profile 요청 시 올라온 결과를 토대로 계정 상태를 체크한다.
		AccountManager am  = PritevioPlatform.GetAccountManager();

		SignupPathCheckResultData aRd = aRdOrigin as SignupPathCheckResultData;

		if(aRd.Success() == true)
		{
			if(aRd.secession == "y")
			{
				RalnerelAccountManager bam = RalnerelApplicationContext.GetConext().GetAccountManager();
				RalnerelAccount recentlyAcc = bam.GetRecentlyUsedAccount();

				// Removes the local account only when it is the one being recovered, so another
				// stored account stays in place.
				if(recentlyAcc.id == currentId)
				{
					//RALNEREL Acc 제거.
					RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(recentlyAcc.id);
				}

				PritevioPlatform.GetAccountManager().LogoutAccount();
			}
			else
			{
				if(aRd.signup_path == string.Empty)
				{
					PritevioPlatform.GetAccountManager().LogoutAccount();
					return;
				}
				// Only "slp", "google" and "facebook" lead to a login, each passed through
				// unchanged as the login type; an empty path or any other value logs out.
				if(aRd.signup_path == "slp")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(currentId, currentPassword, "slp", LoginCallback);
				}
				else if(aRd.signup_path == "google")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(currentId, currentPassword, "google", LoginCallback);
				}
				else if(aRd.signup_path == "facebook")
				{
					am.GetAccountController().ExpirationTokenAccountLogin(currentId, currentPassword, "facebook", LoginCallback);
				}
				else
				{
					PritevioPlatform.GetAccountManager().LogoutAccount();
					return;
				}
			}
		}
		else
		{
			PritevioPlatform.GetAccountManager().LogoutAccount();
			return;
		}
	}

	/// <summary>
	/// On success, FlowStart sends the profile request again. On failure, the local account is
	/// removed only if its id equals the failed email, and then the account is logged out.
	/// </summary>
	void LoginCallback(ApiResultData aRdOrigin)
	{
		AccountLoginResultData aRd = aRdOrigin as AccountLoginResultData;

		if(aRd.Success() == true)
		{
			//만료된 Sns토큰으로 로그인 요청이 성공함. 
			//이미 프로파일 데이터가 메니저에서 세팅이 되어 있으므로 따로 프로파일 데이터를 세팅해줄 필요가 없음.
			FlowStart();
		}
		else
		{
			//Expiration NET Token Login Fail.
			if(aRd.email == RalnerelApplicationContext.GetConext().GetAccountManager().GetRecentlyUsedAccount().id)
			{
				//기존에 실패했던 계정이 Ralnerel Login에 존재한다면 해당 계정을 제거.
				RalnerelApplicationContext.GetConext().GetAccountManager().RemoveRalnerelAccount(aRd.email);
			}
				
			PritevioPlatform.GetAccountManager().LogoutAccount();
		}
	}
}
