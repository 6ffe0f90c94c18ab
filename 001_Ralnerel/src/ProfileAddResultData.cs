/// <summary>
/// Result of a profile add, holding the ProfileData built from the reply.
/// </summary>
public class ProfileAddResultData : ApiResultData
{

    public ProfileData profileData { get; set; }

}
