/*
 * Shows one profile card. SetProfileData stores the data and its pf_id, fills the name label if
 * one is assigned, and takes the picture from the data's GetProfileImage. RefreshView reapplies
 * the stored data and does nothing when there is none.
 */
using UnityEngine;

public class ProfileDataComponent : MonoBehaviour
{
	public UITexture profileTex;
	
	public ProfileData profileData;
	public string profileId;
	public int profileIndex;
	
	public UILabel nameText;
	
	public profileDataComponentType type;

	public void OnClickProfileEditButton()
	{
		// The modify popup gets this card's data and index before it is shown, so it opens on this
		// profile.
		PopupProfileModify Popup0_Profile_Child_Modify = PritevioPlatform.GetPopupManager().PickIndexKeyPageModal("Popup0_Profile_Child_Modify") as PopupProfileModify;
		Popup0_Profile_Child_Modify.SetTargetProfileData(profileData, profileIndex);
		PageModalController.Show("Popup0_Profile_Child_Modify", PageModalController.PageFlag.SingleTop);
	}
	
	public void SetProfileData(ProfileData pProfileData)
	{
		profileId = pProfileData.pf_id;

		profileData = pProfileData;
		
		if(nameText != null)
			nameText.text = pProfileData.name;

		SetProfileImgTexture(pProfileData.img_url);
	}

	public void RefreshView()
	{
		if(profileData == null)
		{
			return;
		}
		
		SetProfileData(profileData);
	}



	public void ChangeSelectProfile()
	{
		ToastPopupController.Show("Popup0 ToastMessagePopup", "alert_profile_playerchanged", 1);
	}

	private void SetProfileImgTexture(string urlKey)
	{
		profileTex.mainTexture = profileData.GetProfileImage ();
	}

	public void OnClickButtonEffect()
	{
	}
}
