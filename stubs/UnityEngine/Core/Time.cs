// Stand-in for the Unity engine: Time, advanced by the player loop by a fixed step per frame.
using System;

namespace UnityEngine
{
	public static partial class Time
	{
		internal static double s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
		internal static float s_DeltaTime, s_UnscaledDeltaTime;
		internal static int s_FrameCount, s_FixedStep;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }
		public static int renderedFrameCount { get { return s_FrameCount; } }
		public static int captureFramerate { get; set; }

		/// <summary>The player loop's unscaled clock (the stand-in has no wall clock of its own).</summary>
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f)
				{
					Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
					return;
				}
				s_TimeScale = value;
			}
		}

		internal static void EngineAdvance(float step)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = step;
			s_UnscaledTime += step;
			s_DeltaTime = step * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void EngineReset()
		{
			s_Time = s_UnscaledTime = s_FixedTime = s_LevelLoadTime = 0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_FrameCount = s_FixedStep = 0;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3f;
			captureFramerate = 0;
		}
	}
}
