/*
 * Sends a new name, birthday, gender and limit time for an existing profile. When res is "0", it
 * passes the ProfileData built from the reply to the profile manager and sets the profile access
 * pref to 1. A failed request shows a network error popup. Any non-zero res returns before the
 * profile fields are read.
 */
using UnityEngine;

public class ApiRequestProfileEdit : BaseApiRequest 
{
	string profileId;
	string profileName;
	string profileBirthday;
    string profileGender;
    string profileLimitTime;
	/// <summary>
	/// Filled only from the server reply, not from the values sent.
	/// </summary>
	ProfileData profileData = new ProfileData();

	public ApiRequestProfileEdit(string profileId, string profileName, string profileBirthday, string profileGender, string profileLimitTime, BaseApiRequest.delegateCallBackEvent callback)
	{
        SetUrl("https://api.ralletra.example/slp.user.account.profile.edit");

		this.profileId = profileId;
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
		AddFieldData("pf_id", profileId);
        // Unlike the add request, these field names have no pf_ prefix, apart from pf_id.
        AddFieldData("name", profileName);
        AddFieldData("birthday", profileBirthday);
        AddFieldData("gender", profileGender);
        AddFieldData("limit_time", profileLimitTime);
	}
	
	public override void Parsing()
	{	
		
		ProfileEditResultData resultProfileEdit = new ProfileEditResultData();
		resultData = resultProfileEdit;
		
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
		resultProfileEdit.res = res;

        // Stops before any profile field is read, so the result's profileData stays unset.
        if (resultProfileEdit.res != "0")
        {
            return;
        }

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

		profileData.TransformBirth();
		
		resultProfileEdit.profileData = profileData;
		
		// Already ensured by the res check above, so this branch runs whenever parsing gets this
		// far.
		if(resultData.Success())
		{
			// The manager receives the values the server returned.
			PritevioPlatform.GetAccountManager().GetProfileManager().EditProfileData(profileData);
            PritevioPlatform.GetAccountManager().GetProfileManager().SetPlayerPrefsProfileAccess(1);
		}
		
	}
}
