/// <summary>
/// Result holder for an account information reply, adding account, profile and login fields to the
/// shared res code.
/// </summary>
public class AccountInfoResultData : ApiResultData
{
	public ProfileData[] profileDataArray;
	public string email;
	public string accountId;
	public string accessToken;
	public string isAllowApp;
	public string country;
	public string curPfId;
	public string star;
	public string loginType;
	public string pf_list;
}
