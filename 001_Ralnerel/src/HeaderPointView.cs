/*
 * Shows the user's point total in the header, with a pulsing notice icon when a quest is complete.
 * It refreshes on enable and on the OnChangePointValue message. A tap goes through the kids lock
 * unless the parent modal is already open, then opens the mission modal when the network is
 * reachable. isKidsLock keeps the tap analytics event from being logged twice on the kids-lock
 * path.
 */
using UnityEngine;

public class HeaderPointView : MonoBehaviour
{
	public delegate void delegateCallBack();

	public delegateCallBack finishKidsLock;

	private bool isKidsLock = false;
	private void Awake()
	{
		Messenger.AddListener("OnChangePointValue", RefreshView);
	}

	public UILabel mainText;
	public UnityEngine.GameObject newIcon;

	private void OnEnable()
	{
		isKidsLock = false;
		RefreshView();
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("OnChangePointValue", RefreshView);
	}

	public void RefreshView()
	{
		bool onNotice = false;

		// With no icon wired, the quest checks are skipped, but the point label is still updated.
		if(newIcon != null)
        {        
			//신규 퀘스트 노출 체크
			PritevioPlatform.GetQuestsController().RefreshQuestList();

			// The notice shows if the first quest is complete or if any completed quest is waiting
			// in the list.
			if (PritevioPlatform.GetQuestsController().GetIsFirstQuestComplete())
			{
				onNotice = true;
			}
			else
			{
                if(PritevioPlatform.GetQuestsController().GetCompleteQuestsList().Count > 0)
                {
                    onNotice = true;
                }
                else
                {
                    onNotice = false;
                }
			}

            if(onNotice)
            {
                newIcon.SetActive(true);
                LoopScaleAction();
            }
            else
            {
                newIcon.SetActive(false);
            }
        }


		mainText.text = PritevioPlatform.GetAccountManager().GetPointManager().GetMyPoint().ToString();
	}

	public void OnSelectPointKidsLock( delegateCallBack finishKidsLock = null)
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		PageModalComponent pageModal  = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("PageModal_Parent");

		// Without network access the service-limit alert appears, and neither the lock nor the
		// mission modal opens.
		if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
		{
			//네트워크 체크하면서 문제생길경우 표시
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkPritevioServiceLimitPopup();
		}
		else if (pageModal.gameObject.activeSelf)
		{
			// The parent modal is only opened after the kids lock in the header, so while it is
			// visible the lock is skipped.
			OnSelectPoint();
		}
		else
		{
			isKidsLock = true;
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.heart, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 하트 BUTTON
			new CommandOpenKidsLock(
				( bool a) => 
			    {
					OnSelectPoint();
					// The optional caller callback runs after the mission modal request, and only
					// on the kids-lock path.
					if (finishKidsLock != null) {
						finishKidsLock.Invoke();
					}
				}			
			).Execute();
            GASendLog.SendScreen("unlock_heart", "", "", "", "", "", "", "");
		}
	}
	public void OnSelectPoint()
	{
		if (isKidsLock) {
			isKidsLock = false;
		} else {
			GASendLog.SendEvent(GATYPE.EVENT.LABEL.heart, "", "", GASendLog.GetBaseScreen(), "", "", "");//학습영역 하트 BUTTON
		}
		
		if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
		{
			//네트워크 체크하면서 문제생길경우 표시
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkPritevioServiceLimitPopup();
		}
		else
		{
			PageModalController.Show("PageModal_Mission", PageModalController.PageFlag.OverTop);
		}
	}

	private void LoopScaleAction()
    {
        // Ping-pongs the icon scale between its current size and 0.7 every 0.6 seconds without
        // end.
        iTween.ScaleTo(newIcon, iTween.Hash("scale", Vector3.one*0.7f, "time", 0.6f, "easetype", iTween.EaseType.linear,
                "looptype", iTween.LoopType.pingPong, "onstart", "DefaultScaleObject", "onstarttarget", gameObject));

    }
}
