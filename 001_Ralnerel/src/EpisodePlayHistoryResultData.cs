/// <summary>
/// One profile's play history, filled by ApiRequestPlayHistory only when res is "0".
/// </summary>
public class EpisodePlayHistoryResultData : ApiResultData
{
	public string profileId;
	public PlayHistoryData[] playHistoryDataArray;
	
}
