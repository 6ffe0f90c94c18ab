/// <summary>
/// Result holder for an account login reply, carrying credentials, identity and signup path beside
/// res.
/// </summary>
public class AccountLoginResultData : ApiResultData
{
	public string accountId;
	public string accessToken;
	public string isAllowApp;
	public string email;
	public string password;
	public string signupPath;
	public bool clientTypeToastMessage;
}
