/*
 * Shows the tab notice markers with a looping pulse when the event list contains the one-month
 * sale promotion, and hides them otherwise.
 */
using UnityEngine;

public class TabNoticeController : MonoBehaviour {

	public GameObject[] tabNoticeObject;
	
	void Start () {
		// Nothing happens when the array is unassigned.
		if(tabNoticeObject != null)
		{
			if(PritevioPlatform.GetTableData().GetEventListDataController().IsExistEventList() == true)
			{
				System.Collections.Generic.List<EventData> eventDataLists = PritevioPlatform.GetTableData().GetEventListDataController().GetEventDataList();
				for(int i = 0 ; i < eventDataLists.Count; i++)
				{
					if(eventDataLists[i].popupId.Equals("1month_sale_promotion"))
					{
						NoticeObjectsAction(true);
						return;
					}
				}
			}
			NoticeObjectsAction(false);
		}
	}
	
	private void NoticeObjectsAction(bool isNotice){
		
		for(int i = 0 ; i < tabNoticeObject.Length ; i++)
		{
			tabNoticeObject[i].SetActive(isNotice);
			if(isNotice)
			{
				// Ping-pong scaling between the current size and 0.7 every 0.6 seconds keeps the
				// marker pulsing.
				iTween.ScaleTo(tabNoticeObject[i],iTween.Hash(
					"scale",Vector3.one *0.7f,
					"time",0.6f,
					"easetype",iTween.EaseType.linear,
					"looptype",iTween.LoopType.pingPong
					));
				
			}
		}
	}
}
