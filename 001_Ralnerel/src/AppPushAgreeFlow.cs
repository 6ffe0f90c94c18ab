/*
 * Decides whether to show the app push consent popup. It shows the popup only for the "kr" country
 * when the push controller reports the exclusive popup as open; every other case goes on to the
 * attendance flow. The class is a MonoBehaviour so it can run the coroutine that re-enables input
 * after the popup animation, and FlowController takes it from its own GameObject.
 */
using Ralnerel;
using UnityEngine;
using System.Collections;

public class AppPushAgreeFlow : MonoBehaviour, IPlatformFlow
{
	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		string langString = RalnerelApplicationContext.GetConext().GetServiceEnvironments().country;

		//국내 계정 이라면
		if(langString == "kr")
		{
			if(PritevioPlatform.GetAppManager().GetAppPushController().IsOpenExclusiveAppPush() == true)
			{
				PDebug.Log("AppPushAgreeFlow");

				Linker.main.dragDelayTime = 1.0f;

				PopupAppPushAgree popupAppPushAgree = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_AppPushAgree") as PopupAppPushAgree;
				MoreAppsData moreAppsData = MoreAppsDataController.GetMoreAppsData("1000000001");
				popupAppPushAgree.Setup(moreAppsData);
				// This branch does not call FlowEnd, so the sequence waits here.
				PageModalController.Show("PageModal_AppPushAgree", PageModalController.PageFlag.SingleTop);

				//병마개 팝업 애니가 끝날 때까지 터치 막기. (화면이동 유도 방지)
				StartCoroutine( WaitPageAni() );
			}
			else
			{
				// Korean accounts that skip the popup still save their push settings to the server
				// first; other countries skip this step.
				PritevioPlatform.GetAppManager().GetAppPushController().SaveDataPushServer();
				FlowEnd(FlowName.attendance);
			}
		}
		else
		{
			FlowEnd(FlowName.attendance);
		}
	}

	IEnumerator WaitPageAni()
	{
		//약속된 딜레이 이후에 화면터치 풀기
		yield return new WaitForSeconds(1);
		// Turns the system UI camera back on; NextFlow switched it off at the start of this
		// transition.
		PlatformUiCamera.Instance.SystemUICameraSetActive(true, false);
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}

	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.app_push_agree;
	}

	#endregion
}
