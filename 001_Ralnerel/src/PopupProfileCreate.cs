/*
 * Collects a new profile's name, birth date, gender, study time and optional picture, and sends
 * them to the profile controller. The complete button is enabled only when name, birth and gender
 * are all non-empty; picker popups return birth, gender and study time through callbacks. When
 * profile access is 0 and the only profile is "guest", that profile is edited instead of a new one
 * being added. After a successful save, a newly picked picture is uploaded and cached in
 * ImageObjectPool before the popup closes.
 */
using UnityEngine;
using Ralnerel.Util;

#pragma warning disable 618

public class PopupProfileCreate : PageModalComponent 
{
	/// <summary>
	/// Set once the birth picker has been opened in this showing. It is passed to the picker before
	/// ResetPopup and cleared on close.
	/// </summary>
	bool wasOpenDatePicker = false;

	/// <summary>
	/// -1 means no study time was chosen; SelectCompleteButton then sends "0".
	/// </summary>
	int			limitTimeMinute = -1;
	bool		checkImageChange = false;
	/// <summary>
	/// Gender code for the server, kept apart from the localized label that is shown.
	/// </summary>
	string		serverApiParameterGender = string.Empty;

	public UITexture uITexture;
	Texture2D 		texture2D = null;
	/// <summary>
	/// PNG bytes of the picked picture, uploaded after a successful add.
	/// </summary>
	byte[] 			imageData;

    public UIInput inputName;
	public UILabel labelBirth;
	public UILabel labelGender;
	public UILabel labelStudyTime;
	public GameObject buttonHelp;
	public GameObject helpTextGob;
	public GameObject requiredTextGob;
	public GameObject objImgSeletor;
	public UIButton btnComplete;

	string			strName = string.Empty;
	string			strBirth = string.Empty;
	string			strGender = string.Empty;
	string			strStudyTime = string.Empty;
	/// <summary>
	/// Year-month-day form with two-digit month and day, the form sent to the server; strBirth
	/// holds the slash form shown in the label.
	/// </summary>
	string			transformStrBirth = string.Empty;

	bool			successProfileCreate = false;

	ProfileData		addedProfileData = null;
	


	void RefreshUI()
	{
		strName = string.Empty;
		strBirth = string.Empty;
		strGender = string.Empty;
		strStudyTime = string.Empty;

		inputName.value = strName;
		labelBirth.text = strBirth;
		labelGender.text = strGender;
		labelStudyTime.text = strStudyTime;

		limitTimeMinute = -1;
		checkImageChange = false;

        uITexture.mainTexture = Pritevio.Obbevo.Resource.GetProfileDefaultTex(null);
		texture2D = null;
		successProfileCreate = false;

		SetActiveHelpText(false);
		objImgSeletor.SetActive(false);

		addedProfileData = null;

		CheckCompleteButton();
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		GASendLog.SendScreen("profile_new");
		RefreshUI();
		SelectHelp();
	}

	public override void HidePopup()
	{
		
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		// Only ProfileAddResult sets this flag, so the toast follows an add, never an edit.
		// Clearing the flag stops the next close from repeating the toast.
		if( successProfileCreate == true )
		{
			new CommandOpenToastPopup("alert_profile_added").Execute();

			successProfileCreate = false;
		}
		wasOpenDatePicker = false;
	}

	//input
	public void GetNameText()
	{
		strName = inputName.value;

        // A true result from CheckProfileNameOverlap lets the name through; false shows the
        // profile-fail alert.
        if (PritevioPlatform.GetAccountManager().GetProfileManager().CheckProfileNameOverlap(strName))
        {
            CheckCompleteButton();
        }
        else
        {
            string msg = PritevioPlatform.GetLocalizeManager().ReturnId("alert_profile_fail");
            string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
            AlertPopupController.GetAlertPopup().Show(msg, buttonString, FuncCallbackdummy);
        }		
	}

    private void FuncCallbackdummy()
    {
    }

	//input
	public void SelectBirth()
	{
		PopupComponent pc = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_Input_ProfileBirthSelectScroll");
		ProfileBirthSelectPopup bsp = (ProfileBirthSelectPopup)pc;
		bsp.delegateElbirthDelegate = SetBirth;

		PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_Input_ProfileBirthSelectScroll");
		
		// The picker is told whether it was opened earlier in this showing before it resets; later
		// opens then pass true.
		if( wasOpenDatePicker == false )
		{
			bsp.wasOpenDatePicker = false;
		}
		else
		{
			bsp.wasOpenDatePicker = true;
		}
		bsp.ResetPopup();
		wasOpenDatePicker = true;
	}

	public void SetBirth(int month, int day, int year)
	{
		// Example: year Y, month 3, day 7 gives the label "Y/3/7" and the server string "Y-03-07".
		strBirth = year.ToString() + "/" + month.ToString() + "/" + day.ToString();
		labelBirth.text = strBirth;
        transformStrBirth = ParserBirthDateForm(month.ToString(), day.ToString(), year.ToString());

		CheckCompleteButton();
	}

    //input
    public void SelectGender()
    {
		PopupComponent pc = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_InputBox_Gender");
		((ToastPopupGender)pc).callBackResult = SetGender;

		PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_InputBox_Gender");
    }

    public void SetGender(string strType, string strLabel)
    {
		serverApiParameterGender = string.Empty;

		strGender = strLabel;
		labelGender.text = strGender;

		serverApiParameterGender = strType;

        CheckCompleteButton();
    }

	//input
    public void SelectStudyTime()
    {
		PopupComponent pc = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_InputBox_StudyTime");
		((ToastPopupStudyTime)pc).callBackResult = SetStudyTime;

		PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_InputBox_StudyTime");
    }

    public void SetStudyTime(int nKind, string strLabel)
    {
        // The picker index is multiplied by 30 minutes, so index 4 gives 120. Study time does not
        // affect the complete button.
        int time = nKind * 30;
        limitTimeMinute = time;
        strStudyTime = strLabel;
        labelStudyTime.text = strStudyTime;
    }

    public void SelectHelp()
    {
    }
	
	void SetActiveHelpText(bool isActive)
	{
	}

	public void SelectCompleteButton()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

        // For example, 90 is sent as "90", and an unset value of -1 is sent as "0".
        string paramLimitTime = limitTimeMinute == -1 ? "0" : limitTimeMinute.ToString();
        if (PritevioPlatform.GetAccountManager().GetProfileManager().CheckProfileNameOverlap(strName))
		{
            //최초 프로파일을 만드는 케이스일시. DefaultUser - Guest인지 주의한다.
            if (PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayerPrefsProfileAccess() == 0 && PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount() == 1)
            {
                ProfileData[] profiles = PritevioPlatform.GetAccountManager().GetProfileManager().LoadProfileBundle();
                
                //Edit Default Guest
                if (profiles[0].name == "guest")
                {
                    string firstUid = PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId();
                    // Kept so ProfileImgResult can key the cache by this profile's id if the
                    // upload fails.
                    addedProfileData = profiles[0];

                    PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileEdit(
                        firstUid,
                        strName,
                        transformStrBirth,
                        serverApiParameterGender,
                        paramLimitTime,
                        EditResult);
                }
            }
            else
            {
                PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileAdd(
                    strName,
                    transformStrBirth,
                    serverApiParameterGender,
                    paramLimitTime,
                    ProfileAddResult);
            }
		}
		else
		{
			string msg = PritevioPlatform.GetLocalizeManager().ReturnId("alert_profile_fail");
			string buttonString = PritevioPlatform.GetLocalizeManager().ReturnId("Btn_confirm");
			AlertPopupController.GetAlertPopup().Show(msg, buttonString, FuncCallbackdummy);
		}
	}

    //Profile Image
    public void SelectProfileImg()
    {
		objImgSeletor.SetActive(true);
    }

    public void CancelProfileImg()
    {
		objImgSeletor.SetActive(false);
    }

    public void SelectPoto()
    {
        CancelProfileImg();
		Ralnerel.RalnerelApplicationContext.GetConext().native.api.Camera(ProfileImgCameraTex2d);
    }

    public void SelectGallery()
    {
        CancelProfileImg();
        Ralnerel.RalnerelApplicationContext.GetConext().native.api.PhotoGallery(ProfileImgGalleryTex2d);
    }

    private void ProfileImgCameraTex2d(Texture2D tex2d)
    {
		checkImageChange = true;
		uITexture.mainTexture = tex2d;
		texture2D = tex2d;
		// Encoded right away so ProfileAddResult can upload the bytes without reading the texture
		// again.
		imageData = tex2d.EncodeToPNG();
    }

    private void ProfileImgGalleryTex2d(Texture2D tex2d)
    {
		checkImageChange = true;
		uITexture.mainTexture = tex2d;
		texture2D = tex2d;
		imageData = tex2d.EncodeToPNG();
    }

	public void CheckCompleteButton()
	{
        // Study time and picture are optional; only the name input and the birth and gender labels
        // are checked.
        if (inputName.value.Length <= 0 || labelBirth.text.Length <= 0 || labelGender.text.Length <= 0)
		{
			btnComplete.enabled = false;
			btnComplete.defaultColor = btnComplete.disabledColor;
		}
		else
		{
			btnComplete.enabled = true;
			btnComplete.defaultColor = OBBEVOColor.heavyColor;
		}
	}



	void Start()
	{
		RefreshUI();
	}

    /// <summary>
    /// Pads a single-digit month or day with a leading zero; "11" stays as it is. Both values are
    /// parsed as ints, so non-numeric text throws.
    /// </summary>
    string ParserBirthDateForm(string month, string day, string year)
    {
        transformStrBirth = "";
        if (int.Parse(month) <= 9)
        {
            month = "0" + month;
        }
        if (int.Parse(day) <= 9)
        {
            day = "0" + day;
        }
        

        return year + "-" + month + "-" + day;
    }




	void ProfileAddResult(ApiResultData aRd)
	{
        ProfileAddResultData result = aRd as ProfileAddResultData;

		if( result.Success() )
		{
			successProfileCreate = true;

			PlayerPrefs.SetInt("FirstRegisteredProfile", 1);

			UserLog.RecordProfileCreate();

            TapjoyLog.ProfileCreate(result.profileData.profileBirth.year);

			// The upload is chained only when a new picture was picked, and the popup then closes
			// from ProfileImgResult instead of here.
			if( uITexture != null && checkImageChange == true )
			{
				addedProfileData = result.profileData;
				PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileImgUpLoad( result.profileData.pf_id, imageData, ProfileImgResult );
			}
			else
			{
				ClosePopup();
			}
		}
		else
		{
			// On failure the popup closes first, then the network error alert is shown.
			ClosePopup();
        	PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}

	void ProfileImgResult(ApiResultData aRd)
	{
		ProfileImgUploadResultData result = aRd as ProfileImgUploadResultData;

		if( result.Success() )
		{
            PritevioPlatform.GetAccountManager().GetProfileManager().AddProfileImgUrl(result);
			
			// The cache key is the returned image URL when there is one, otherwise the profile id.
			// On a failed upload, the added profile's id is used.
			if(string.IsNullOrEmpty(result.imgUrl))
			{
				ImageObjectPool.Add(result.pfId, texture2D);
			}
			else
			{
				ImageObjectPool.Add(result.imgUrl, texture2D);
			}
		}
		else
		{
			ImageObjectPool.Add(addedProfileData.pf_id, texture2D);
		}

		// Broadcast after success and failure alike, so listeners always refresh profile data.
		Messenger.Broadcast("OnProfileDataChange");

		ClosePopup();
	}

	void EditResult(ApiResultData aRd)
	{
		ProfileEditResultData result = aRd as ProfileEditResultData;

		if( result.Success() )
		{
            UserLog.RecordProfileModify();
			TapjoyLog.ProfileModify(result.profileData.profileBirth.year);

			if( checkImageChange == true )
			{
				// The edit path encodes from the displayed texture and caches it under the current
				// profile id before uploading, so ProfileImgResult adds it again under its own
				// key.
				Texture2D textureForUpload = uITexture.mainTexture as Texture2D;
				byte[] paramImageData = textureForUpload.EncodeToPNG();
				ImageObjectPool.Add(PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId(), texture2D);
				PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileImgUpLoad(result.profileData.pf_id, paramImageData, ProfileImgResult);
			}
			else
			{
				ClosePopup();
			}
		}
		else
		{
			ClosePopup();
        	PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
		}
	}
}
