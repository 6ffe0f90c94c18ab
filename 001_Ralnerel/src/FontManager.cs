/*
 * Chooses and installs the UI fonts for the current service language. Init downloads the font XML
 * and FontDataController parses it. CheckFontLang then either falls back to built-in fonts in
 * Resources or downloads the language's asset bundle through Unity's versioned cache and loads
 * fonts from it. Both paths write the fonts into the Font_Normal and Font_Bold prefabs.
 * FinishChangeFont then reports 100 percent, invokes onFinish and destroys this object, so each
 * instance performs one font change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class FontManager : MonoBehaviour {

	private const string FONT_DATA_PATH = "http://cdn.contenthost.example/obbevo/data/obbevo_font.xml";

	public delegate void SetProgressVersionCached(bool isCached);
	public delegate void OnProgress(int per);
	public delegate void Callback();

	public SetProgressVersionCached setProgressVersionCached;
	public OnProgress onProgress;
	public Callback onFinish;

	private FontDataController fontDataController = new FontDataController();
	private FontData fontData;
	private AssetBundle bundle;
	private int version;
	/// <summary>
	/// Names of the built-in fallback fonts under Resources/Fonts, used when no entry matches the
	/// language or a bundle font cannot be loaded.
	/// </summary>
	private string normalFontName = "NotoSansKR-Medium";
	private string boldFontName = "NotoSansKR-Bold";
	private string url = string.Empty;

	public void Init()
	{
		// Keeps the manager alive across scene loads until FinishChangeFont destroys it.
		DontDestroyOnLoad(gameObject);
		CheckFontXML();
	}

	private void CheckFontXML()
	{
		HTTPXMLDataLoader httpXMLDataLoader = new HTTPXMLDataLoader();
		httpXMLDataLoader.Load (this, FONT_DATA_PATH, OnFontXMLLoadComplete);
	}

	private void OnFontXMLLoadComplete(HTTPXMLDataLoaderResult res)
	{
		fontDataController.Parsing(res);
		CheckFontLang();
	}
	
	private void CheckFontLang()
	{
		string lang = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().language;
		fontData = fontDataController.GetFontData(lang);
		
		// An empty language means GetFontData found no entry for this language.
		if(string.IsNullOrEmpty(fontData.language))
		{
			ResetFont();
			return;
		}
		else
		{
			// The ver attribute becomes the cache version, e.g. "3" caches the bundle under
			// version 3, so changing it in the XML forces a new download.
			version = int.Parse(fontData.fontVersion);
			url = fontData.bundleUrl;
			if(setProgressVersionCached != null) setProgressVersionCached(Caching.IsVersionCached(url, version));
			StartCoroutine(DownloadAndCache());
		}
	}
	
	IEnumerator DownloadAndCache()
	{
		// Wait for the Caching system to be ready
		while(!Caching.ready)
			yield return null;

		// Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
		using(WWW www = WWW.LoadFromCacheOrDownload(url, version))
		{
			while (!www.isDone)
			{
				// Progress from 0.0 to 1.0 is scaled to percent and truncated, e.g. 0.375 becomes
				// 37.
				if(onProgress != null) onProgress((int)(www.progress * 100));
				yield return null;
			}
			
			if (www.error != null)
			{
				// ResetFont already finishes the change, and the throw then ends the coroutine
				// before the FinishChangeFont call below.
				ResetFont();
				Debug.LogError("www.error");
				throw new Exception("WWW download had an error:" + www.error);
			}

			bundle = www.assetBundle;
			SetFont();
			// Unload(false) frees the bundle but keeps the fonts already loaded from it, so it
			// must come after SetFont.
			bundle.Unload(false);
		}

		yield return null;
		FinishChangeFont();
	}

	private void ResetFont()
	{
		Font normalFont = Resources.Load ("Fonts/"+normalFontName, typeof(Font)) as Font;
		Font boldFont = Resources.Load ("Fonts/"+boldFontName, typeof(Font)) as Font;
		
		if (normalFont != null)
		{
			SetFontPrefab("Font_Normal", normalFont);
		}

		if (boldFont != null)
		{
			SetFontPrefab("Font_Bold", boldFont);
		}
		FinishChangeFont();
	}

	private void SetFont()
	{
		if(onProgress != null) onProgress(100);
		SetNormalFont(fontData.normalFontName);
		SetBoldFont(fontData.boldFontName);
	}

	private void SetNormalFont(string fontName)
	{
		// A fonttype attribute containing "bitmap" selects a bitmap font built from bundle assets;
		// otherwise a dynamic Font asset is loaded by name.
		if(fontData.normalFontType.Contains("bitmap"))
		{
			SetBitMapFontPrefab("Font_Normal", fontName);
		}
		else
		{
			Font normalFont = bundle.Load(fontName, typeof(Font)) as Font;

			if (normalFont == null || normalFont.material == null)
			{
				// fontName is the bundle asset name, while the built-in fallback uses the
				// normalFontName field.
				normalFont = Resources.Load ("Fonts/"+normalFontName, typeof(Font)) as Font;
			}

			SetFontPrefab("Font_Normal", normalFont);
		}
	}
	
	private void SetBoldFont(string fontName)
	{
		if(fontData.boldFontType.Contains("bitmap"))
		{
			SetBitMapFontPrefab("Font_Bold", fontName);
		}
		else
		{
			Font boldFont = bundle.Load(fontName, typeof(Font)) as Font;

			if (boldFont == null || boldFont.material == null)
			{
				boldFont = Resources.Load ("Fonts/"+boldFontName, typeof(Font)) as Font;
			}

			SetFontPrefab("Font_Bold", boldFont);
		}
	}

	private void SetBitMapFontPrefab(string prefabName, string bitMapFontName)
	{
		GameObject obj = Resources.Load("Fonts/" + prefabName) as GameObject;
		if(obj == null) return;

		UIFont uiFont = obj.GetComponent<UIFont>();
		// Cleared so the UIFont uses the bitmap font data and material set below.
		uiFont.dynamicFont = null;

		// The bitmap font needs a TextAsset and a Material in the bundle that share
		// bitMapFontName.
		TextAsset txt = bundle.Load(bitMapFontName, typeof(TextAsset)) as TextAsset;
		byte[] bytes = txt.bytes;
		BMFont bf = new BMFont();
		new BitMapFontBuilder(bf, bitMapFontName, bytes); // construct font via custom component
		uiFont.bmFont = bf;

		Material mat = bundle.Load(bitMapFontName, typeof(Material)) as Material;
		uiFont.material = mat;
	}

	private void SetFontPrefab(string prefabName, Font fnt)
	{
		// Edits the prefab asset returned by Resources.Load, not an instance in the scene.
		GameObject obj = Resources.Load("Fonts/" + prefabName) as GameObject;
		if(obj == null) return;
		
		UIFont uiFont = obj.GetComponent<UIFont>();
		uiFont.dynamicFont = fnt;
		uiFont.material = fnt.material;
	}
	
	private void FinishChangeFont()
	{
		// On success this is the second 100 report, since SetFont sends one too.
		if(onProgress != null) onProgress(100);
		if(onFinish != null) onFinish();
		DestroyObject(gameObject);
	}
}
