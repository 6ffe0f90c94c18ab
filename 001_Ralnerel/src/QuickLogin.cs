using UnityEngine;

// Quick 로그인 팝업 (QuickJoin 의 로그인 짝): QuickPopupManager 가 열고 닫는다
public class QuickLogin : MonoBehaviour
{
	public void ShowPopup()
	{
		transform.localPosition = Vector3.zero;

		if (PritevioPlatform.GetAppManager().IsPlatformScene())
		{
			PopupAnimationController.PageAnimation(gameObject, 0.0f);
		}
	}

	public void ClosePopup()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		gameObject.SetActive(false);
	}
}
