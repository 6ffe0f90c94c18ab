using UnityEngine;

/// <summary>
/// App 버전 체크
/// </summary>
public static class ConstVersion
{
	/// <summary>
    /// iOS app ver
    /// </summary>
	public const string csIosAppVer = "1.0.0";
	
	/// <summary>
	/// Android app ver
	/// </summary>
	public const string csAndAppVer = "1.0.1";

}
