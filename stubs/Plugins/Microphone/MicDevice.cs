// Stand-in for the device microphone: this machine has no sound input, so the loudness the child's voice reaches (0 to 1)
// is what a test sets in Level, or MIC_LEVEL in the environment (unset: silence); nothing is captured as sound.
using System;
using System.Globalization;

public static class MicDevice
{
	static int openCount;
	static float level = ReadLevel(Environment.GetEnvironmentVariable("MIC_LEVEL"));

	/// <summary>True while at least one user has the microphone open.</summary>
	public static bool IsRecording { get { return openCount > 0; } }

	/// <summary>Loudness at the microphone now; always 0 while it is closed.</summary>
	public static float Level
	{
		get { return IsRecording ? level : 0f; }
		set { level = Math.Min(Math.Max(value, 0f), 1f); }
	}

	public static void Open()
	{
		openCount++;
	}

	public static void Close()
	{
		if (openCount > 0)
			openCount--;
	}

	static float ReadLevel(string text)
	{
		float value;
		if (string.IsNullOrEmpty(text) || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return 0f;
		return Math.Min(Math.Max(value, 0f), 1f);
	}
}
