/// <summary>
/// Account creation result carrying the new account id and access token.
/// </summary>
public class CreateAccountResultData : ApiResultData
{
	public string accountId;
	public string accessToken;
}
