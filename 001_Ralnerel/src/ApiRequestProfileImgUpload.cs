/*
 * Uploads image bytes for one profile. When res is "0", it copies the returned profile id and both
 * image addresses into the result. Nothing in this class updates the profile manager. A failed
 * request shows a network error popup.
 */
using UnityEngine;

public class ApiRequestProfileImgUpload : BaseApiRequest 
{
	string profileId;
	byte[] uploadFile;

    public ApiRequestProfileImgUpload(string pfId, byte[] uploadFile, BaseApiRequest.delegateCallBackEvent callback)
	{
		SetUrl("https://api.ralletra.example/slp.user.account.profile.img.upload");
        
        this.profileId = pfId;
        this.uploadFile = uploadFile;
        OnCallBackEvent += callback;
		AddParameter();
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
		AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());
		AddFieldData("pf_id", profileId);
		AddFieldData("uploadfile", uploadFile);
	}
	
	public override void Parsing()
	{
		ProfileImgUploadResultData resultProfileImgUpload = new ProfileImgUploadResultData();
		resultData = resultProfileImgUpload;
		
		base.Parsing();
		
        if (resultData.res == "serverRequestFail")
        {
			PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().NetworkErrorAlertPopup();
            return;
        }
		
		string res;
		string pf_id;
		string img_url;
		string img_th_url;
		
		res = nodeJ["res"].Value;
		resultProfileImgUpload.res = res;
		
        // A non-zero res leaves pfId, imgUrl and imgThUrl null.
        if (resultProfileImgUpload.res != "0")
        {
            return;
        }
		
		pf_id = nodeJ["pf_id"].Value;
		resultProfileImgUpload.pfId = pf_id;
		
		img_url = nodeJ["img_url"].Value;
		resultProfileImgUpload.imgUrl = img_url;
		
		img_th_url = nodeJ["img_th_url"].Value;
		resultProfileImgUpload.imgThUrl = img_th_url;
	}
}
