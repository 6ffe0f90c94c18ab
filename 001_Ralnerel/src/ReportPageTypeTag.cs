/// <summary>
/// Report page tags numbered 0 to 4, with none as the last value rather than zero.
/// </summary>
public enum ReportPageTypeTag{
	nomal = 0, 
	ReportMainContentTab = 1,
	LearningReportTab = 2,
	statisticsChild = 3,
	none = 4
}
