/*
 * Parses the coupon skin XML text asset into CouponUIData entries and looks them up by skin id.
 * Parsing clears and refills the list, so it must run before GetCouponUIData can find anything.
 * Each skin node gives an id, its title texts and its ordered image parameters; CouponManager
 * treats the first parameter as the image type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public struct CouponUIData {
	public string skinId ;
	public List<string> listTextTitle ;
	public List<string> listParm ;
	/// <summary>
	/// The constructor argument is not stored, so skinId always starts empty; an unmatched lookup
	/// therefore returns an empty skinId with empty lists.
	/// </summary>
	public CouponUIData(string coupon) {
		skinId = string.Empty ;
		listTextTitle = new List<string>() ;
		listParm = new List<string>() ;
	}
}
public class CouponUIDataController {
	/** 쿠폰 UI에 필요한 정보를 담은 리스트 */
	private List<CouponUIData> couponUIDataList = new List<CouponUIData>() ;
	public List<CouponUIData> CouponUIDataList {
		get{ return couponUIDataList ; }
	}

	private TextAsset GetTextAsset() {
		return Pritevio.Obbevo.Resource.GetTextAsset("ralnerel_coupon") ;
	}
	
	/// <summary>
	/// A linear search returns the first entry whose skinId matches. Because CouponUIData is a
	/// struct the result is a copy, but its lists are the same objects as in the stored entry.
	/// </summary>
	public CouponUIData GetCouponUIData(string skinId) {
		CouponUIData data = new CouponUIData(skinId) ;
		for(int i=0; i < CouponUIDataList.Count; i++) {
			if(CouponUIDataList[i].skinId == skinId) {
				data = CouponUIDataList[i] ;
				break ;
			}
		}
		return data ;
	}

	/** 쿠폰 UI 정보 리스트에 추가 */
	public void Parsing() {
		couponUIDataList.Clear();
		XmlDocument _doc = new XmlDocument() ;
		_doc.XmlResolver = null ;

		_doc.LoadXml(GetTextAsset().text.Trim());

		XmlNodeList rootNode = _doc.SelectNodes("root/coupon/skin") ;

		for(int i=0;i<rootNode.Count;i++) {
			CouponUIData data = new CouponUIData(string.Empty) ;
			data.skinId = rootNode[i].SelectSingleNode("id").InnerText ;

			// Each skin node needs text/titles and image children, because the results of
			// SelectSingleNode are used without a null check.
			XmlNode textNodes = rootNode[i].SelectSingleNode("text/titles") ;
			XmlNodeList titleNodes = textNodes.SelectNodes("title") ;
			for(int j=0;j<titleNodes.Count;j++) {
				data.listTextTitle.Add(titleNodes[j].InnerText) ;
			}

			XmlNode parmNodes = rootNode[i].SelectSingleNode("image") ;
			XmlNodeList parmNodeList = parmNodes.SelectNodes("parm") ;
			for(int k=0;k<parmNodeList.Count;k++) {
				data.listParm.Add(parmNodeList[k].InnerText) ;
			}

			couponUIDataList.Add(data) ;
		}
	}
}
