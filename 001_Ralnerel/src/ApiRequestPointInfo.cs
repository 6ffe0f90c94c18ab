/*
 * Asks the server for the account's point balance and copies res, account_id, MSG and POINT into a
 * CheckPointResultData. A reply with res "0" is saved under one fixed prefs key. That copy is
 * reused, and the offline controller started, when the code sees res as "serverRequestFail". The
 * second constructor also registers a second callback event.
 */
using UnityEngine;
using SimpleJSON;

public class ApiRequestPointInfo : BaseApiRequest
{
	public ApiRequestPointInfo (BaseApiRequest.delegateCallBackEvent callback)
	{
		SetUrl("https://api.ralletra.example/slp.user.get.my.point");
        
		OnCallBackEvent += callback;
		AddParameter();
	}
	
	public ApiRequestPointInfo (BaseApiRequest.delegateCallBackEvent callback, BaseApiRequest.delegateCallBackEvent callback2)
	{
		SetUrl("https://api.ralletra.example/slp.user.get.my.point");
        
		OnCallBackEvent += callback;
		OnCallBackEvent2 += callback2;
		AddParameter();
	}
	
	public override void AddParameter() 
	{
		base.AddParameter();
		
		AddFieldData("account_id", PritevioPlatform.AccountManager.GetAccountId());
		AddFieldData("access_token", PritevioPlatform.AccountManager.GetAccessToken());

	}
	
	public override void Parsing()
	{
		
		CheckPointResultData resultPoint = new CheckPointResultData();
		resultData = resultPoint;
		
		string res;
		string account_id;
		string MSG;
		string POINT;
		
		base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            // The key has no account or profile id in it, so all accounts share one saved copy.
            if (EncryptedPlayerPrefs.HasKey("LastPointInfo"))
            {
                nodeJ = JSONNode.Parse(EncryptedPlayerPrefs.GetString("LastPointInfo"));
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();

            }
            else
            {
                Debug.Log("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
                return;
            }
        }
        else if (nodeJ["res"].Value == "0")
        {
            EncryptedPlayerPrefs.SetString("LastPointInfo", nodeJ.ToString());
        }
		
		res = nodeJ["res"].Value;
		// Read again from the reply; on the offline path this replaces "serverRequestFail" with
		// the saved reply's code.
		resultPoint.res = res;
		
		if(resultData.res != "0")
		{
			return;
		}
		
		// These fields are copied only when res is "0"; otherwise they stay null.
		account_id = nodeJ["account_id"].Value;
		resultPoint.account_id = account_id;
		
		MSG = nodeJ["MSG"].Value;
		resultPoint.MSG = MSG;
		
		POINT = nodeJ["POINT"].Value;
		resultPoint.POINT = POINT;	
		
	}
}
