/*
 * Freezes and resumes the whole game. Pause sets timeScale to zero, pauses every playing
 * AudioSource and remembers it, and pauses iTween. Resume reverses each of these steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppPause  {

    static List<AudioSource> audioSrcs;

	public static void Pause()
    {
        audioSrcs = new List<AudioSource>();
        Time.timeScale = 0;
        var audioSources = Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (var audioSrc in audioSources)
        {
            if (audioSrc.isPlaying)
            {
                audioSrcs.Add(audioSrc);
                audioSrc.Pause();
            }
        }
		iTween.Pause ();
    }
    public static void Resume()
    {
        Time.timeScale = 1;
        if (audioSrcs != null)
        {
            foreach (var audioSrc in audioSrcs)
            {
                // A source destroyed while paused compares equal to null and is skipped. The list
                // is dropped afterwards, so a second Resume replays nothing.
                if (audioSrc != null)
                {
                    audioSrc.Play();
                }
            }
            audioSrcs = null;
        }
		iTween.Resume ();
    }

}
