/*
 * Attaches an AudioListener and two audio sources to its GameObject: one for a looping background
 * track loaded from Resources and one for one-shot effects. Static methods reach the live
 * component through a shared instance field that is set in Start and cleared in OnDestroy, so
 * calls made before Start or after destruction do nothing.
 */
using UnityEngine;

public class ObbevoSoundPlayer : MonoBehaviour {
	
		AudioSource bgm;
		
		AudioSource eff;
		
		static ObbevoSoundPlayer instance;

		void Awake ()
		{		
				gameObject.AddComponent<AudioListener> ();		
		
				bgm = gameObject.AddComponent<AudioSource> ();
		
				AudioClip bgmClip = Resources.Load ("BGM_ILoveDance_MR") as AudioClip;
		
				bgm.clip = bgmClip;
				bgm.Stop ();

				eff = gameObject.AddComponent<AudioSource> ();
				eff.volume = 1.0f;
				eff.loop = false;
				eff.playOnAwake = false;
				eff.Stop ();
		
		}
	
		void Start ()
		{		
				instance = this;
		}
	
		public static void StartPlayBGM ()
		{
				if (PritevioPlatform.GetAppManager ().GetObbevoPreference ().IsBgmOn ()) {
						PlayMainBgm ();	
				} else {
						StopBgm ();		
				}
		}
	
		void OnDestroy ()
		{
		
				StopBgm ();
				instance = null;
		}
	
		public static void PlayMainBgm ()
		{
				if (instance == null) {
						return;
				}
		
				if (instance.bgm.isPlaying) {
						return;
				}

				instance.bgm.volume = 1.0f;
				instance.bgm.loop = true;
				instance.bgm.Play ();		
		}
	
	
		public static void StopBgm ()
		{
				if (instance == null) {
						return;
				}
		
				instance.bgm.Stop ();		
		}
	
		public static void PlaySoundEff (string clipName)
		{
				if (instance == null) {
						return;
				}
				// Loads the clip by the given name from the Sound folder in Resources on every
				// call.
				AudioClip clip = Resources.Load ("Sound/" + clipName) as AudioClip;
				instance.eff.PlayOneShot (clip);
		}
}
