/*
 * Reads the downloaded service XML and copies its settings into static fields of
 * OBBEVOServiceClient, so one constructor call fills shared state that the rest of the app reads.
 * The constructor works through test users, URLs, per-level content status, free episodes and then
 * the splash, main and shop skins, skipping each step whose node is missing. The Parsing methods
 * run later on the same stored document and hand their results back through ref parameters,
 * leaving them unchanged when their top node is missing. CompareVersion is a standalone numeric
 * comparison of dotted versions that the status step uses.
 */
using System.Xml;
using System;
using Ralnerel;

public class OBBEVOServiceDataParser
{
		/// <summary>
		/// Kept from the constructor so the Parsing methods can query the same document later.
		/// </summary>
		private	XmlDocument		xmlDoc;

		public OBBEVOServiceDataParser (XmlDocument xmlDoc)
		{
				this.xmlDoc = xmlDoc;

				// isTestUser is only touched when a non-empty test list exists. It is then reset
				// to false and set true if any comma-separated entry equals this device's UDID
				// exactly, e.g. "a,b" matches UDID "b", but "a, b" would not because the space is
				// kept.
				XmlNode testNode = xmlDoc.SelectSingleNode ("data/test");
				if (testNode != null && !string.IsNullOrEmpty (testNode.InnerText)) {
						OBBEVOServiceClient.isTestUser = false;
						string[] testArr = testNode.InnerText.Split (',');

						string strUDID = Ralnerel.RalnerelApplicationContext.GetConext ().GetAccountManager ().GetUDID ();
					
						for (int i = 0; i < testArr.Length; i++) {
								if (testArr [i].Equals (strUDID)) {
										OBBEVOServiceClient.isTestUser = true;
										PDebug.Log ("Test User : " + testArr [i]);
										break;
								}
						}
				}

				// The CDN bundle URL wins: the plain android entry is read only when android_cdn
				// is missing, and with neither present contentBundleUrl keeps its previous value.
				if (xmlDoc.SelectSingleNode ("data/bundle_base_url/android_cdn") != null) {
						OBBEVOServiceClient.contentBundleUrl = xmlDoc.SelectSingleNode ("data/bundle_base_url/android_cdn").InnerText;
				} else if (xmlDoc.SelectSingleNode ("data/bundle_base_url/android") != null) {
						OBBEVOServiceClient.contentBundleUrl = xmlDoc.SelectSingleNode ("data/bundle_base_url/android").InnerText;					
				}

				if (xmlDoc.SelectSingleNode ("data/patch_url/android") != null) {
						OBBEVOServiceClient.Patch.url = xmlDoc.SelectSingleNode ("data/patch_url/android").InnerText;			
				}

				if (xmlDoc.SelectSingleNode ("data/web/faq") != null) {
						OBBEVOServiceClient.Web.faq = xmlDoc.SelectSingleNode ("data/web/faq").InnerText;			
				}

				if (xmlDoc.SelectSingleNode ("data/web/notice") != null) {
						OBBEVOServiceClient.Web.notice = xmlDoc.SelectSingleNode ("data/web/notice").InnerText;			
				}

				if (xmlDoc.SelectSingleNode ("data/web/privacy") != null) {
						OBBEVOServiceClient.Web.privacy = xmlDoc.SelectSingleNode ("data/web/privacy").InnerText;			
				}
		
				if (xmlDoc.SelectSingleNode ("data/web/term") != null) {
						OBBEVOServiceClient.Web.term = xmlDoc.SelectSingleNode ("data/web/term").InnerText;			
				}

				// Presence is checked on resources_list, but SetResourceList receives only its
				// android child, not resources_list itself.
				if (xmlDoc.SelectSingleNode ("data/resources_list") != null) {
						OBBEVOServiceClient.Patch.SetResourceList (xmlDoc.SelectSingleNode ("data/resources_list/android"));
				}

				if (xmlDoc.SelectSingleNode ("data/updateStoreUrl") != null) {
						OBBEVOServiceClient.updateStoreUrl = xmlDoc.SelectSingleNode ("data/updateStoreUrl").InnerText;			
				}

				if (xmlDoc.SelectSingleNode ("data/default_lang") != null) {
						OBBEVOServiceClient.defaultLanguage = xmlDoc.SelectSingleNode ("data/default_lang").InnerText;			
				}
				// OBBEVO_Serivce_Status  BEGIN
				XmlNode nodeContentSatus = xmlDoc.SelectSingleNode ("data/episode_content");
				if (nodeContentSatus != null) {
						// force_condition lists versions as ver children. The new array replaces
						// forceServiceStatusVers and is empty when there are no ver nodes.
						XmlNode forceStatusVersNode = nodeContentSatus.SelectSingleNode ("force_condition");
						if (forceStatusVersNode != null) {
								XmlNodeList forceVerNodeList = forceStatusVersNode.SelectNodes ("ver");
								string[] forceVerArray = new string[forceVerNodeList.Count];
								for (int i = 0; i < forceVerNodeList.Count; i++) {
										forceVerArray [i] = forceVerNodeList [i].InnerText;
								}
								OBBEVOServiceClient.forceServiceStatusVers = forceVerArray;
						}


						XmlNode statusNode = nodeContentSatus.SelectSingleNode ("service_status");
						if (statusNode != null) {
								// level1 to level4 fill indexes 0 to 3 of contentServiceStatus.
								// bool.Parse accepts True or False in any case and throws on other
								// text, which stops the rest of the constructor.
								for (int i = 1; i <= 4; i++) {
										XmlNode levelNode = statusNode.SelectSingleNode ("level" + i);
										if (levelNode != null) {
												bool isServiceUse = bool.Parse (levelNode.InnerText.ToString ());
												OBBEVOServiceClient.contentServiceStatus [i - 1] = isServiceUse;
	
												string strForceCondition = string.Empty;
												XmlNode conditionNode = levelNode.Attributes.GetNamedItem ("condition");
												
												if (conditionNode != null) {
														strForceCondition = conditionNode.Value;
												}

												// A non-empty condition attribute overrides the
												// level's value when CompareVersion("2.6.3", ver) is
												// zero or more for any listed version, i.e. that
												// version is at or below 2.6.3. Example: for
												// versions {"2.7.0","2.6.1"}, 2.7.0 gives -1 and is
												// passed over, 2.6.1 gives 1, so condition="false"
												// sets the level false.
												if (!string.IsNullOrEmpty (strForceCondition)) {
														for (int j = 0; j < OBBEVOServiceClient.forceServiceStatusVers.Length; j++) {				
															if (CompareVersion ("2.6.3", OBBEVOServiceClient.forceServiceStatusVers [j]) >= 0) {
																		isServiceUse = bool.Parse (strForceCondition);
																		OBBEVOServiceClient.contentServiceStatus [i - 1] = isServiceUse;

																		break;
																}
														}
												}
										}

								}
						}

						XmlNode freeNode = nodeContentSatus.SelectSingleNode ("free");
						if (freeNode != null) {

								// The free list is rebuilt each time with one trimmed entry per
								// episode node, so a free node with no episodes leaves an empty
								// array.
								XmlNodeList enpList = freeNode.SelectNodes ("episode");
								int cnt = enpList.Count;

								OBBEVOServiceClient.freeEpisodes = new string[cnt];

								for (int i = 0; i < cnt; i++) {
										OBBEVOServiceClient.freeEpisodes [i] = enpList [i].InnerText.ToString ().Trim ();
								}
						}
				}
				// OBBEVO_Serivce_Status END

				// BEGIN background
				XmlNode skinNode = xmlDoc.SelectSingleNode ("data/isvisible_contents/skins");
				if (skinNode != null) {
						XmlNode splashNode = skinNode.SelectSingleNode ("splash_skin");
								
						if (splashNode != null) {
								// Only entries for the running platform are used: on Android those
								// with os "android", elsewhere any os except "android". Entries
								// without an os attribute are skipped, and when several entries
								// match, later ones overwrite fields set by earlier ones.
								XmlNodeList splashList = splashNode.SelectNodes ("platform");
								if (splashList.Count > 0) {
										for (int i = 0; i < splashList.Count; i++) {
												XmlNode platformNode = splashList [i];
												if (platformNode.Attributes.GetNamedItem ("os") != null) {
														string platformName = platformNode.Attributes.GetNamedItem ("os").InnerText;

														if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
																if (!platformName.Equals ("android"))
																		continue;
														} else {
																if (platformName.Equals ("android"))
																		continue;
														}

														if (platformNode.SelectSingleNode ("id") != null) {
																OBBEVOServiceClient.splashSkinInfo.id = platformNode.SelectSingleNode ("id").InnerText;
														}

														if (platformNode.SelectSingleNode ("period") != null) {
																OBBEVOServiceClient.splashSkinInfo.SetPeriodDate (platformNode.SelectSingleNode ("period").InnerText);
														}

														if (platformNode.SelectSingleNode ("activity") != null) {
																OBBEVOServiceClient.splashSkinInfo.SetIsActivity (bool.Parse (platformNode.SelectSingleNode ("activity").InnerText));
														}

														if (platformNode.SelectSingleNode ("bgcolor") != null) {
																XmlNode colorNode = platformNode.SelectSingleNode ("bgcolor");
																if (colorNode.Attributes.GetNamedItem ("use") != null) {
																		OBBEVOServiceClient.splashSkinInfo.isUseBG = bool.Parse (colorNode.Attributes.GetNamedItem ("use").InnerText);
																}

																// bgcolor text must be four comma-separated integers
																// r,g,b,a, e.g. "255,128,0,255". Any other count
																// resets the color to white and turns isUseBG off,
																// even if the use attribute said true. A non-integer
																// part makes int.Parse throw.
																string[] data = colorNode.InnerText.Split (',');
																if (data.Length == 4) {
																		int r = int.Parse (data [0]);
																		int g = int.Parse (data [1]);
																		int b = int.Parse (data [2]);
																		int a = int.Parse (data [3]);
																		OBBEVOServiceClient.splashSkinInfo.bgColor = OBBEVOColor.FloatColorValue (r, g, b, a);
																} else {
																		OBBEVOServiceClient.splashSkinInfo.bgColor = UnityEngine.Color.white;
																		OBBEVOServiceClient.splashSkinInfo.isUseBG = false;
																}
															
														}

												}
										}
								}
						}

						// The main skin uses the same platform rule and color handling as the
						// splash skin, but fills skinInfo.
						XmlNode mainNode = skinNode.SelectSingleNode ("main_skin");
								
						if (mainNode != null) {
								XmlNodeList mainList = mainNode.SelectNodes ("platform");
								if (mainList.Count > 0) {
										for (int i = 0; i < mainList.Count; i++) {
												XmlNode platformNode = mainList [i];
												if (platformNode.Attributes.GetNamedItem ("os") != null) {
														string platformName = platformNode.Attributes.GetNamedItem ("os").InnerText;
														if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
																if (!platformName.Equals ("android"))
																		continue;
														} else {
																if (platformName.Equals ("android"))
																		continue;
														}

														if (platformNode.SelectSingleNode ("id") != null) {
																OBBEVOServiceClient.skinInfo.id = platformNode.SelectSingleNode ("id").InnerText;
														}

														if (platformNode.SelectSingleNode ("period") != null) {
																OBBEVOServiceClient.skinInfo.SetPeriodDate (platformNode.SelectSingleNode ("period").InnerText);
														}

														if (platformNode.SelectSingleNode ("activity") != null) {
																OBBEVOServiceClient.skinInfo.SetIsActivity (bool.Parse (platformNode.SelectSingleNode ("activity").InnerText));
														}

														if (platformNode.SelectSingleNode ("bgcolor") != null) {
																XmlNode colorNode = platformNode.SelectSingleNode ("bgcolor");
																if (colorNode.Attributes.GetNamedItem ("use") != null) {
																		OBBEVOServiceClient.skinInfo.isUseBG = bool.Parse (colorNode.Attributes.GetNamedItem ("use").InnerText);
																}

																string[] data = colorNode.InnerText.Split (',');
																if (data.Length == 4) {
																		int r = int.Parse (data [0]);
																		int g = int.Parse (data [1]);
																		int b = int.Parse (data [2]);
																		int a = int.Parse (data [3]);
																		OBBEVOServiceClient.skinInfo.bgColor = OBBEVOColor.FloatColorValue (r, g, b, a);
																} else {
																		OBBEVOServiceClient.skinInfo.bgColor = UnityEngine.Color.white;
																		OBBEVOServiceClient.skinInfo.isUseBG = false;
																}


														}

												}
										}
								}
						}

						//shop
						XmlNode shopNode = skinNode.SelectSingleNode ("shop_skin");
								
						// Unlike the splash and main skins, shop entries are matched by comparing
						// their os text with the runtimePlatform string from the service
						// environments, not by the Android check.
						if (shopNode != null) {
								XmlNodeList shopList = shopNode.SelectNodes ("platform");
								for (int i = 0; i < shopList.Count; i++) {
										XmlNode platformNode = shopList [i];
									
										string platformName = string.Empty;
										if (platformNode.Attributes.GetNamedItem ("os") != null) {
												platformName = platformNode.Attributes.GetNamedItem ("os").InnerText;
										}

										if (platformName != Ralnerel.RalnerelApplicationContext.GetConext ().GetServiceEnvironments ().runtimePlatform) {
												continue;
										}

										if (platformNode.SelectSingleNode ("id") != null) {
												OBBEVOServiceClient.shopSkinInfo.id = platformNode.SelectSingleNode ("id").InnerText;
										}

										if (platformNode.SelectSingleNode ("period") != null) {
												OBBEVOServiceClient.shopSkinInfo.SetPeriodDate (platformNode.SelectSingleNode ("period").InnerText);
										}

										if (platformNode.SelectSingleNode ("activity") != null) {
												OBBEVOServiceClient.shopSkinInfo.SetIsActivity (bool.Parse (platformNode.SelectSingleNode ("activity").InnerText));
										}

										if (platformNode.SelectSingleNode ("bgcolor") != null) {
												XmlNode colorNode = platformNode.SelectSingleNode ("bgcolor");
												if (colorNode.Attributes.GetNamedItem ("use") != null) {
														OBBEVOServiceClient.shopSkinInfo.isUseBG = bool.Parse (colorNode.Attributes.GetNamedItem ("use").InnerText);
												}

												string[] data = colorNode.InnerText.Split (',');
												if (data.Length == 4) {
														int r = int.Parse (data [0]);
														int g = int.Parse (data [1]);
														int b = int.Parse (data [2]);
														int a = int.Parse (data [3]);
														OBBEVOServiceClient.shopSkinInfo.bgColor = OBBEVOColor.FloatColorValue (r, g, b, a);
												} else {
														OBBEVOServiceClient.shopSkinInfo.bgColor = UnityEngine.Color.white;
														OBBEVOServiceClient.shopSkinInfo.isUseBG = false;
												}

										
										}

								}
						}
				}
				// END background 
		}

		/// <summary>
		/// Reads the point attribute of special_product/single_product into singlePoint.
		/// singlePoint is left unchanged when the document, either node or the attribute is
		/// missing. If the attribute is present but not an integer, int.TryParse sets it to 0.
		/// </summary>
		public void ParsingSpecialProduct (ref int singlePoint)
		{

				if (xmlDoc == null)
						return;

				XmlNode specialNode = xmlDoc.SelectSingleNode ("data/special_product");
				if (specialNode == null) {
						return;
				}

				var nodeSingleProduct = specialNode.SelectSingleNode ("single_product");			

				XmlNode nodeAttrpoint = nodeSingleProduct != null ? nodeSingleProduct.Attributes.GetNamedItem ("point") : null;				   

				if (nodeSingleProduct != null && nodeAttrpoint != null) {					
						int.TryParse (nodeAttrpoint.Value, out singlePoint);
				}				
		}

		/// <summary>
		/// Compares dotted versions part by part as integers and returns a negative, zero or
		/// positive value like int.CompareTo. Missing parts count as 0 and non-numeric parts parse
		/// to 0, so "2.6" equals "2.6.0". "2.10" is greater than "2.9" because 10 &gt; 9, not
		/// because of text order.
		/// </summary>
		public static int CompareVersion (string a, string b)
		{
				string[] pa = a.Split ('.');
				string[] pb = b.Split ('.');
				int n = Math.Max (pa.Length, pb.Length);
				for (int k = 0; k < n; k++) {
						int va = 0, vb = 0;
						if (k < pa.Length)
								int.TryParse (pa [k], out va);
						if (k < pb.Length)
								int.TryParse (pb [k], out vb);
						if (va != vb)
								return va.CompareTo (vb);
				}
				return 0;
		}

		/// <summary>
		/// Leaves both URLs unchanged when web/store is missing; otherwise reads the global ios and
		/// android entries.
		/// </summary>
		public void ParsingStoreURL (ref string ios, ref string android)
		{
				XmlNode storeNode = xmlDoc.SelectSingleNode ("data/web/store");
				if (storeNode == null) {
						return;
				}

				ios = storeNode.SelectSingleNode ("global/ios").InnerText;
				android = storeNode.SelectSingleNode ("global/android").InnerText;		
		}

		/// <summary>
		///  OBBEVO Coupon On/Off 체크
		/// </summary>
		/// <param name="isCouponEnable">반활 시 사용 설정</param>
		public void ParsingCouponService (ref bool isCouponEnable)
		{

				// Every coupon entry whose os is exactly "android" sets the flag, so the last such
				// entry decides. The flag becomes true only when the coupon_enable text is exactly
				// "true" (case-sensitive), and it stays unchanged when no android entry exists.
				XmlNodeList datas = xmlDoc.SelectNodes ("data/isvisible_contents/coupon_service/coupon");

				for (int i = 0; i < datas.Count; ++i) {
					
						XmlNode node = datas [i];

						string os = node.SelectSingleNode ("os").InnerText;

						if (os == "android") {							
								isCouponEnable = node.SelectSingleNode ("coupon_enable").InnerText.CompareTo ("true") == 0 ? true : false;
						}
				}
		}
}
