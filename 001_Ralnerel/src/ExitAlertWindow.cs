using UnityEngine;
using System;

// 백키 종료 확인창 (구 에피소드 씬)
public class ExitAlertWindow : MonoBehaviour
{
	public Action onCloseEvent;

	public void Show()
	{
		AlertPopup alertPopup = AlertPopupController.GetAlertPopup();
		alertPopup.PreventEasyClose();
		alertPopup.Show
		(
			PritevioPlatform.GetLocalizeManager().ReturnId("Alert_appfinish"),
			PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel"),
			PritevioPlatform.GetLocalizeManager().ReturnId("btn_confirm"),
			OnCancel,
			OnQuit
		);
	}

	void OnCancel()
	{
		if (onCloseEvent != null)
			onCloseEvent();
	}

	void OnQuit()
	{
		Application.Quit();
	}
}
