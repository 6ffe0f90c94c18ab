/// <summary>
/// Recommendation start types numbered 0 to 3, from default start to episode detail.
/// </summary>
public enum RecommendType{
	defaultStartType = 0,
	episodeAllPass = 1,
	stepType = 2,
	episodeDetailType = 3
}
