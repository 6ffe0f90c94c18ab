/*
 * The movie of one screen of a ScreenController. OnEnable shows the movie surface and plays its
 * sound from the start; OnDisable stops the sound and hides the surface. ScreenController also
 * calls both directly when it opens or closes the screen.
 */
using UnityEngine;

public class ScreenMovieTextureBox : MonoBehaviour {

	public void OnEnable () {
		if(renderer != null)
			renderer.enabled = true;

		if(audio != null)
		{
			audio.Stop();
			audio.Play();
		}
	}

	public void OnDisable () {
		if(audio != null)
			audio.Stop();

		if(renderer != null)
			renderer.enabled = false;
	}
}
