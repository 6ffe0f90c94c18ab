/// <summary>
/// Purchase result with the same fields as BuyProductResultData: account id and message.
/// </summary>
public class DlaBuyProductResultData : ApiResultData
{
    public string accountId;
    public string msg;
}
