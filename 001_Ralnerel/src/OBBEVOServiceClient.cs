/*
 * Holds service-wide settings as static fields, plus a lazily created singleton for values parsed
 * from the service XML. LoadXml downloads that XML. On success it saves the raw text locally and
 * parses it; on failure it falls back to the saved copy, and with neither it shows a
 * first-connection error and stops. Only after data is parsed does it set submitMode and tell the
 * splash scene to start its UI. Patch keeps the resource list read from patch XML, and Web holds
 * link strings.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;


public class OBBEVOServiceClient
{
	#region Service_client - XML

		public class Patch
		{
		    #region PatchList

			/// <summary>
			/// Shared by all callers. SetResourceList clears and refills it, so a list returned
			/// earlier by GetPatchResList sees the new contents.
			/// </summary>
			private static System.Collections.Generic.List<ResourceProperty> resList = new System.Collections.Generic.List<ResourceProperty>();
			
			public static System.Collections.Generic.List<ResourceProperty> GetPatchResList()
			{
				return resList;
			}

			public static void SetResourceList(XmlNode xmlDoc)
			{
				// A null node leaves the previous list untouched.
				if (xmlDoc == null)
					return;

				resList.Clear();
				XmlNodeList nodeList = xmlDoc.SelectNodes("resource");				

				for( int i = 0; i < nodeList.Count; i++)
				{
					ResourceProperty res;
					res = new ResourceProperty();

					XmlNode node = nodeList[i];
					
					// Each resource node must have id, filename and ver children.
					res.id = node.SelectSingleNode("id").InnerText;
					res.name = node.SelectSingleNode("filename").InnerText;
					res.ver = node.SelectSingleNode("ver").InnerText;

					resList.Add(res);
				}
			}
			
			#endregion
			
			// 패치서버
			public static string url;
		}

		//WEB 링크
		public class Web
		{
			//크리에이티브 버전 - 상시 링크 
			public static string faq = "https://download.content.example/dla/obbevo_dev/web/faq.html";
			public static string notice = "https://download.content.example/dla/obbevo_dev/web/notice.html";
			public static string privacy = "https://download.content.example/dla/obbevo_dev/web/privacy_policy.html";
			public static string term =  "https://download.content.example/dla/obbevo_dev/web/service_terms.html";
			public static string store =  string.Empty;

			//Social Media - 공통 
			public static string fb_kr =  "http://www.facebook.com/sample.app.kr/";
			public static string insta_kr = "https://www.instagram.com/sample_app_kr";

			//Social Media - en
			public static string fb_en =  "https://www.facebook.com/Sample.App/";
			public static string insta_en =  "https://www.instagram.com/sample_app/";
		}

	#endregion
	
	private static OBBEVOServiceClient instance;

   public static string defaultLanguage		= "en";    
	public static string updateStoreUrl		= "com.example.app";
	public static int previewPlayLimitTime = 1;	
	public static string contentBundleUrl = "http://patch.content.example";	// 패치서버	

	/// <summary>
	/// Indexed by content level minus one; see IsServiceEnableContent.
	/// </summary>
	public static bool[] contentServiceStatus = {true, true, false, false};

	private OBBEVOServiceDataParser parser;
	public static string csAddress;
	public static string latestVersion;
	public static bool forceUpdate;
	public static bool submitMode;
	public static string[] promotionProducts;
	public static string[] freeEpisodes;

	public static string[] forceServiceStatusVers;

	public static SkinStruct splashSkinInfo = new SkinStruct();
	public static SkinStruct skinInfo = new SkinStruct();
	public static SkinStruct shopSkinInfo = new SkinStruct();
	public static bool isTestUser = false;

	private int singleEpisodePoint;
	private bool isCouponEnable;
	string iosStoreUrl= "https://itunes.apple.com/kr/app/sample-app/idYOUR_APP_ID?mt=8";
	string androidStoreUrl = "https://play.google.com/store/apps/details?id=com.example.app";

	private OBBEVOSplashSceneMain splashMono;
	
	private OBBEVOServiceClient () { }
	
	public void LoadXml(MonoBehaviour mono)
    {
		// Must be the splash scene component, because the load callback ends by calling
		// InitiateSplashUI on it.
		splashMono = mono as OBBEVOSplashSceneMain;
		 new HTTPXMLDataLoader().Load(mono, "http://cdn.content.example/obbevo/data/obbevo_service.xml", OnFinishLoadServiceXml);
    }
	
	void OnFinishLoadServiceXml(HTTPXMLDataLoaderResult res)
	{
		// 정상적으로 받아온 경우
		 if(res.complete)
		 {
			 XmlDocument mDoc = new XmlDocument();
			 // With no resolver, external entities and DTDs referenced by the XML are not fetched.
			 mDoc.XmlResolver = null;
			 string data = res.data;
			 mDoc.LoadXml( data );

			 //파일 save                        
			 SaveData(data);
			 // Saving before parsing keeps the downloaded text as the fallback for a later failed
			 // load.
			 SetData(mDoc);
			 PDebug.Log("obbevo_service.xml 정상적으로 받아옴");            
		}
		else
		{
			XmlDocument mDoc = new XmlDocument();
			mDoc.XmlResolver = null;

			string data = LoadData();
         // 파일 load

			if(!string.IsNullOrEmpty(data))
			{
				mDoc.LoadXml( data );
				SetData(mDoc);
				PDebug.Log("obbevo_service.xml 비정상적으로 받아옴 - 로컬에 저장한 데이터 로드");

			}
			else
			{
				if (Pritevio.Obbevo.Resource.GetTextAsset("string_obbevo_kr") == null)
					PDebug.LogError("String 테이블이 없음");
				else
					PDebug.LogError("String 테이블이 있음");

				PDebug.Log("[OBBEVOServiceClient.cs] 최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
				//긴급하게 팝업을 띄워서 게임을 못하게 만들어야 함.
				PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
				// Returns before the splash UI starts, leaving the app on the error popup.
				return;
			}
		}
		 submitMode = true;
		 splashMono.InitiateSplashUI();
	}

	public void SetData(XmlDocument xmlDoc)
	{
		// Parse results are written straight into the instance fields through ref arguments.
		parser = new OBBEVOServiceDataParser(xmlDoc);
		parser.ParsingSpecialProduct(ref singleEpisodePoint);

		parser.ParsingStoreURL(ref iosStoreUrl, ref androidStoreUrl);
		parser.ParsingCouponService(ref isCouponEnable);
	}


   public static OBBEVOServiceClient GetService () {
      // Created lazily on first use; the private constructor keeps other code from making
      // instances.
      if (instance == null)
           instance = new OBBEVOServiceClient();
      return instance;
   }

	public static int GetSingleEpisodePointCost()
	{
		return GetService().singleEpisodePoint;
	}

	public static bool IsFreeEpisode( string epId)
	{
		if (freeEpisodes == null) 	return false;


		// Exact, case-sensitive match against the configured free episode ids; a null list means
		// none are free.
		for( int i =0; i < freeEpisodes.Length; i++)
		{
			if ( freeEpisodes[i].Equals(epId))	
				return true;
		}

		return false;
	}

	public static bool IsServiceEnableContent(int level)
	{
		// Levels start at 1: level 1 reads index 0 and level 3 reads index 2, which is false in
		// the default array. Levels below 1 or past the array return false.
		int index = level - 1;
		if (contentServiceStatus.Length <= index) return false;
		if (index < 0 ) return false;
		
		return contentServiceStatus[index];
	}


	#region SAVE/LOAD
	
	private static void SaveData (string xmlData) {		
		Ralnerel.Util.LocalMemory.Save<string>(KEY_XMLDATA, xmlData);
	}

	private static string LoadData () {
		 return Ralnerel.Util.LocalMemory.Load<string>(KEY_XMLDATA);
	}

	/// <summary>
	/// Local storage key for the last successfully loaded service XML.
	/// </summary>
	private static string  KEY_XMLDATA = "obbevo_service_xmldata";
	#endregion

	public static string GetAndroidStoreURL()
	{
		return GetService().androidStoreUrl; 
	}
	public static string GetIosStoreURL()
	{
		return GetService().iosStoreUrl;
	}

	public static bool GetIsCouponEnable()
	{
		return GetService().isCouponEnable;			
	}

	public static SkinStruct GetSplashSkinInfo()
	{
		 return splashSkinInfo;
	}

	public static SkinStruct GetSkinInfo()
	{
		return skinInfo;
	}

	public static SkinStruct GetShopSkinInfo()
	{
		return shopSkinInfo;
	}
}
