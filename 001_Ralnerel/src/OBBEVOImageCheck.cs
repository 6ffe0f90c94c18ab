/*
 * Builds language-specific asset names and paths by adding an underscore and a language code,
 * taken either from the current service language or from the client default.
 */
using UnityEngine;
using System;


public class OBBEVOImageCheck  {

    private static OBBEVOImageCheck instance;

    public OBBEVOImageCheck()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 원하는 이미지 이름을 가져온다.
    /// </summary>	
    /// <param name="_imgName">이미지 이름.</param>
	public static string GetImageName( string _imgName )
	{
		string country  = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
		// For example, "btn" with language "en" gives "btn_en".
		string imageName = string.Format("{0}_{1}", _imgName, country);		
		return imageName;
	}


	public static string GetImageUrlByCountry(string xmlUrl)
	{
		// The suffix goes before the last dot, so "a/b.png" becomes "a/b_en.png". With no dot the
		// index is -1 and Insert throws.
		int index = xmlUrl.LastIndexOf(".");
		string country  = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;

		string lang = "_" + country;
		string imageName = xmlUrl.Insert(index, lang);

		return imageName;
	}

	public static string GetImageUrlDefault(string xmlUrl)
	{
		int index = xmlUrl.LastIndexOf(".");
		string country  = OBBEVOServiceClient.defaultLanguage;
		
		string lang = "_" + country;
		string imageName = xmlUrl.Insert(index, lang);
		
		return imageName;

	}

	public static string GetImageUrlByLocal(string xmlUrl, string localUrl)
    {
        string _url = GetImageUrlByCountry(xmlUrl);
        int index = _url.LastIndexOf("/");
        // Keeps only the localized file name after the last slash and puts localUrl in front of
        // it, so "x/y/b_en.png" with "local/" gives "local/b_en.png".
        string removed_url = _url.Substring(0, index + 1);
        string last_url = _url.Replace(removed_url, localUrl);
        return last_url;
    }
}
