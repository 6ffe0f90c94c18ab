/// <summary>
/// Purchase result carrying an account id and a message beside res.
/// </summary>
public class BuyProductResultData : ApiResultData
{
    public string accountId;
    public string msg;
}
