/// <summary>
/// Holds a login attempt's email, uid and success flag.
/// </summary>
public struct GPLoginResult
{
	public string email;
	public string uid;
	public bool success;
}
