/// <summary>
/// Pairs a timer's float time value with its name.
/// </summary>
public struct TimerData
{
	public float Time;
	public string Name;
}
