using UnityEngine;

public class AccountController : MonoBehaviour
{
	public void SignupPathCheck(string email, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestSignupPathCheck request = new ApiRequestSignupPathCheck(email, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	public void AccountCreate(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		if (CheckAccountParameterForm.IsCheckPassword(password) == false)
		{
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().PasswordFormErrorAlertPopup();
			return;
		}

		NotPasswordLenCheckAccountCreate(email, password, signupPath, resultFunc);
	}

	// 게스트/SNS 계정은 비밀번호 길이 검사를 하지 않는다
	public void NotPasswordLenCheckAccountCreate(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestAccountCreate request = new ApiRequestAccountCreate(email, password, signupPath, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	public void AccountLogin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent resultFunc, bool toastMessage)
	{
		ApiRequestAccountLogin request = new ApiRequestAccountLogin(email, password, signupPath, resultFunc, toastMessage);
		PritevioPlatform.PostRequest(request);
	}

	public void ExpirationTokenAccountLogin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestAccountLogin request = new ApiRequestAccountLogin(email, password, signupPath, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	public void GuestAccountLogin(string email, string password, string signupPath, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestAccountLogin request = new ApiRequestAccountLogin(email, password, signupPath, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	// 현재 게스트 계정을 이메일 회원으로 전환
	public void GuestMemberJoin(string email, string password, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestGuestJoin request = new ApiRequestGuestJoin(email, password, ConstAccountInfo.signupPathSlp, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	public void ForgotPasswordEmail(string email, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestEmailForgotPassword request = new ApiRequestEmailForgotPassword(email, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	public void LoginPasswordChange(string curPassword, string newPassword, BaseApiRequest.delegateCallBackEvent resultFunc)
	{
		ApiRequestPasswordChange request = new ApiRequestPasswordChange(curPassword, newPassword, resultFunc);
		PritevioPlatform.PostRequest(request);
	}

	// 로그인 성공 시 계정 정보를 저장 (ApiRequestAccountLogin 의 첫번째 콜백)
	// 다른 계정으로 로그인하면 이전 계정 데이터를 지우고 account_info 흐름으로 새 계정을 불러온다
	public void AccountLoginResultFunc(ApiResultData aRd)
	{
		AccountLoginResultData result = aRd as AccountLoginResultData;

		if (result == null || result.Success() == false)
			return;

		AccountManager am = PritevioPlatform.GetAccountManager();
		bool otherAccount = am.IsCheckLoginRecord() && am.GetAccountId() != result.accountId;
		if (otherAccount)
			am.LogoutAccountOnlyData();
		am.SetAccountLoginPlayerPref(result.email, result.password, result.signupPath, result.accountId, result.accessToken);
		if (otherAccount)
			PritevioPlatform.GetFlowController().NextFlow(FlowName.account_info);

		if (result.clientTypeToastMessage)
		{
			ToastPopupComponent popupComponent = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup("Popup1 ToastMessageUserEmailPopup");
			ToastMessageUserEmailPopup toastPopup = popupComponent as ToastMessageUserEmailPopup;

			if (toastPopup == null)
				return;

			toastPopup.SetUserEmail(result.email);
			ToastPopupController.Show("Popup1 ToastMessageUserEmailPopup");
		}
	}
}
