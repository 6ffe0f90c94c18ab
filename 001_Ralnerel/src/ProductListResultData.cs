/// <summary>
/// Product list result carrying only a message beside res.
/// </summary>
public class ProductListResultData : ApiResultData
{
    public string msg;
}
