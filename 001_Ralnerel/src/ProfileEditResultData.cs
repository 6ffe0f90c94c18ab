/// <summary>
/// Result of a profile edit, holding the updated ProfileData from the reply.
/// </summary>
public class ProfileEditResultData : ApiResultData
{
    public ProfileData profileData { get; set; }
}
