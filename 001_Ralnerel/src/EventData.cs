/*
 * Plain data holder for one event: period text, optional event shop, banner, popup and link.
 */
using UnityEngine;

public class EventData
{
		public string period;	// 기간
    
		public bool isUseEventShop = false;
		public string eventShopId;
		
		public string shopBannerImgName;
		public string shopBannerImgUrl;
		public string popupId;
		public string link;
		public string linkParam;
}
