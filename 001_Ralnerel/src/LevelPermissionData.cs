using System.Collections.Generic;

public class LevelPermissionData
{
	public string lvID;
	public int totalEpCount;
	public int availableEpCount;
	public string beginDate;
	public string endDate;
	public List<StepPermissionData> stepList;
}
