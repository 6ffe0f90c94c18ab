/*
 * Parses product definitions from a given XML string, or from the bundled asset when the string is
 * empty, into a list of InAppProductData. It then asks Google billing for store details on every
 * parsed id. When that query succeeds, subscription status is refreshed. Lookups search this list
 * linearly, and the single-episode point cost falls back to the service client when its product is
 * absent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Ralnerel.Billing;

public class ProductDataController
{
		
	private List<InAppProductData> inAppProductDataList = new List<InAppProductData>();
	
	public ProductDataController () {}
	
	TextAsset GetTextAsset()
	{
		// The language-suffixed asset is tried first, then the unsuffixed one.
		TextAsset textAsset = Pritevio.Obbevo.Resource.GetTextAsset("product_obbevo_" + Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
		if(textAsset == null)
			textAsset = Pritevio.Obbevo.Resource.GetTextAsset("product_obbevo");
		return textAsset;
	}
		
	public void Parsing (string strXmlFormData)
	{				
		inAppProductDataList.Clear ();
		
		// Null or empty input falls back to the bundled asset; other input is trimmed before
		// loading.
		if (string.IsNullOrEmpty (strXmlFormData)) {
			strXmlFormData = GetTextAsset().text.Trim ();
		} else {
			strXmlFormData = strXmlFormData.Trim ();			
		}
		
		XmlDocument xmlDoc = new XmlDocument ();		
		// With no resolver, external DTDs and entities in the XML are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (strXmlFormData);
		
		XmlNodeList products = xmlDoc.SelectNodes ("root/products/product");
		for (int i = 0; i < products.Count; i++) {
			XmlNode product = products [i];
			
			// Products without an id attribute are skipped entirely.
			if (product.Attributes.GetNamedItem ("id") == null) {
				continue;
			}
			
			InAppProductData inAppProductData = new InAppProductData ();
			inAppProductData.id = product.Attributes.GetNamedItem ("id").Value;			
			if (product.Attributes.GetNamedItem ("type") != null) {
				// A present type attribute must be an integer, or int.Parse throws and the whole
				// parse stops.
				inAppProductData.type = int.Parse (product.Attributes.GetNamedItem ("type").Value);
			}
			
			if (product.Attributes.GetNamedItem ("os") != null) {
				inAppProductData.os = product.Attributes.GetNamedItem ("os").Value;
			}		
			
			if (product.SelectSingleNode ("use") != null) {
				// Only text exactly equal to "true" sets isUse; "True" or text with spaces gives
				// false.
				inAppProductData.isUse = (product.SelectSingleNode ("use").InnerText.CompareTo ("true") == 0) ? true : false;
			}		
			
			if (product.SelectSingleNode ("title") != null) {
				inAppProductData.title = product.SelectSingleNode ("title").InnerText;
			}
			
			if (product.SelectSingleNode ("period") != null) {
				inAppProductData.period = int.Parse (product.SelectSingleNode ("period").InnerText);
			}
					
			if (product.SelectSingleNode ("period_type") != null) {
				inAppProductData.periodType = product.SelectSingleNode ("period_type").InnerText;
			}
			
			if (product.SelectSingleNode ("using_unit") != null) {
				inAppProductData.usingUnit = product.SelectSingleNode ("using_unit").InnerText;
			}


			if (product.SelectSingleNode ("level") != null) {
				// Split as-is, with no "null" handling; spaces next to commas stay in the items.
				inAppProductData.levelArr = product.SelectSingleNode ("level").InnerText.Trim ().Split (',');
			}	

			// Missing element or the text "null" gives an empty array, one value gives a
			// one-element array, and a comma list is split. For example, "3,4" gives ["3","4"].
			if (product.SelectSingleNode ("level_id") != null) {
				string levelIdString = (product.SelectSingleNode ("level_id").InnerText).Trim ();
				if (levelIdString != "null") {
					if (levelIdString.Contains (",")) {
						inAppProductData.levelIdBundle = levelIdString.Split (',');
					} else {
						inAppProductData.levelIdBundle = new string[1];
						inAppProductData.levelIdBundle [0] = levelIdString;
					}
				}		
			}
			if (inAppProductData.levelIdBundle == null) {
				inAppProductData.levelIdBundle = new string[0];
			}

			// Same rule as level_id, except that this text is not trimmed before it is compared
			// with "null".
			if (product.SelectSingleNode ("episode_id") != null) {
				string episodeIdString = (product.SelectSingleNode ("episode_id").InnerText);
				if (episodeIdString != "null") {
					if (episodeIdString.Contains (",")) {
						inAppProductData.episodeIdBundle = episodeIdString.Split (',');
					} else {
						inAppProductData.episodeIdBundle = new string[1];
						inAppProductData.episodeIdBundle [0] = episodeIdString;
					}
				}		
			}
			if (inAppProductData.episodeIdBundle == null) {
				inAppProductData.episodeIdBundle = new string[0];
			}

			// Same rule: missing element or "null" leaves an empty array.
			if (product.SelectSingleNode ("pay_payment") != null) {
				string payPaymentString = (product.SelectSingleNode ("pay_payment").InnerText).Trim ();
				if (payPaymentString != "null") {
					if (payPaymentString.Contains (",")) {
						inAppProductData.paymentArr = payPaymentString.Split (',');
					} else {
						inAppProductData.paymentArr = new string[1];
						inAppProductData.paymentArr [0] = payPaymentString;
					}
				}		
			}
			if (inAppProductData.paymentArr == null) {
				inAppProductData.paymentArr = new string[0];
			}

			if (product.SelectSingleNode ("pay_cash") != null) {
				// TryParse writes straight into the fields and leaves 0 when the text does not
				// parse.
				float.TryParse (product.SelectSingleNode ("pay_cash").InnerText, out inAppProductData.payCash);
			}

			if (product.SelectSingleNode ("point") != null) {
				int.TryParse (product.SelectSingleNode ("point").InnerText, out inAppProductData.point);
			}

			// Every product needs event_date with start and end children, or this line throws.
			inAppProductData.startDate = ConvertDateTime (product.SelectSingleNode ("event_date").SelectSingleNode ("start").InnerText);
			inAppProductData.endDate = ConvertDateTime (product.SelectSingleNode ("event_date").SelectSingleNode ("end").InnerText);


			inAppProductDataList.Add (inAppProductData);
		}
		
		// Runs after every parse, even when no products were found, and then sends an empty id
		// array.
		RequestInAppProducts ();
	}
	
	private void RequestInAppProducts ()
	{
		// 가격 등의 정보를 받아옴
		string[] productIds = new string[ inAppProductDataList.Count ];
		for (int i = 0; i < inAppProductDataList.Count; i++) {
			productIds[ i ] = inAppProductDataList [ i ].id;
		}
		GoogleBilling.QueryProducts (productIds, OnFinishGoogleQuery);
	}
	
	// 구글 스토어 제품 가격 및 정보 조회 완료
	private void OnFinishGoogleQuery (bool success)
	{
		Debug.Log ("OnFinishGoogleQuery : " + success);
		// A failed query leaves subscription status untouched.
		if (!success) {
			return;
		}
		PritevioPlatform.BuyManager.BuyHistoryController.UpdateSubscriptionStatus ();
	}
	
	public InAppProductData GetInAppProduct (string productId)
	{
		// The list is created at construction and never set to null, so the search below always
		// runs.
		if (inAppProductDataList == null) {
			return null;
		}
		
		// Returns the first product whose id matches, or null when none does.
		for (int i=0; i<inAppProductDataList.Count; i++) {
			InAppProductData data = inAppProductDataList [i];
			
			if (data.id == productId) {
				return data;
			}			
		}
		
		return null;
	}

	public int GetSingleEpisodePointCost()
	{		
		// 서버에서 내려준 값이 있으면 내려준 값으로 가격 비교
		// 없다면 기존 poket.xml에 있는 price 파싱값으로 체크
		int returnPointValue = 0;
		// When this product exists, its point value is used even if that is 0 because point was
		// missing or unparseable.
		InAppProductData inAppProductData = GetInAppProduct("pass_1day_episode");
		if(inAppProductData != null)
		{
			returnPointValue = inAppProductData.point;
		}
		else
		{
			returnPointValue = OBBEVOServiceClient.GetSingleEpisodePointCost();
		}

		return returnPointValue;
	}

	private DateTime ConvertDateTime (string dateStr)
	{
		// Expects "year-month-day" text. Fewer than three dash-separated parts returns
		// default(DateTime). Unparseable parts stay 0, and a 0 year, month or day makes the
		// DateTime constructor throw ArgumentOutOfRangeException.
		string[] strArr = dateStr.Trim ().Split ('-');
		
		if (strArr.Length < 3) {
			return new DateTime ();
		}
		
		int year = 0;
		int month = 0;
		int day = 0;
		
		int.TryParse (strArr [0], out year);		
		int.TryParse (strArr [1], out month);		
		int.TryParse (strArr [2], out day);		
		
		DateTime dt = new DateTime (year, month, day);
		return dt;
	}
	
	
}
