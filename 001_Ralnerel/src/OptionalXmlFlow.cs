/*
 * Downloads three XML documents one after another, each load started from the previous one's
 * callback: the event popup data, the event list, and the coupon strings for the current language.
 * The event popup document feeds both the event popup and the promotion controllers. It is cached
 * in LocalMemory, so a failed download falls back to the last saved copy. If the coupon file for
 * the language fails, the English file is tried. The sequence always ends with login_check,
 * whether or not any download succeeded.
 */
using UnityEngine;
using Ralnerel;
using Ralnerel.Util;

public class OptionalXmlFlow : MonoBehaviour, IPlatformFlow
{
	EventPopupDataController eventPopupDataController;
	PromotionDataController promotionDataController;
	EventListDataController eventListDataController;

	#region IPlatformFlow implementation
	public void FlowStart ()
	{
		//Xml 파일 받아오기, 이벤트
		string xmlFileName = "http://cdn.appcontent.example/obbevo/data/" + "ralnerel_event_popup.xml";
		new HTTPXMLDataLoader().Load(
			this,
			xmlFileName,
			OnEventPopupXMLLoadComplete
		);
	}

	private void OnEventPopupXMLLoadComplete(HTTPXMLDataLoaderResult res)
	{
		if(res.complete == true)
		{
			eventPopupDataController = null;
			eventPopupDataController = PritevioPlatform.GetTableData().GetEventPopupDataController();
			// Both controllers parse the same document, so it has to carry both the event popup
			// data and the promotion data.
			eventPopupDataController.SetReceivedEventPopupStrData(res.data);
			eventPopupDataController.Parsing(this);

			promotionDataController = null;
			promotionDataController = PritevioPlatform.GetTableData().GetPromotionDataController();
			promotionDataController.SetReceivedPromotionPopupStrData(res.data);
			promotionDataController.Parsing(this);


			// Saved only after a successful download; the failure branch reads this copy.
			LocalMemory.Save<string>("obbevo_eventpopup_xmldata", res.data);
		}
		else
		{
			// Falls back to the last cached copy; what the controllers receive when nothing was
			// ever cached depends on LocalMemory.
			string xmlCacheData = LocalMemory.Load<string>("obbevo_eventpopup_xmldata");

			eventPopupDataController = null;
			eventPopupDataController = PritevioPlatform.GetTableData().GetEventPopupDataController();
			eventPopupDataController.SetReceivedEventPopupStrData(xmlCacheData);
			eventPopupDataController.Parsing(this);

			promotionDataController = null;
			promotionDataController = PritevioPlatform.GetTableData().GetPromotionDataController();
			promotionDataController.SetReceivedPromotionPopupStrData(xmlCacheData);
			promotionDataController.Parsing(this);
			PDebug.Log("OptionalXmlDown실패");
		}

		string xmlFileName = "http://cdn.appcontent.example/obbevo/data/" + "obbevo_eventlist.xml";
		new HTTPXMLDataLoader().Load(
			this,
			xmlFileName,
			OnEventListXmlLoadComplete
		);
	}

	private void OnEventListXmlLoadComplete(HTTPXMLDataLoaderResult res)
	{
		if(res.complete == true)
		{
			eventListDataController = PritevioPlatform.GetTableData().GetEventListDataController();
			eventListDataController.SetEventXmlData(res.data);
			eventListDataController.Parsing(this);
		}
		else
		{
			// Without an event list, the shop data is reset to its defaults and the sequence
			// continues.
			PritevioPlatform.GetTableData().GetShopDataController().SetShopDataToDefault();
			PDebug.Log("obbevo_eventlist.Xml Load 실패. Pass.");
		}

		//전부 로드 된 다음에 Root 로 이동. Xml 관련 유효성 문제로 다가가서는 안됨. LoginCheckFlow 참조.
		LoadCouponXml();
	}

	void LoadCouponXml()
	{
		// For example, language "ja" gives "coupon_string_obbevo_ja.xml".
		string xmlFileName = "coupon_string_obbevo_" + RalnerelApplicationContext.GetConext().GetServiceEnvironments().language + ".xml";
		xmlFileName = "http://cdn.appcontent.example/PLATFORM/data/couponString/" + xmlFileName;

		new HTTPXMLDataLoader().Load(
			this,
			xmlFileName,
			OnCouponXmlLoadComplete
			);
	}

	private void OnCouponXmlLoadComplete(HTTPXMLDataLoaderResult res)
	{
		if(res.complete == true)
		{
			PritevioPlatform.GetTableData().GetCouponStringTableController().SetXML(res.data);
			// Only a successful language-specific load goes straight to login_check; a failure
			// first tries the English file.
			FlowEnd(FlowName.login_check);
		}
		else
		{
			string xmlFileName = "http://cdn.appcontent.example/PLATFORM/data/couponString/" +  "coupon_string_obbevo_en.xml";	//No Language Pack Error processing.
			new HTTPXMLDataLoader().Load(
				this,
				xmlFileName,
				OnCouponDefaultLangLoadComplete
			);
		}	
	}

	private void OnCouponDefaultLangLoadComplete(HTTPXMLDataLoaderResult res)
	{
		if(res.complete == true)
		{
			PritevioPlatform.GetTableData().GetCouponStringTableController().SetXML(res.data);
		}
		else
		{
			Debug.Log("coupon_string_obbevo_kr.xml, Load 실패");
		}
		// Runs whether or not the English file loaded, so a missing coupon file never blocks
		// startup.
		FlowEnd(FlowName.login_check);
	}

	public void FlowEnd (FlowName nextFlowName)
	{
		PritevioPlatform.GetFlowController().NextFlow(nextFlowName);
	}
	
	public void SetFlowControllerCurrentFlowName ()
	{
		FlowController.currentFlowName = FlowName.optional_xml;
	}
	#endregion


}
