/// <summary>
/// Play history data.
/// 학습이력 전송용 데이터 Setter & Getter
/// </summary>
public struct PlayHistoryData
{
	public string level_id;
	public string episode_id;
	public string play_count;
	public string begin_datetime;
	public string end_datetime;
	public string got_point;
};
