/// <summary>
/// Coupon use result holding the server's result and code as strings, plus a message.
/// </summary>
public class CouponUseResultData : ApiResultData
{
    public string successUseRES;
    public string successUseCODE;
    public string msg;
}
