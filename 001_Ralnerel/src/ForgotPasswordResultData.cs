/// <summary>
/// Password reset result carrying the email it concerns.
/// </summary>
public class ForgotPasswordResultData : ApiResultData
{
	public string email;
}
