using System.Collections.Generic;

public class StepPermissionData
{
	public string stepID;
	public int totalEpCount;
	public int availableEpCount;
	public string beginDate;
	public string endDate;
	public List<EpisodePermissionData> epList;
}
