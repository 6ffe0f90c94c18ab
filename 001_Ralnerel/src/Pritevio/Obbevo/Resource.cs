/*
 * Holds the text asset bundle handed over by the bundle loader and serves text assets from it; it
 * also serves default profile textures from Resources. The bundle lives in a static field, so
 * every Resource instance shares it, and it stays until another SetBundleResource call replaces
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Pritevio.Obbevo
{
		/**
		 * Resource class.
		 */
		public class Resource : IBindingBundleResource
		{
				/// <summary>
				/// Null until a dictionary with the "text_asset" key is bound; while null,
				/// GetTextAsset returns null.
				/// </summary>
				private static AssetBundle textAssetBundle;

				public Resource ()
				{
				}

				/**
				 * Reference setting to AssetBundle
				 */
				public void SetBundleResource (Dictionary<string, AssetBundle> bundles)
				{
						// Entries other than ResID.TEXT are ignored, and a dictionary without that
						// key leaves the earlier bundle in place.
						foreach (KeyValuePair<string, AssetBundle> bundle in bundles) {
								if (bundle.Key == ResID.TEXT) {	
										textAssetBundle = bundle.Value;
								}
						}
				}

				/**
				 * Return text asset as filename of xml
				 */
				public static TextAsset GetTextAsset (string textAssetName)
				{
						// Returns null both when no bundle is bound and when the name is not in
						// the bundle, so callers must check the result.
						TextAsset ta = null;

						if (textAssetBundle != null) {
								ta = textAssetBundle.Load (textAssetName, typeof(TextAsset)) as TextAsset;
					
								if (ta == null) {
										PDebug.Log ("[ERROR!!!] not find text asset - " + textAssetName);
										PDebug.LogError ("not find text asset - " + textAssetName);
								}
			
						} else {
								PDebug.Log ("[ERROR!!!] asset bundle file is null.");
						}

						return ta;
				}

				/**
				 * Gets the profile default tex.
				 * @param pid
				 * @return
				 */
				public static Texture GetProfileDefaultTex(string pid = null)
				{	
						ProfileData[] profileInfo = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();
					
					if(profileInfo != null)
					{
						for(int i = 0; i < profileInfo.Length; i++)
						{
							// The profile's position picks the image, e.g. index 0 gives
							// "profile_img01" and index 9 gives "profile_img010".
							if(profileInfo[i].pf_id == pid)
								return Resources.Load("profile_img0" + (i+1)) as Texture;
						}	
					}
					
					// Used when the profile list is null or no pf_id matches pid.
					return Resources.Load("profile_img01") as Texture;
				}

				/**
				 * Resource ID List
				 */
				public struct ResID
				{
						/////////////////////////////////////////////////////////////////////////////////
						// Text Assets
						/////////////////////////////////////////////////////////////////////////////////
						// XML Data
						public const string TEXT = "text_asset";
				}
		}
}
