using UnityEngine;

public static class ToastPopupController
{
	// 기본 노출 시간(초)
	const int SHOW_TIME = 2;

	public static void Show(string popupName)
	{
		Open(popupName, string.Empty, false, SHOW_TIME);
	}

	public static void Show(string popupName, string xmlId)
	{
		Open(popupName, xmlId, false, SHOW_TIME);
	}

	// stay: 호출한 쪽에서 닫을 때까지 떠 있음
	public static void Show(string popupName, bool stay)
	{
		Open(popupName, string.Empty, stay, SHOW_TIME);
	}

	public static void Show(string popupName, string xmlId, int showTime)
	{
		Open(popupName, xmlId, false, showTime);
	}

	static void Open(string popupName, string xmlId, bool stay, int showTime)
	{
		ToastPopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyToastPopup(popupName);

		if (popup == null)
			return;

		popup.CancelInvoke("SlowClosePopup");
		popup.CancelInvoke("ClosePopup");

		if (!string.IsNullOrEmpty(xmlId))
			popup.SetMessage(xmlId);

		popup.gameObject.SetActive(true);
		popup.ShowPopup();

		if (stay == false)
			popup.Invoke("SlowClosePopup", showTime);
	}
}
