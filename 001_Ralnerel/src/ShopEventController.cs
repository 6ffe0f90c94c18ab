/*
 * Lazily created singleton that decides, once per reset, whether an event shop is running and
 * which event banner to show. SetShopEventDataController keeps only the events whose shop id has
 * event data in the shop data controller, so the shop XML must be parsed first. It then selects
 * either that event's list or the default list there. ResetBannerData picks the current banner,
 * rotating through a shuffled order when several events run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopEventController {

	private static ShopEventController instance;
	private List<EventData> originBannerList = new List<EventData>();
	private	List<EventData> randomBannerList = new List<EventData>();
	private EventData currentBannerData;
	private bool isEventPeriod;
	private bool isFirst = true;
	/// <summary>
	/// Next position in randomBannerList; when it wraps back to 0 the order is reshuffled.
	/// </summary>
	private int rIndex;
	
	public ShopEventController(){}

	public static ShopEventController Instance {
		get {
			if(instance == null) {
				instance = new ShopEventController();
			}
			return instance; 
		}
	}

	public bool IsEventPeriod {
		get {	
			return isEventPeriod;	
		}
	}

	public bool IsFirst {
		set { isFirst = value; }
	}

	public void SetShopEventDataController() {
		// 매 로그인 시, 딱 1회 실행.
		if(!isFirst) {
			return;
		}

		List<EventData> eventDataList = PritevioPlatform.GetTableData().GetEventListDataController().GetEventDataList();
		originBannerList.Clear();
		
		// 진행중인 이벤트 리스트.
		for(int i=0; i<eventDataList.Count; i++) {
			if(PritevioPlatform.GetTableData().GetShopDataController().IsExistEventByEventID(eventDataList[i].eventShopId)) {
				originBannerList.Add(eventDataList[i]);
			}
		}

		// 이벤트 기간 나누기.
		isEventPeriod = IsExistShopEvent();
			
		if(isEventPeriod) {
			ResetBannerData();
			PritevioPlatform.GetTableData().GetShopDataController().SetShopDataToEvent(currentBannerData.eventShopId);
		}
		else {
			PritevioPlatform.GetTableData().GetShopDataController().SetShopDataToDefault();
		}
		
		// Blocks reruns until ShopDataController.ClearData sets IsFirst back to true.
		isFirst = false;
	}

	public void ResetBannerData() {
		if(!isEventPeriod) {
			return;
		}

		bool isRandomely;
		
		if(originBannerList.Count > 1) {
			isRandomely = true;
		}
		else {
			isRandomely = false;
		}

		// 진행중인 이벤트가 1개.
		if(!isRandomely) {
			// 그냥 첫번째 꺼.
			if(originBannerList.Count > 0) {
				currentBannerData = originBannerList[0];
			}
		}
		// 진행중인 이벤트가 여러개.
		else {
			// 리셋되어서 돌아왔을 때는 새로 섞어준다.(모든 인덱스를 소진했을 경우..)
			if(rIndex == 0) {
				ShuffleBannerData();
			}
			// 랜덤리스트의 rIndex를 따름.
			currentBannerData = randomBannerList[rIndex];
			// With three banners the picks use positions 0, 1 and 2, then rIndex returns to 0 and
			// the next call reshuffles.
			rIndex = (rIndex+1) % randomBannerList.Count;
		}
	}

	private void ShuffleBannerData() {
		randomBannerList.Clear();
		randomBannerList.AddRange(originBannerList);
		
		int nr = 0;
		EventData tempData;
		
		for(int i=0; i<randomBannerList.Count; i++) {
			// Each position swaps with a random position anywhere in the list.
			nr = Random.Range(0, randomBannerList.Count);
			tempData = randomBannerList[nr];
			randomBannerList[nr] = randomBannerList[i];
			randomBannerList[i] = tempData;
		}
	}

	public EventData GetBannerData() {
		return currentBannerData;
	}
	
	public bool IsExistShopEvent() {
		if(originBannerList.Count > 0) {
			return true;
		}
		else {
			return false;
		}
	}
}
