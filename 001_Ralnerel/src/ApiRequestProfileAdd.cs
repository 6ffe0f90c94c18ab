/*
 * Creates a profile on the server from a name, birthday, gender and limit time, then copies the
 * reply into a ProfileData. When res is "0", the profile is added to the profile manager and the
 * profile access pref is set to 1. A failed request shows a network error popup and returns.
 * Unlike the edit request, the profile fields are read whatever res is.
 */
using UnityEngine;

public class ApiRequestProfileAdd : BaseApiRequest 
{
	string profileName;
	string profileBirthday;
    string profileGender;
    string profileLimitTime;
	/// <summary>
	/// Created with the request and filled by Parsing; this same instance is handed to the profile
	/// manager.
	/// </summary>
	ProfileData profileData = new ProfileData();

    public ApiRequestProfileAdd(string profileName, string profileBirthday, string profileGender, string profileLimitTime, BaseApiRequest.delegateCallBackEvent callback)
	{
        SetUrl("https://api.ralletra.example/slp.user.account.profile.add");

		this.profileName = profileName;
		this.profileBirthday = profileBirthday;
		this.profileGender = profileGender;
		this.profileLimitTime = profileLimitTime;
        OnCallBackEvent += callback;
		AddParameter();
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
		AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
		// Field names here carry the pf_ prefix, unlike those of the edit request.
		AddFieldData("pf_name", profileName);
		AddFieldData("pf_birthday", profileBirthday);
        AddFieldData("pf_gender", profileGender);
        AddFieldData("pf_limit_time", profileLimitTime);
	}
	
	public override void Parsing()
	{
		ProfileAddResultData resultProfileAdd = new ProfileAddResultData();
		resultData = resultProfileAdd;

		base.Parsing();
        if (resultData.res == "serverRequestFail")
        {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
		
		string res;
		string pf_id;
		string name;
		string birthday;
        string gender;
		string img_url;
		string img_th_url;
		string hidden;
        string limit_time;

		res = nodeJ["res"].Value;
		resultProfileAdd.res = res;

		// Read even when res is not "0", in which case the fields hold whatever the reply
		// contains.
		pf_id = nodeJ["pf_id"].Value;
		profileData.pf_id = pf_id;
		
		name = nodeJ["name"].Value;
		profileData.name = name;
		
		birthday = nodeJ["birthday"].Value;
		profileData.birthday = birthday;
		
        gender = nodeJ["gender"].Value;
        profileData.gender = gender;
		
		img_url = nodeJ["img_url"].Value;
		profileData.img_url = img_url;
		
		img_th_url = nodeJ["img_th_url"].Value;
		profileData.img_th_url = img_th_url;
		
		hidden = nodeJ["hidden"].Value;
		profileData.hidden = hidden;

        limit_time = nodeJ["limit_time"].Value;
        profileData.limit_time = limit_time;

		// Runs before the data is stored in the result or in the profile manager.
		profileData.TransformBirth();
		
		resultProfileAdd.profileData = profileData;
		
		// Success is true only for res "0", and only then does the local profile list change.
		if(resultProfileAdd.Success())
		{
			PritevioPlatform.GetAccountManager().GetProfileManager().AddProfileData(profileData);
            PritevioPlatform.GetAccountManager().GetProfileManager().SetPlayerPrefsProfileAccess(1);
		}
		
	}
}
