/*
 * Base for API requests. A subclass constructor calls SetUrl, which picks retry and time-out
 * options, then subscribes its callback and calls AddParameter to fill the POST form.
 * ApiRequestController sends the form, and the task controller then calls Parsing, Invoke and
 * Dispose in that order. Parsing turns the response into a JSON node and a res code and shows
 * error popups. Subclasses replace resultData before calling it and read nodeJ after it.
 */
using UnityEngine;
using SimpleJSON;
using System.Text;
using System;
using System.Collections.Generic;

public class BaseApiRequest : IApiData {

    string url;

	Dictionary<string, string> postParameterDic = new Dictionary<string, string> ();

	string totalLog;

	/// <summary>
	/// Subclasses swap this for a derived result type before calling base.Parsing.
	/// </summary>
	protected ApiResultData resultData = new ApiResultData ();

	protected JSONNode nodeJ = new JSONNode ();

	WWWForm form = new WWWForm ();

	PlatformWWWObject platformWWWObject = new PlatformWWWObject ();

	public event delegateCallBackEvent OnCallBackEvent;

	public event delegateCallBackEvent OnCallBackEvent2;

	ApiOptionData apiOptionData = new ApiOptionData ();

		
	public string URL {
		get {
			return url; 
		}
	}

	public WWWForm WWWForm {
		get {
			return form; 
		}
	}

	public PlatformWWWObject PlatformWWWObject {
		get {
			return platformWWWObject; 
		}
	}

	public ApiResultData ResultData {
		get {
			return resultData;
		}
	}

	public ApiOptionData ApiOptionData {
		get {
			return this.apiOptionData;
		}
	}

    public void SetUrl(string url)
    {
        this.url = url;

        SetOptionData();
    }

    void SetOptionData()
    {
        Dictionary<string, ApiOptionData> apiOptionDataTable = PritevioPlatform.GetTableData().GetApiOptionDataController().ApiOptionDataTable;

        // The option key is the URL minus the base, with a leading slash: sen/quest/questRequest
        // becomes /sen/quest/questRequest.
        StringBuilder stringBuilder =  new StringBuilder(url); ;

        stringBuilder.Replace(ConstAPIUrl.API_URL, string.Empty);

        string key = stringBuilder.ToString();

        key = "/" + key;

        PDebug.TalrerenLog(key);

        if ( apiOptionDataTable.ContainsKey(key) )
        {
            apiOptionDataTable.TryGetValue(key, out this.apiOptionData);
        }
        else
        {

            PDebug.TalrerenLog("load default");

            // Falls back to the table's default entry, then to built-in values: retry on, 8 second
            // time-out, two retries.
            if ( apiOptionDataTable.TryGetValue("default", out this.apiOptionData))
            {
                PDebug.TalrerenLog(" default 불러오기 성공");
            }
            else
            {
                this.apiOptionData = new ApiOptionData();

                apiOptionData.retry = true;
                apiOptionData.time_out = 8;
                apiOptionData.retry_max_count = 2;
                apiOptionData.type = "platform VerCheck Api";
            }
        }

    }


	public virtual void AddParameter ()
	{
		// Common fields sent with every request, before the subclass adds its own.
		AddFieldData ("app_id", "1000000001");

		AddFieldData ("os", "android");

		AddFieldData ("client_uid", SystemInfo.deviceUniqueIdentifier);

		AddFieldData("c_ver", "2.6.3");

		AddFieldData ("country", Ralnerel.RalnerelApplicationContext.GetConext ().GetServiceEnvironments ().country);
		AddFieldData ("language", Ralnerel.RalnerelApplicationContext.GetConext ().GetServiceEnvironments ().language);
		AddFieldData ("time_zone", Ralnerel.RalnerelApplicationContext.GetConext ().GetServiceEnvironments ().GetTimezoneName ());
	}

	public virtual void Parsing ()
	{
		// IsSuccess also stores the response text that is read here.
		if (platformWWWObject.IsSuccess ()) {
			nodeJ = JSONNode.Parse (platformWWWObject.SuccessWWWText);

			string resString = nodeJ ["res"].Value;

			resultData.res = resString;

			// On the main scene this code shows a popup that is hard to dismiss; confirming it
			// restarts from the splash scene.
			if( resultData.res == "-200100" )
			{
				if(Application.loadedLevelName == "Obbevo_Main_Scene" ){
					PlatformUiCamera.Instance.SystemUICameraSetActive( true , true);

					AlertPopup.OnSubmitCallback submitCallback = null;

					AlertPopup popup = AlertPopupController.GetAlertPopup();

					submitCallback = RestartApp;
					popup.PreventEasyClose();
					popup.Show(PritevioPlatform.GetLocalizeManager().ReturnId( "error"+ResultData.res ), PritevioPlatform.GetLocalizeManager().ReturnId( "btn_confirm" ), submitCallback);
				}
			}
			else if ( resString != "0" && resString != "-1" 
			         && Application.loadedLevelName == "Obbevo_Main_Scene")
			{
				// Any code other than 0 and -1 shows a localized popup keyed by error plus the
				// code, only on the main scene.
				PlatformUiCamera.Instance.SystemUICameraSetActive( true , true);

					AlertPopup popup = AlertPopupController.GetAlertPopup();
					popup.Show(PritevioPlatform.GetLocalizeManager().ReturnId( "error"+ResultData.res ), PritevioPlatform.GetLocalizeManager().ReturnId( "btn_confirm" ), null);
			}
		}else{
			// Subclasses check this marker to fall back to cached data or to show a network error.
			resultData.res = "serverRequestFail";
		}
        
    }

	void RestartApp()
	{
		SystemGlobal.firstMainLanding = true;
		Application.LoadLevel ("OBBEVO_SplashScene");
	}

	public virtual void Invoke ()
	{
		// Both handlers receive the same result object.
		if (OnCallBackEvent != null) {
			OnCallBackEvent (resultData);
		}

		if (OnCallBackEvent2 != null) {
			OnCallBackEvent2 (resultData);
		}
	}

	protected void AddFieldData (string key, string value)
	{
		form.AddField (key, value);
	}

	/// <summary>
	/// Binary data turns the form into a multipart upload.
	/// </summary>
	protected void AddFieldData (string key, byte[] value)
	{
		form.AddBinaryData (key, value);
	}

	public void PostParameterLog ()
	{
		// The header with the URL and options is written once, before the first pair.
		foreach (KeyValuePair<string, string> pair in postParameterDic) {
			if (string.IsNullOrEmpty (totalLog)) {
				totalLog = url + "\r\n"
	                + apiOptionData.type + ", "
	                + apiOptionData.retry + ", "
	                + apiOptionData.time_out + ", "
	                + apiOptionData.retry_max_count;

				totalLog = totalLog + "\r\n" + pair.Key + ":" + pair.Value;
			} else {
				totalLog = totalLog + "\r\n" + pair.Key + ":" + pair.Value;
			}
		}
	}

	public virtual void Dispose ()
	{
		// Dropping the handlers after Invoke means a handled request calls no one again.
		OnCallBackEvent = null;

		OnCallBackEvent2 = null;
	}

    public delegate void delegateCallBackEvent(ApiResultData aRd);

    public delegate void delegateCallBackEvent2(ApiResultData aRd);

	


}
