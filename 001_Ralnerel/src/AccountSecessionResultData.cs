/// <summary>
/// Result type that adds nothing to the base res code and its Success check.
/// </summary>
public class AccountSecessionResultData : ApiResultData
{
}
