/// <summary>
/// Const account info.
/// 계정정보 상수
/// </summary>
public static class ConstAccountInfo
{
    /// <summary>
    /// The max profile count.
    /// </summary>
    public const int maxProfileCount = 3;
    
    /// <summary>
    /// The max create account count.
    /// </summary>
    public const int maxCreateAccountCount = 100;

    /// <summary>
    /// The signup path slp.
    /// 가입경로
    /// </summary>
    public const string signupPathSlp = "slp";

    /// <summary>
    /// The signup path google.
    /// </summary>
    public const string signupPathGoogle = "google";

    /// <summary>
    /// The signup path facebook.
    /// </summary>
    public const string signupPathFacebook = "facebook";

    /// <summary>
    /// The UIDD w.
    /// UDID 관련 상수
    /// </summary>
    public const string UDID_PW = "pw_";

    /// <summary>
    /// The udid email.
    /// </summary>
    public const string UDID_EMAIL = "@guest.com";

}
