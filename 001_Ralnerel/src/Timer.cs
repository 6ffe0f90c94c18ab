/*
 * Records named timing sections in a list, one after another rather than nested. An entry holds
 * its start stamp until StopTimer turns that into a duration. StartTimer stops the newest entry
 * before adding a new one. GetTime and GetTotalTime read whatever Time holds, so an entry that was
 * never stopped adds its raw start stamp.
 */
using System.Collections.Generic;

/// <summary>
/// Прбный таймер
/// </summary>
public class Timer
{
	private List<TimerData> Timers;
	private bool lastRunning;
	
	public Timer()
	{
		Timers = new List<TimerData>();
	}

	public void StartTimer(string name)
	{
		StopTimer();

		TimerData Timer = new TimerData();
		
		Timer.Time = UnityEngine.Time.realtimeSinceStartup;
		Timer.Name = name;
		
		Timers.Add(Timer);
		lastRunning = true;
	}

	public void StopTimer()
	{
		if (Timers.Count == 0 || !lastRunning)
		{
			return;
		}
		lastRunning = false;
		
		TimerData Timer = Timers[Timers.Count - 1];
		
		Timer.Time = UnityEngine.Time.realtimeSinceStartup - Timer.Time;
		
		Timers.RemoveAt(Timers.Count - 1);
		Timers.Add(Timer);
	}

	public float GetTime(string name)
	{
		for (int i = 0; i < Timers.Count; i++)
		{
			if (Timers[i].Name == name)
			{
				return Timers[i].Time;
			}
		}
		// Returns 0 when no name matches; with duplicate names, the first entry wins.
		return 0;
	}

	public List<TimerData> GetTimers()
	{
		return Timers;
	}

	public void Clear()
	{
		Timers.Clear();
	}

	public float GetTotalTime()
	{
		float totalTime = 0;
		for (int i = 0; i < Timers.Count; i++)
		{
			totalTime += Timers[i].Time;
		}
		return totalTime;
	}
}
