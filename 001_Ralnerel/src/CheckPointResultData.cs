/// <summary>
/// Point balance reply fields, filled as strings by ApiRequestPointInfo.
/// </summary>
public class CheckPointResultData : ApiResultData
{
    public string account_id;
    public string MSG;
    public string POINT;
}
