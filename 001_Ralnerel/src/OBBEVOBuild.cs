/// <summary>
/// OBBEVOBuild describe the version of the client side source
/// </summary>
public class OBBEVOBuild
{
	public const string BUILD = "47";
	public const string BUILD_IDX = "01";
	public const string VERSION = "2.6.3";
	public const int DEFAULT_TEXT_PATCH_VERSION = 30;
}
