/*
 * Fetches the purchase history of the current account and selected profile. Each buy_list entry
 * becomes a BuyHistoryData, and the array is handed to the buy manager. Replies with res 0 are
 * saved under LastBuyHistoryInfo. When the request fails, that saved text is parsed instead and
 * the offline controller is started; with nothing saved, a first-connection popup is shown and
 * parsing stops.
 */
using UnityEngine;

public class ApiRequestBuyHistory : BaseApiRequest
{
    public ApiRequestBuyHistory(BaseApiRequest.delegateCallBackEvent callBack)
    {
        this.SetUrl("https://api.learnapp.example/slp.get.buy.history");
        this.OnCallBackEvent += callBack;
        AddParameter();
    }

    public override void AddParameter()
    {
        base.AddParameter();
        AddFieldData("account_id", PritevioPlatform.GetAccountManager().GetAccountId());
        AddFieldData("account_access_token", PritevioPlatform.GetAccountManager().GetAccessToken());
        AddFieldData("profile_id", PritevioPlatform.GetAccountManager().GetProfileManager().GetCurrentSelectProfileId());
    }

    public override void Parsing()
    {
        base.Parsing();

        if (resultData.res == "serverRequestFail")
        {
            // An empty or null value counts as no saved data.
            string dataStr = EncryptedPlayerPrefs.GetString("LastBuyHistoryInfo");            

            //오프라인 저장 데이터가 있는 경우
            if (!string.IsNullOrEmpty(dataStr))
            {
                nodeJ = SimpleJSON.JSONNode.Parse(dataStr);
                PritevioPlatform.ApiRequestController.InstantiateOfflineController();
            }
            else
            {
                Debug.Log("최초 플레이시 온라인 상태에서 패치파일을 받아야 원할한 실행이 가능합니다.");
                PritevioPlatform.GetPopupManager().GetUsefulAlertPopup().FirstConnectNetError();
                return;
            }
        }
        else if (nodeJ["res"].Value == "0") // 온라인 결과 
        {
            EncryptedPlayerPrefs.SetString("LastBuyHistoryInfo", nodeJ.ToString());
        }

        PDebug.Log("[Success Result Buy History] : " + nodeJ.ToString());

        // A reply with res other than 0 is not saved but still reaches this point; without
        // buy_list the count is 0 and an empty array goes to SetBuyHistoryData.
        int nodeCount = nodeJ["buy_list"].Count;

        BuyHistoryData[] buyHistoryDataArray = new BuyHistoryData[nodeCount];

        for (int i = 0; i < buyHistoryDataArray.Length; i++)
        {
            SimpleJSON.JSONNode buyListNode = nodeJ["buy_list"][i];
            buyHistoryDataArray[i] = new BuyHistoryData();
            buyHistoryDataArray[i].appID = buyListNode["app_id"].Value;
            buyHistoryDataArray[i].productID = buyListNode["product_id"].Value;
            buyHistoryDataArray[i].payMethod = buyListNode["pay_method"].Value;
            buyHistoryDataArray[i].price = buyListNode["price"].Value;
            buyHistoryDataArray[i].receipt = buyListNode["receipt"].Value;
            buyHistoryDataArray[i].regDate = buyListNode["reg_date"].Value;
            buyHistoryDataArray[i].goodsType = buyListNode["goods_type"].Value;
            buyHistoryDataArray[i].goods = buyListNode["goods"].Value;
            // A non-numeric period leaves 0: "30" gives 30, an empty value gives 0.
            int.TryParse(buyListNode["period"].Value, out buyHistoryDataArray[i].period);
            buyHistoryDataArray[i].periodType = buyListNode["period_type"].Value;
            buyHistoryDataArray[i].usingUnit = buyListNode["using_unit"].Value;
            buyHistoryDataArray[i].apiVerInfo = buyListNode["api_ver_info"].Value; 
        }


        // Called on both the online and the offline path, so the manager receives whichever array
        // was just built.
        PritevioPlatform.BuyManager.SetBuyHistoryData(buyHistoryDataArray);
    }

















}
