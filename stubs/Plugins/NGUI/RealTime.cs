// Stand-in for the NGUI real-time clock (not the original): time that ignores the time scale.
using UnityEngine;

public static class RealTime
{
	public static float time
	{
		get { return Time.unscaledTime; }
	}

	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
