public class EpisodePermissionData
{
	public string lvID;
	public string stepID;
	public string epID;
	public bool isUse;
	public string type;
	public string beginDate;
	public string endDate;
	public bool isAvailable;
}
