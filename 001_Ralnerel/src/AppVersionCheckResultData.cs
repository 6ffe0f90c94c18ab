/// <summary>
/// Version check reply fields, all filled by ApiRequestVersionCheck except info.
/// </summary>
public class AppVersionCheckResultData : ApiResultData
{
	public string ver;
	public string summit;
	public string forceUpdate;
	public string updateUrl;
	public string csEmail;
    public string info;

    public string local_date;
}
