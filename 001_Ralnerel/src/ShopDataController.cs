/*
 * Loads shop product lists from a language-specific XML resource and keeps one list active for the
 * shop to read. Parsing fills either the default list or a dictionary of event lists keyed by
 * event id, depending on the node path. SetShopDataToDefault or SetShopDataToEvent then points the
 * active list at one of these, and the getters read only that active list. ClearData empties all
 * three and marks the event controller to choose again on its next run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Ralnerel;
using Pritevio.Obbevo;

public class ShopDataController
{
	/// <summary>
	/// Active list; it is the same object as the default list or an event list, not a copy, and it
	/// stays empty until one of the two setters runs.
	/// </summary>
	private List<ShopProductData> shopDataList = new List<ShopProductData>();
	private List<ShopProductData> defaultShopDataList = new List<ShopProductData>();
	private Dictionary<string, List<ShopProductData>> eventShopDataDic = new Dictionary<string, List<ShopProductData>>();
	
	public ShopDataController()
	{
	}
	
	private TextAsset GetTextAsset()
	{
		// Falls back to the default-language resource when none exists for the current language.
		TextAsset textAsset = Resource.GetTextAsset("shop_obbevo_" + RalnerelApplicationContext.GetConext().GetServiceEnvironments().language);
		if (textAsset == null) {
			textAsset = Resource.GetTextAsset("shop_obbevo_" + OBBEVOServiceClient.defaultLanguage);
		}
		return textAsset;
	}

	public void ClearData() {
		shopDataList.Clear();
		defaultShopDataList.Clear();
		eventShopDataDic.Clear();

		// Singleton 인스턴스가 유지되는 문제로 데이터 초기화 처리.
		ShopEventController.Instance.IsFirst = true;
	}

	public void Parsing(string nodePath) {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		TextAsset txtAssets = GetTextAsset();
		xmlDoc.LoadXml(txtAssets.text.Trim());
		
		XmlNodeList xnList = xmlDoc.SelectNodes(nodePath);
		
		if (xnList.Count == 0) {
			return;
		}

		for(int i = 0; i < xnList.Count; i++) {
			XmlNode xn = xnList[i];
			XmlNode _xn;
			
			string os = xn.Attributes.GetNamedItem("os").Value;

			//<shop os="android|ios" ver="2.6.3">
			string ver = string.Empty;
			_xn = xn.Attributes.GetNamedItem("ver");
			if (_xn != null) {
				ver = _xn.Value;
			}
			if (OBBEVOServiceDataParser.CompareVersion("2.6.3", ver) < 0) {//현 버전이 작으면 -1이 나옴. 이 경우 안보여준다.
				continue;
			}
			
			// A shop node is kept only when its os attribute, lowercased, equals the runtime
			// platform string.
			if (os.ToLower() != RalnerelApplicationContext.GetConext().GetServiceEnvironments().runtimePlatform) {
				continue;
			}

			string shopId;
			if (xn.Attributes.GetNamedItem("event_id") != null)
			{
				shopId = xn.Attributes.GetNamedItem("event_id").Value;
			}
			else
			{
				// Nodes without event_id are tagged default; in event parsing their products are
				// built but never stored.
				shopId = "default";
			}
			
			List<ShopProductData> productList = new List<ShopProductData>();
			XmlNodeList products = xn.SelectNodes("product");
			
			for (int j = 0; j < products.Count; j++) {
				XmlNode pnode = products[j];
				ShopProductData data;
				
				data = new ShopProductData();
				data.type = int.Parse(pnode.Attributes.GetNamedItem("type").Value);
				
				data.productId = pnode.SelectSingleNode("product_id").InnerText;//상품ID (상품 Key)
				
				data.miniTitle = pnode.SelectSingleNode("shop_minititle").InnerText;
				data.fullTitle = pnode.SelectSingleNode("shop_fulltitle").InnerText;
				data.saleText = pnode.SelectSingleNode("shop_sale").InnerText.Trim();
				
				data.gradeText = pnode.SelectSingleNode("shop_grade").InnerText;
				
				if (pnode.SelectSingleNode("shop_lang") != null) {
					data.lang = pnode.SelectSingleNode("shop_lang").InnerText;
				}
				
				data.isServiceEnable = pnode.Attributes.GetNamedItem("service_enable").Value.CompareTo("true") == 0 ? true : false;
				
				// Only the language "kr" reads won prices; every other language reads dollar
				// prices.
				if (RalnerelApplicationContext.GetConext().GetServiceEnvironments().language == "kr")
				{
					data.priceText = pnode.SelectSingleNode("shop_price_krw").InnerText;
					data.salePriceText = pnode.SelectSingleNode("shop_saleprice_krw").InnerText;
				}
				else
				{
					data.priceText = pnode.SelectSingleNode("shop_price_usd").InnerText;
					data.salePriceText = pnode.SelectSingleNode("shop_saleprice_usd").InnerText;
				}
				
				// Empty, "null", "0" and "0%" all count as no sale; any other text, such as "20%",
				// marks the item as on sale.
				if (string.IsNullOrEmpty(data.saleText) || data.saleText == "null" || data.saleText == "0" || data.saleText == "0%")
				{
					data.isSale = false;
				}
				else
				{
					data.isSale = true;
				}
				
				if (pnode.SelectSingleNode("highlight_enable") != null) {
					data.isHightLight = pnode.SelectSingleNode("highlight_enable").InnerText.CompareTo("true") == 0 ? true : false;
				}
				else {
					data.isHightLight = false;
				}
				
				if (pnode.SelectSingleNode("shop_promosale") != null) {
					if (!string.IsNullOrEmpty(pnode.SelectSingleNode("shop_promosale").InnerText)) {
						data.isPromoSale = true;
						data.promoSaleText = pnode.SelectSingleNode("shop_promosale").InnerText; 
					}
					else {
						data.isPromoSale = false;
					}
				}
				else {
					data.isPromoSale = false;
				}

				// A path containing root/shop_data/shop sends the products of every matching shop
				// node into the one default list, so calling this again without ClearData appends
				// them a second time.
				if(nodePath.Contains("root/shop_data/shop")) {
					defaultShopDataList.Add(data);
				}
				else {
					productList.Add(data);
				}
			}

			if (productList.Count > 0 && shopId != "default") {
				if (!eventShopDataDic.ContainsKey(shopId)) {
					eventShopDataDic.Add(shopId, productList);
				}
				else {
					// A later shop node with the same event id replaces the earlier list.
					eventShopDataDic[shopId] = productList;
				}
			}
		}
	}
	
	public ShopProductData[] GetShopProductDataList()
	{
		ShopProductData[] list = new ShopProductData[shopDataList.Count];
		// Returns a copy, so callers may change the array without touching the active list.
		shopDataList.CopyTo(list);
		
		return list;
	}

	public bool IsExistMultiEventData() {
		if (eventShopDataDic.Count >= 2) {
			return true;
		}
		else {
			return false;
		}
	}
	
	public ShopProductData GetShopProductData(int idx)
	{
		// An index at or past the end gets a new empty ShopProductData instead of an exception.
		if (shopDataList == null || idx >= shopDataList.Count)
		{
			return new ShopProductData();
		}
		
		return shopDataList[idx];
	}
	
	public ShopProductData GetShopProductData(string productId)
	{
		for (int i = 0; i < shopDataList.Count; i++)
		{
			// The first product with a matching id wins; no match yields a new empty object.
			if (shopDataList[i].productId.Equals(productId))
			{
				return shopDataList[i];
			}
		}
		
		return new ShopProductData();
	}

	public ShopProductData GetLanguagePackage() {
		return GetShopProductData(5);
	}

	public void SetShopDataToDefault() {
		// Assigns the same list object, so a later ClearData also empties the active list.
		shopDataList = defaultShopDataList;
	}

	public void SetShopDataToEvent(string eventID) {
		if (eventShopDataDic.ContainsKey(eventID)) {
			shopDataList = eventShopDataDic[eventID];
		}
		else {
			shopDataList = defaultShopDataList;
		}
	}

	public bool IsExistEventByEventID(string eventID) {
		if (eventShopDataDic.ContainsKey(eventID)) {
			return true;
		}
		else {
			return false;
		}
	}

	public bool IsExistEventShopData() {
		if (eventShopDataDic.Count > 0) {
			return true;
		}
		else {
			return false;
		}
	}
}
