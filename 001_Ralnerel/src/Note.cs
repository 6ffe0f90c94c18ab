/// <summary>
/// Converts between seconds and beats at a tempo: 2 seconds at 120 bpm is 2*120/60 = 4 beats.
/// </summary>
public static class MyMath
{
public static float SecondsToBeats(float seconds, float bpm)
{
return seconds*bpm/60;
}
public static float BeatsToSeconds(float beats, float bpm)
{
return beats*60/bpm;
}
}

[System.Serializable()]
public class Note
{
public float Time;
public int StringIndex;
public float Length;
public CutsceneStep Step;

public Note()
{
}
}
