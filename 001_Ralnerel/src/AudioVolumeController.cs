/*
 * Fades an AudioSource's volume between its starting level and the configured volume, at a fixed
 * rate per second. Init records the source's volume at Start as originVolume. FadeOutVolume or
 * FadeReturn picks the direction of the step and raises a flag. Update then moves temp toward the
 * target each frame, and snaps to the target once it is within 0.01.
 */
using UnityEngine;

public class AudioVolumeController : MonoBehaviour {

	public GameObject audioObject;
	private AudioSource audio;

	public float volume;
	private float originVolume;
	private float temp;
	private bool changingOut;
	private bool changingIn;
	public float fadeOutSpeed = 0.2f;
	private float speed;

	// Use this for initialization
	void Start () {
		Init ();
	}

	void Init(){
		if (audioObject == null)
			audioObject = gameObject;
		audio = audioObject.GetComponent<AudioSource> ();
		originVolume = audio.volume;
		changingOut = false;
		changingIn = false;
	}

	// Update is called once per frame
	void Update () {
		if (changingOut) {
			if (Mathf.Abs (temp - volume) > 0.01f) {
				temp = Mathf.MoveTowards (temp, volume, Mathf.Abs (speed) * Time.deltaTime);
				audio.volume = temp;
			} else {
				audio.volume = volume;
				changingOut = false;
				Debug.Log ("End FadeOutVolume");
			}
		}
		if (changingIn) {
			if (Mathf.Abs (temp - originVolume) > 0.01f) {
				temp = Mathf.MoveTowards (temp, originVolume, Mathf.Abs (speed) * Time.deltaTime);
				audio.volume = temp;
			} else {
				audio.volume = originVolume;
				changingIn = false;
				Debug.Log ("End FadeReturn");
			}
		}
	}

	void SetVolume(){
		audio.volume = volume;
	}

	void ReturnVolume(){
		audio.volume = originVolume;
	}

	void Pause(){
		audio.Pause ();
	}
	void Play(){
		audio.Play ();
	}

	/// <summary>
	/// Ignored while either fade is running. Example: originVolume 1, volume 0.2 and fadeOutSpeed
	/// 0.2 give speed -0.2, so the fade lasts about four seconds.
	/// </summary>
	void FadeOutVolume () {
		if (changingOut || changingIn)
			return;
		temp = originVolume;
		if (originVolume - volume > 0) {
			speed = -fadeOutSpeed;
		} else {
			speed = fadeOutSpeed;
		}
		changingOut = true;
	}

	void FadeReturn () {
		if (changingOut || changingIn)
			return;
		temp = volume;
		if (originVolume - volume > 0) {
			speed = fadeOutSpeed;
		} else {
			speed = -fadeOutSpeed;
		}
		changingIn = true;
	}
}
