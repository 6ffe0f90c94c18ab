using System.Text.RegularExpressions;

public static class CheckAccountParameterForm
{
	const int PASSWORD_MIN_LENGTH = 6;
	const int PASSWORD_MAX_LENGTH = 20;

	static readonly Regex emailRegex = new Regex(@"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$");

	public static bool IsCheckEmail(string email)
	{
		if (string.IsNullOrEmpty(email))
			return false;

		return emailRegex.IsMatch(email);
	}

	public static bool IsCheckPassword(string password)
	{
		if (string.IsNullOrEmpty(password))
			return false;

		if (password.Length < PASSWORD_MIN_LENGTH || password.Length > PASSWORD_MAX_LENGTH)
			return false;

		return true;
	}
}
