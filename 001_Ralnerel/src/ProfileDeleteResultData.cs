/// <summary>
/// Result of a profile delete, holding the id the server returned.
/// </summary>
public class ProfileDeleteResultData : ApiResultData
{
    public string pfId { get; set; }
}
