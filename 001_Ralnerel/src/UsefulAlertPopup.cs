using UnityEngine;

public class UsefulAlertPopup : MonoBehaviour
{
	public void NetworkErrorAlertPopup()
	{
		ShowAlert("alert_network_error");
	}

	// 최초 실행 시 받은 데이터가 없으면 진행할 수 없으므로 앱을 종료한다
	public void FirstConnectNetError()
	{
		string message = PritevioPlatform.GetLocalizeManager().ReturnId("alert_network_firstconnect");
		string confirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

		AlertPopup popup = AlertPopupController.GetAlertPopup();
		popup.PreventEasyClose();
		popup.Show(message, confirm, AppQuit);
	}

	public void LoginFailAlertPopup()
	{
		ShowAlert("alert_login_fail");
	}

	public void EmailFormErrorAlertPopup()
	{
		ShowAlert("alert_email_form_error");
	}

	public void PasswordFormErrorAlertPopup()
	{
		ShowAlert("alert_pw_form_error");
	}

	// 오프라인 모드에서는 일부 서비스만 이용 가능
	public void NetworkPritevioServiceLimitPopup()
	{
		ShowAlert("alert_network_servicelimit");
	}

	void ShowAlert(string xmlId)
	{
		string message = PritevioPlatform.GetLocalizeManager().ReturnId(xmlId);
		string confirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm");

		AlertPopupController.GetAlertPopup().Show(message, confirm, null);
	}

	void AppQuit()
	{
		Ralnerel.RalnerelApplicationContext.AppQuit();
	}
}
