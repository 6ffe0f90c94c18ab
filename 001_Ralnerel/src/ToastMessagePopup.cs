using UnityEngine;

public class ToastMessagePopup : ToastPopupComponent
{
	// 떠 있는 토스트의 메시지를 바꾸고 다시 보여준다
	public void PushToastMessage(string xmlId)
	{
		SetMessage(xmlId);
		TweenGob();
	}
}
