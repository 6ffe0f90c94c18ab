/*
 * Runs a modal for editing an existing profile's name, birth date, gender, daily study time and
 * picture, then sends the edit and any new picture to the server. SetTargetProfileData must run
 * before ShowPopup, because ShowPopup passes the stored profileData to SetupDataUI to fill the
 * fields. Each picker opens its own popup. That popup's callback (SetBirth, SetGender,
 * SetStudyTime, or a camera or gallery handler) writes back into the shared fields.
 * SelectCompleteButton sends the edit, and EditResult then either closes the popup or starts an
 * image upload that ProfileImgResult finishes. Deletion goes through a confirm alert, then
 * CallbackDeleteButton, then DeleteResult.
 */
using Ralnerel.PluginModule;
using UnityEngine;

public class PopupProfileModify : PageModalComponent
{
    public string profileID;
    /// <summary>
    /// Position of the edited profile in the local list. SetTargetProfileData sets it, and
    /// DeleteResult compares it with the selected index.
    /// </summary>
    private int profileLocalIndex;
    public ProfileData profileData;
    /// <summary>
    /// A value of -1 means no study time was picked in this session, so SelectCompleteButton sends
    /// the profile's existing limit_time instead.
    /// </summary>
    public int limitTimeMinute;
    /// <summary>
    /// Gender value sent to the server. SetupDataUI copies the profile's code into it, and
    /// SetGender replaces it with the picker's type.
    /// </summary>
    public string serverApiParameterGender;
    private string strName = string.Empty;
    private string strBirth = string.Empty;
    private string strGender = string.Empty;
    private string strStudyTime = string.Empty;
    public UITexture uITexture;
    /// <summary>
    /// Birth date sent to ProfileEdit as year-month-day. SetupDataUI builds it without zero
    /// padding, while SetBirth pads it through ParserBirthDateForm.
    /// </summary>
    public string transformStrBirth = string.Empty;
    public string strMaleKeyGender = string.Empty;
    public string strFemaleKeyGender = string.Empty;
    private Texture2D texture2D;
    /// <summary>
    /// Either image callback sets this flag, which tells EditResult that an upload must follow the
    /// edit.
    /// </summary>
    private bool checkImageChange = false;
    private ProfileData editProfileData;
    public UIInput inputName;
    public UILabel labelBirth;
    public UILabel labelGender;
    public UILabel labelStudyTime;
    public GameObject objImgSeletor;
    public UIButton btnComplete;
    public GameObject buttonHelp;
    public GameObject helpTextGob;
    public GameObject requiredTextGob;
    public GameObject deleteButton;
    /// <summary>
    /// Resets the per-session edit state and copies the profile into the controls. For example,
    /// year 2015, month 3 and day 7 give the label 2015/3/7 and the server string 2015-3-7.
    /// </summary>
    private void SetupDataUI(ProfileData profileData)
    {
        limitTimeMinute = -1;
        uITexture.mainTexture = null;
        texture2D = null;
        checkImageChange = false;
        uITexture.mainTexture = profileData.GetProfileImage();
        strName = profileData.name;
        profileData.TransformBirth();
        strBirth = profileData.profileBirth.year + "/" + profileData.profileBirth.month + "/" + profileData.profileBirth.day;
        strGender = profileData.gender;
        transformStrBirth = profileData.profileBirth.year + "-" + profileData.profileBirth.month + "-" + profileData.profileBirth.day;
        serverApiParameterGender = profileData.gender;
        strStudyTime = profileData.TransformLimitTime();
        inputName.value = strName;
        labelBirth.text = strBirth;
        // The gender label is set through a localization id: "f" picks the female key, and any
        // other value picks the male key.
        labelGender.GetComponent<LocalizeIdToText>().stringId = (strGender == "f") ? strFemaleKeyGender : strMaleKeyGender;
        // Turning the object off and then on makes components on the label run their Unity disable
        // and enable steps again after stringId has changed.
        labelGender.gameObject.SetActive(false);
        labelGender.gameObject.SetActive(true);
        labelStudyTime.text = strStudyTime;
        objImgSeletor.SetActive(false);
        CheckCompleteButton();
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        // Logs the screen view under "profile_edit" before the UI is filled.
        GASendLog.SendScreen("profile_edit", string.Empty, string.Empty, string.Empty , string.Empty, string.Empty, string.Empty, string.Empty, false);
        SetupDataUI(profileData);
        // Hides the delete button when only one profile exists, so the last profile can't be
        // deleted from here.
        if (PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileCount() == 1)
        {
            deleteButton.SetActive(false);
        }
        else
        {
            deleteButton.SetActive(true);
        }
    }

    public override void HidePopup()
    {
    }

    public override void ClosePopup()
    {
        // Calls TransformBirth before closing, as SelectCancelButton and the failed branch of
        // EditResult also do. This matters because SetBirth writes straight into
        // profileData.profileBirth.
        profileData.TransformBirth();
        base.ClosePopup();
        ObbevoSoundPlayer.PlaySoundEff("04_event_back");
    }

    /// <summary>
    /// Copies the typed name into strName. CheckCompleteButton itself reads inputName.value
    /// directly.
    /// </summary>
    public void GetNameText()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        strName = inputName.value;
        CheckCompleteButton();
    }

    public void SelectBirth()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        // The birth picker is fetched by key, wired to SetBirth and shown, then reset with this
        // profile so it starts from the current birth data.
        PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_Input_ProfileBirthSelectScroll");
        ProfileBirthSelectPopup birthSelectPopup = (ProfileBirthSelectPopup)popup;
        birthSelectPopup.delegateElbirthDelegate = SetBirth;
        PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_Input_ProfileBirthSelectScroll");
        birthSelectPopup.ResetPopup(profileData);
    }

    /// <summary>
    /// Writes the picked date into the shared profileData before any save happens. For example,
    /// month 3, day 7 and year 2015 give the label 2015/3/7 and transformStrBirth 2015-03-07.
    /// </summary>
    public void SetBirth(int month, int day, int year)
    {
        profileData.profileBirth.year = year.ToString();
        profileData.profileBirth.month = month.ToString();
        profileData.profileBirth.day = day.ToString();
        strBirth = year.ToString() + "/" + month.ToString() + "/" + day.ToString();
        labelBirth.text = strBirth;
        transformStrBirth = ParserBirthDateForm(month.ToString(), day.ToString(), year.ToString());
        CheckCompleteButton();
    }

    public void SelectGender()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_InputBox_Gender");
        ((ToastPopupGender)popup).callBackResult = SetGender;
        PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_InputBox_Gender");
    }

    /// <summary>
    /// strType is the value sent to the server and strLabel is the displayed text. Here the label
    /// text is set directly, whereas SetupDataUI uses a localization id.
    /// </summary>
    public void SetGender(string strType, string strLabel)
    {
        serverApiParameterGender = string.Empty;
        strGender = strLabel;
        labelGender.text = strGender;
        serverApiParameterGender = strType;
        CheckCompleteButton();
    }

    public void SelectStudyTime()
    {
        PopupComponent popup = PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Toast_InputBox_StudyTime");
        ((ToastPopupStudyTime)popup).callBackResult = SetStudyTime;
        PritevioPlatform.GetPopupManager().PopupShowEvent("Toast_InputBox_StudyTime");
    }

    /// <summary>
    /// Converts the picked kind to minutes at 30 per step, so nKind 3 gives 90. The complete button
    /// isn't rechecked because study time is not one of the required fields.
    /// </summary>
    public void SetStudyTime(int nKind, string strLabel)
    {
        strStudyTime = strLabel;
        labelStudyTime.text = strStudyTime;
        limitTimeMinute = nKind * 30;
    }

    public void SelectHelp()
    {
    }

    private void SetActiveHelpText(bool isActive)
    {
    }

    /// <summary>
    /// When the network is unreachable, this shows the network error alert and leaves the popup
    /// open without sending anything.
    /// </summary>
    public void SelectCompleteButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
        string paramLimitTime;
        // Falls back to the stored limit_time when no study time was picked in this session.
        if (limitTimeMinute == -1)
        {
            paramLimitTime = profileData.limit_time;
        }
        else
        {
            paramLimitTime = limitTimeMinute.ToString();
        }

        // The picture isn't sent with this call; EditResult uploads it afterwards when
        // checkImageChange is set.
        PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileEdit(profileData.pf_id, strName, transformStrBirth, serverApiParameterGender, paramLimitTime, EditResult);
    }

    public void SelectCancelButton()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        profileData.TransformBirth();
        // Calls the base ClosePopup directly, so the back sound from this class's override isn't
        // played.
        base.ClosePopup();
    }

    public void SelectDeleteButton()
    {
        var message = PritevioPlatform.GetLocalizeManager().ReturnId("Pop_profiledelete_msg");
        var cancel = PritevioPlatform.GetLocalizeManager().ReturnId("btn_cancel");
        var confirm = PritevioPlatform.GetLocalizeManager().ReturnId("btn_delete");
        // The cancel button runs an empty callback, and the delete button goes to
        // CallbackDeleteButton.
        AlertPopupController.GetAlertPopup().Show(message, cancel, confirm, FuncCallbackdummy, CallbackDeleteButton);
    }

    public void SelectProfileImg()
    {
        ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
        // Shows the camera/gallery chooser. SelectPoto, SelectGallery and CancelProfileImg hide it
        // again.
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

    /// <summary>
    /// Shows the new picture at once and marks it for upload, but nothing is sent until the edit
    /// succeeds. The gallery handler below does the same.
    /// </summary>
    private void ProfileImgCameraTex2d(Texture2D tex2d)
    {
        checkImageChange = true;
        uITexture.mainTexture = tex2d;
        texture2D = tex2d;
    }

    private void ProfileImgGalleryTex2d(Texture2D tex2d)
    {
        checkImageChange = true;
        uITexture.mainTexture = tex2d;
        texture2D = tex2d;
    }

    /// <summary>
    /// Enables the button only when the name, birth label and gender label are all non-empty.
    /// Otherwise the button is disabled and drawn in its disabled color.
    /// </summary>
    public void CheckCompleteButton()
    {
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

    private void EditResult(ApiResultData aRd)
    {
        ProfileEditResultData pResult = aRd as ProfileEditResultData;
        // On success, this logs the change, sets the FirstRegisteredProfile pref to 1, refreshes
        // quests and broadcasts OnChangePointValue before handling the picture.
        if (pResult.Success())
        {
            UserLog.RecordProfileModify();
            TapjoyLog.ProfileModify(pResult.profileData.profileBirth.year);
            PlayerPrefs.SetInt("FirstRegisteredProfile", 1);
            PritevioPlatform.GetQuestsController().RefreshQuestList();
            Messenger.Broadcast("OnChangePointValue");
            if (checkImageChange)
            {
                // The displayed texture is PNG-encoded for the upload. It is also cached under the
                // profile id beforehand, so it stays available locally even if the upload fails.
                Texture2D img = uITexture.mainTexture as Texture2D;
                byte[] byteTex2d = img.EncodeToPNG();
                // Keeps the profile returned by the server so ProfileImgResult can use its pf_id.
                editProfileData = pResult.profileData;
                Ralnerel.Util.ImageObjectPool.Add(editProfileData.pf_id, texture2D);
                PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileImgUpLoad(pResult.profileData.pf_id, byteTex2d, ProfileImgResult);
            }
            else
            {
                // Without a new picture the popup closes here; with one, ProfileImgResult closes
                // it.
                base.ClosePopup();
                ToastPopupController.Show("Popup0 ToastMessagePopup", "alert_profile_revised");
            }
        }
        else
        {
            profileData.TransformBirth();
            base.ClosePopup();
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
        }
    }

    /// <summary>
    /// Keeps the selected profile index consistent with the list. If the selected profile is
    /// deleted, the index goes to 0. If the selection comes after the deleted one, it is adjusted
    /// with SetSelectProfileIndexByDelete(1). If it comes before, it is unchanged. For example,
    /// with selected index 2 and deleted index 1, the adjustment applies.
    /// </summary>
    private void DeleteResult(ApiResultData aRd)
    {
        ProfileDeleteResultData pResult = aRd as ProfileDeleteResultData;
        if (pResult.Success())
        {
            TapjoyLog.ProfileRemove();
            int selectProfileIndex = PritevioPlatform.GetAccountManager().GetProfileManager().GetSelectProfileIndex();
            if (selectProfileIndex == profileLocalIndex)
            {
                PritevioPlatform.GetAccountManager().GetProfileManager().SetSelectProfileIndex(0);
            }

            if (selectProfileIndex > profileLocalIndex)
            {
                PritevioPlatform.GetAccountManager().GetProfileManager().SetSelectProfileIndexByDelete(1);
            }

            if (selectProfileIndex < profileLocalIndex)
            {
            }

            // The popup closes before RemoveProfile takes the profile out of the manager.
            base.ClosePopup();
            PritevioPlatform.GetAccountManager().GetProfileManager().RemoveProfile(pResult.pfId);
            ToastPopupController.Show("Popup0 ToastMessagePopup", "alert_profile_deleted");

        }
        else
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
        }
    }

    /// <summary>
    /// Zero-pads a single-digit month and day, so ("3", "7", "2015") returns 2015-03-07. int.Parse
    /// throws on non-numeric input.
    /// </summary>
    private string ParserBirthDateForm(string month, string day, string year)
    {
        transformStrBirth = string.Empty;
        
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

    /// <summary>
    /// Stores the caller's profile object itself, so later changes made by SetBirth affect that
    /// object.
    /// </summary>
    public void SetTargetProfileData(ProfileData pProfileData, int profileIndex)
    {
        if (profileData != null)
        {
            profileData = null;
        }
        profileID = pProfileData.pf_id;
        profileData = pProfileData;
        profileLocalIndex = profileIndex;
    }

    /// <summary>
    /// Caches the texture under the returned image URL, or under the profile id when the URL is
    /// empty or the upload failed. Only a successful upload broadcasts OnProfileDataChange, and the
    /// toast and close happen in every case.
    /// </summary>
    private void ProfileImgResult(ApiResultData aRd)
    {
        ProfileImgUploadResultData pResult = aRd as ProfileImgUploadResultData;
        if (pResult.Success())
        {
            if (string.IsNullOrEmpty(pResult.imgUrl))
            {
                Ralnerel.Util.ImageObjectPool.Add(editProfileData.pf_id, texture2D);
            }
            else
            {
                Ralnerel.Util.ImageObjectPool.Add(pResult.imgUrl, texture2D);
            }
            Messenger.Broadcast("OnProfileDataChange");
        }
        else
        {
            Ralnerel.Util.ImageObjectPool.Add(editProfileData.pf_id, texture2D);
        }
        
        ToastPopupController.Show("Popup0 ToastMessagePopup", "alert_profile_revised");
        base.ClosePopup();
    }

    private void FuncCallbackdummy()
    {
    }

    private void CallbackDeleteButton()
    {
        // The network is checked again at confirm time, before the delete request is sent.
        if (!Ralnerel.RalnerelApplicationContext.GetConext().native.api.IsNetworkAccess())
        {
            PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }

        PritevioPlatform.GetAccountManager().GetProfileManager().GetProfileController().ProfileDelete(profileData.pf_id, DeleteResult);
    }

}
