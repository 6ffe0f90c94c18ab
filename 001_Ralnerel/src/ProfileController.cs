/*
 * Sends profile API requests: add, delete and edit take the fields plus a caller callback, image
 * upload takes bytes, and each builds a request object and hands it to
 * PritevioPlatform.PostRequest. Play history requests use this class's own callback, which stores
 * a successful result in the PlayHistoryManager under the profile id carried by the result.
 */
using UnityEngine;

public class ProfileController : MonoBehaviour 
{
	string tempServerRequestProfileId;

    public void ProfileAdd(string name, string birth, string gender, string limitTime, BaseApiRequest.delegateCallBackEvent resultFunc)
    {
        ApiRequestProfileAdd request = new ApiRequestProfileAdd(name, birth, gender, limitTime, resultFunc);
        PritevioPlatform.PostRequest(request);
    }

    public void ProfileDelete(string deleteProfileId, BaseApiRequest.delegateCallBackEvent resultFunc)
    {
        ApiRequestProfileDelete request = new ApiRequestProfileDelete(deleteProfileId, resultFunc);
        PritevioPlatform.PostRequest(request);
    }

    public void ProfileEdit(string profileId, string name, string birth, string gender, string limitTime, BaseApiRequest.delegateCallBackEvent resultFunc)
    {
        ApiRequestProfileEdit request = new ApiRequestProfileEdit(profileId, name, birth, gender, limitTime, resultFunc);
        PritevioPlatform.PostRequest(request);
    }

    public void ProfileImgUpLoad(string profileId, byte[] uploadFile, BaseApiRequest.delegateCallBackEvent resultFunc)
    {
        ApiRequestProfileImgUpload request = new ApiRequestProfileImgUpload(profileId, uploadFile, resultFunc);
        PritevioPlatform.PostRequest(request);
    }

	public void EpisodePlayHistory(string profileId)
	{
		ApiRequestPlayHistory request = new ApiRequestPlayHistory(profileId, PlayHistoryResultFunc);
		PritevioPlatform.PostRequest(request);
	}

	void PlayHistoryResultFunc(ApiResultData aRd)
	{
		// A result of another type, or null, becomes null here and is logged and dropped.
		EpisodePlayHistoryResultData result = aRd as EpisodePlayHistoryResultData; 
		
		if(result == null)
		{
		    Debug.Log("PlayHistoryResultFunc resultData : null");
		    return;
		}
	
		// A failed result is ignored silently, so the cached history for that profile is left as
		// it was.
		if(result.Success())
		     PritevioPlatform.GetAccountManager().GetProfileManager().GetPlayHistoryManager().SetPlayHistoryDataArray(result.profileId, result.playHistoryDataArray);
	}
}
