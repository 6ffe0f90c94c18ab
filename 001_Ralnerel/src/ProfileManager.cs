/*
 * Keeps the account's profiles in an in-memory list, the selected index in PlayerPrefs and the
 * access state in EncryptedPlayerPrefs, and announces changes through Messenger broadcasts.
 * ProfileDataSetup posts an account info request; AccountInfoResult then drops local profiles the
 * server no longer lists, updates or adds up to three visible ones, and starts downloads for
 * images missing from the pool, whose completion triggers a refresh broadcast. Other components
 * read the selected profile id from here, so the list and the stored index must agree.
 */
using UnityEngine;
using Ralnerel;
using System.Collections;
using System.Collections.Generic;
using EncryptingAndDecrypting;

public class ProfileManager : MonoBehaviour
{

    public string currentProfileID; //Profile session ID
    private ProfileController profileController; //Profile api Controller

	private PlayHistoryManager playHistoryManager;// play history data from server

    private List<ProfileData> profileDataBundle = new List<ProfileData>();// Save profile data

    /// <summary>
    /// The getters read the index from PlayerPrefs, not from this field; the field is mainly the
    /// base for SetSelectProfileIndexByDelete.
    /// </summary>
    int selectProfileIndex; //Profile index setting var, default is 0

    #region AccountInfo
    public string account_id; //User Identity
    public string access_token; // Session authentication
    #endregion

    #region ProfileImg
    bool checkImgChange; //change bool ,Check img setting
    byte[] ImageDataByteArr; //account img
    #endregion


    void Awake()
    {
        profileController = GetComponentInChildren<ProfileController>();
		playHistoryManager = GetComponentInChildren<PlayHistoryManager>();

    }


    public void ResetPritevioPlatform()
	{
        currentProfileID = null;

		// Uses the PlayHistoryManager found in Awake, so Awake must have run first.
		playHistoryManager.ResetPritevioPlatform();

        selectProfileIndex = 0;

        profileDataBundle.Clear();

        account_id = null;
        access_token = null;

        ImageDataByteArr = null;
        checkImgChange = false;;
        www = null;
	}

	public ProfileController GetProfileController()
	{
		return profileController;
	}

	public PlayHistoryManager GetPlayHistoryManager()
	{
		return playHistoryManager;
	}

    /************************* AccountProfileMamager Access Check ****************************/

    public bool ProfileAccess()
    {
        // Any nonzero stored state, guest or account, counts as access.
        int checkState = GetPlayerPrefsProfileAccess();

        if (checkState == 0)
            return false;

        return true;

    }
    
	public void SetPlayerPrefsProfileAccess(int num) //0: no, 1: guest, 2: account
    {
        // The broadcast goes out before the new value is stored, so a listener that reads the
        // access state during it still sees the old value.
        Messenger.Broadcast("OnChangePointValue");
        EncryptedPlayerPrefs.SetInt("ProfileAccess", num);
    }

    public int GetPlayerPrefsProfileAccess()
    {
        return EncryptedPlayerPrefs.GetInt("ProfileAccess", 0);
    }


    /************************* PlayHistoryData & ProfileData & ProfileImgChoose Data Setting  ****************************/

    //Add ProfileData to Instance List
    public void AddProfileData(ProfileData profileData)
    {
        // No duplicate check is made, so adding an existing pf_id leaves two entries and
        // GetProfileData returns the first.
        profileDataBundle.Add(profileData);
        Messenger.Broadcast("OnProfileDataChange");
    }

    //Add image url to saved user data
    public void AddProfileImgUrl(ProfileImgUploadResultData imgData)
    {
        // Nothing changes when the result has no profile id or the id is not in the list.
        if (!string.IsNullOrEmpty(imgData.pfId))
        {
            ProfileData target = GetProfileData(imgData.pfId);

            if (target != null)
            {
                target.img_url = imgData.imgUrl;
                target.img_th_url = imgData.imgThUrl;
            }
        }

    }

    public void EditProfileData(ProfileData newEditProfileData) //edit the selected profile's values
    {
        // The profile must already be in the list; for an unknown pf_id this is null and the
        // assignments throw.
        ProfileData editProfileData = GetProfileData(newEditProfileData.pf_id);

        editProfileData.name = newEditProfileData.name;
        editProfileData.pf_id = newEditProfileData.pf_id;
        editProfileData.birthday = newEditProfileData.birthday;
        editProfileData.gender = newEditProfileData.gender;
        editProfileData.img_url = newEditProfileData.img_url;
        editProfileData.img_th_url = newEditProfileData.img_th_url;
        editProfileData.hidden = newEditProfileData.hidden;
        editProfileData.limit_time = newEditProfileData.limit_time;
        editProfileData.profileBirth = newEditProfileData.profileBirth;
        
        Messenger.Broadcast("OnProfileDataChange");
    }
	
	public void ChangeTimeLimitProfileData(string pfId , string time) //edit the selected profile's values
	{
		// Every entry with the id is updated and no change event is broadcast.
		foreach(ProfileData p in profileDataBundle)
		{
			if(p.pf_id == pfId)
			{
				PDebug.Log("p.pf_id : " + p.pf_id + " // timePfId : " + pfId + " // time : " + time);
				p.limit_time = time;
			}
		}
	}
        
    public ProfileData GetProfileData(string pfId) //retreive a specific profile with the passed Pf_Id
    {
        foreach (ProfileData p in profileDataBundle)
        {
            if (p.pf_id == pfId)
                return p;
        }
        return null;
    }

    public int GetProfileCount() //get the total # of profiles
    {
        return profileDataBundle.Count;
    }
    
    public int GetSelectProfileIndex()
    {
        return PlayerPrefs.GetInt("selectProfileIndex", 0);
    }

    
    public ProfileData GetSelectedProfile()
    {
        // The index comes from PlayerPrefs, so it can point past the list after profiles are
        // removed; that case returns null.
        int selectProfileIndex = GetSelectProfileIndex();

        if (profileDataBundle == null || selectProfileIndex >= profileDataBundle.Count)
        {
            return null;
        }

        return profileDataBundle[selectProfileIndex];
    }

    public string GetCurrentSelectProfileId()
    {
        int selectProfileIndex = GetSelectProfileIndex();

        // Returns an empty string when no profile sits at the stored index; play history lookups
        // then use an empty profile id.
        if (profileDataBundle == null || selectProfileIndex >= profileDataBundle.Count)
        {
            return string.Empty;
        }

        return profileDataBundle[selectProfileIndex].pf_id;
    }

    public void SetSelectProfileIndex(int mSelectIndex)
    {
        selectProfileIndex = mSelectIndex;

        PDebug.Log("SetSelectProfileIndex change: " + mSelectIndex);

        PlayerPrefs.SetInt("selectProfileIndex", mSelectIndex);

        Messenger.Broadcast("OnProfileSelectedChange");
    }

	public void SetSelectProfileIndexByDelete(int mSelectIndex)
	{
		// Subtracts from the in-memory index and stores the result; for example an index of 2 with
		// an argument of 1 becomes 1.
		selectProfileIndex -= mSelectIndex;

		PlayerPrefs.SetInt("selectProfileIndex", selectProfileIndex);
	}

    public void RemoveProfile(string pfId)
    {
        for (int i = 0; i < profileDataBundle.Count; i++)
        {
            if (pfId == profileDataBundle[i].pf_id)
            {
                // The pooled texture is released under the image URL before the entry is removed;
                // the stored selected index is not adjusted here.
                Ralnerel.Util.ImageObjectPool.Clear(profileDataBundle[i].img_url);

                profileDataBundle.RemoveAt(i);

				Messenger<string>.Broadcast("OnProfileRemove", pfId);
                Messenger.Broadcast("OnProfileDataChange");

                // Only the first matching profile is removed.
                return;
            }
        }
    }

    //User choice ,Change Img setting bool var
    public void ProfileImgChange(bool mCheck, byte[] mImgData)
    {
        // Only records the choice and bytes; no request is sent here.
        checkImgChange = mCheck;
        ImageDataByteArr = mImgData;
    }

    //UI is not show -> user not choose img
    public void ProfileImgNull()
    {
        checkImgChange = false;
        ImageDataByteArr = null;
    }

   /************************* ProfileData & ProfileImgChoose Data Setup ****************************/

    //Setup profile Data List
    public void ProfileDataSetup(BaseApiRequest.delegateCallBackEvent pResultFunc)
    {
        ApiRequestAccountInfo request = new ApiRequestAccountInfo(AccountInfoResult, pResultFunc);
        PritevioPlatform.PostRequest(request);

        // The request completes later, so the index is read here before AccountInfoResult has
        // refreshed the list.
        selectProfileIndex = PlayerPrefs.GetInt("selectProfileIndex");
    }

    //Return ProfileData Array
    public ProfileData[] LoadProfileBundle()
    {
        ProfileData[] profileDataBundleArr = new ProfileData[profileDataBundle.Count];
        // The array is new but holds the same ProfileData objects, so changing an element changes
        // the managed list.
        profileDataBundle.CopyTo(profileDataBundleArr);
        return profileDataBundleArr;
    }

    void AccountInfoResult(ApiResultData aRd)
    {
        AccountInfoResultData account = aRd as AccountInfoResultData;

        if (account.Success())
        {
            PDebug.Log("계정정보 불러오기 성공");

            List<string> tempDeleteProfileList = new List<string>();

            // Ids missing from the server array are collected first and removed after the loop,
            // since removing inside this index loop would skip the next entry.
            for(int i = 0 ; i < profileDataBundle.Count ; i++)
            {
                bool isDelete = true;
                string profileDataId = profileDataBundle[i].pf_id;

                for (int j = 0; j < account.profileDataArray.Length; j++)
                {
                    string getProfileDataArrId = account.profileDataArray[j].pf_id;

                    if (profileDataId == getProfileDataArrId)
                    {
                        isDelete = false;
                    }
                }

                if (isDelete == true)
                {
                    tempDeleteProfileList.Add(profileDataId);
                }
            }

            for (int i = 0; i < tempDeleteProfileList.Count; i++)
            {
                RemoveProfile(tempDeleteProfileList[i]);

                Debug.Log("Remove : " + tempDeleteProfileList[i]);
            }

            int count = 0;
            //Data load
            for (int i = 0; i < account.profileDataArray.Length; i++)
            {
                // Hidden profiles ("1") are skipped and not counted; a local profile that is still
                // on the server but hidden is not removed by the first pass.
                if (account.profileDataArray[i].hidden == "1")
                {
                    continue;
                
                }
                // At most three visible profiles are taken; for example with five visible entries
                // the first three are kept or updated and the rest are skipped.
                if (count >= 3)
                    continue;

                string profileId = account.profileDataArray[i].pf_id;

                ProfileData pD = GetProfileData(profileId);

				if(pD != null)
				{
					pD.UpdateData(account.profileDataArray[i]);
				}
				else
				{
					// New profiles are appended, so list order follows the order in which they
					// first arrived.
					profileDataBundle.Add(account.profileDataArray[i]);
				}

                count++;
            }

            for (int i = 0; i < profileDataBundle.Count; i++)
			{
				// Only images not already pooled are requested; a null img_url passes this test
				// but ImageDownLoadApi returns at once for it.
				if(profileDataBundle[i].img_url != string.Empty)
				{
					if(Ralnerel.Util.ImageObjectPool.Get(profileDataBundle[i].img_url) == null)
					{
						ImageDownLoadApi(profileDataBundle[i].img_url);
					}
				}
            }
			Messenger.Broadcast("OnProfileDataChange");
        }
    }

    WWW www;
    public WWW ImageDownLoadApi(string url)
    {
		if(string.IsNullOrEmpty(url)) return www;

        string tempurl = "http://" + url;

        // Each call replaces the shared www field, so the value returned for an empty URL is
        // whatever the last call created.
        www = new WWW(tempurl);
        
        StartCoroutine(WaitForRequestTypeImageUrl(www, url));

        return www;
    }
    
    IEnumerator WaitForRequestTypeImageUrl(WWW www, string url)
    {
        yield return www;

        if (www.error == null)
        {
            Ralnerel.Util.ImageObjectPool.Add(url, www.texture);
            Messenger.Broadcast("OnProfileDataRefresh");
        }
        else
        {
            Debug.Log(www.error);
        }
    }
    
    public void ShowGuestProfileEditPageModal()
    {
        // The modal is shown only when the stored access state is 0 and a login record exists.
        if (ProfileAccess() == true)
        {
            return;
        }

        if (PritevioPlatform.GetAccountManager().IsCheckLoginRecord() == false)
        {
            return;
        }

        ProfileData[] tempArr = LoadProfileBundle();

        PopupProfileModify tempPopup = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("Popup0_Profile_Child_Modify") as PopupProfileModify;
        // Opens the edit popup for the first profile, so the list must hold at least one profile.
        tempPopup.SetTargetProfileData(tempArr[0], 0);
        PageModalController.Show("Popup0_Profile_Child_Modify", PageModalController.PageFlag.OverTop);
    }

    public bool CheckProfileNameOverlap(string profileName)
    {
        foreach (ProfileData p in profileDataBundle)
        {
            // Returns false on the first profile with exactly the same name (case-sensitive), and
            // true when the name is free.
            if (p.name == profileName)
            {
                Debug.Log("CheckProfileNameOverlap :  p.pf_id : " + p.pf_id + "//deletePfId : " + profileName);
                return false;
            }
        }
        return true;
    }
}
