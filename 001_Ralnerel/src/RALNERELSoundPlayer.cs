/*
 * Plays a looping background track and short effects through two audio sources it adds to its
 * GameObject, along with an AudioListener. Unlike ObbevoSoundPlayer, it sets instance in Awake,
 * loads the music from the Sound folder and uses lower volumes. Effects are chosen by SoundName,
 * whose numeric value indexes soundNameArray to find the resource name.
 */
using UnityEngine;

public class RALNERELSoundPlayer : MonoBehaviour {

//	나	크릭음 01_Button_touch_01
//	뒤로	04_event_back
//	알림	05_Notice_alert
//	팝업	06_event_popup
//	throwing pritevio boots		08_pritevio_boots_sound
//	recomm popup	15_recom_app_icon
//	회색 클릭음(accessibility)	03_Button_touch_fail
//	EP activate	26_EP_activated
//	point	28_point_get
//	gift	29_gift_get
//	popup activity	30_Modal_open
//	popup close 31_Modal_close
//	열기 32_step_open
//	회색 버튼 02_Button_touch_02

	public const string BGMSOUND = "BGM_outdoor_02_s1";

	/// <summary>
	/// Positions must match the SoundName values: index 0 is empty for NONE, and ON_SOUND_BACK = 2
	/// picks "04_event_back". Adding a sound means adding an enum member and an entry at the same
	/// index.
	/// </summary>
	public static string[] soundNameArray = new string[]
	{
		string.Empty, 		//NONE = 0					
		"01_Button_touch_01",	//ON_SOUND_CLICK = 1,		
		"04_event_back",		//ON_SOUND_BACK = 2,		
		"05_Notice_alert",		//ON_SOUND_ALERT = 3,		
		"06_event_popup",		//ON_SOUND_POPUP = 4,
		"08_pritevio_boots_sound",	//ON_SOUND_YEA = 5,		
		"15_recom_app_icon",	//ON_SOUND_RECOMMEND = 6,	
		"26_EP_activated",		//ON_SOUND_ACTIVE = 7,		
		"28_point_get",			//ON_SOUND_POINT = 8,		
		"29_gift_get",			//ON_SOUND_GIFT = 9,		
		"30_modal_open",		//ON_SOUND_OPEN = 10,		
		"31_Modal_close",		//ON_SOUND_CLOSE = 11,		
		"03_Button_touch_fail",	//ON_SOUND_CLICK_FAIL = 12,
		"02_Button_touch_02",	//ON_SOUND_CLICK2 = 13,	
		"09_main_pritevio_03",		//ON_SOUND_LETSGO = 14,
		"32_step_open",			//ON_SOUND_FLIPBOOK = 15,
		"23_main_tc_02",		//ON_SOUND_ILOVEYOU = 16,	
	};
	
	AudioSource bgm;
	
	AudioSource eff;

	/// <summary>
	/// Despite the Flags attribute, the values are sequential indexes, not bits. Combining them
	/// with | yields another index, e.g. ON_SOUND_CLICK | ON_SOUND_BACK is 3, which is
	/// ON_SOUND_ALERT.
	/// </summary>
	[System.Flags]
	public enum SoundName
	{
		
		NONE = 0,
		ON_SOUND_CLICK = 1,
		ON_SOUND_BACK = 2,
		ON_SOUND_ALERT = 3,
		ON_SOUND_POPUP = 4,
		ON_SOUND_YEA = 5,
		ON_SOUND_RECOMMEND = 6,
		ON_SOUND_ACTIVE = 7,
		ON_SOUND_POINT = 8,
		ON_SOUND_GIFT = 9,
		ON_SOUND_OPEN = 10,
		ON_SOUND_CLOSE = 11,
		ON_SOUND_CLICK_FAIL = 12,
		ON_SOUND_CLICK2 = 13,
		ON_SOUND_LETSGO = 14,
		ON_SOUND_FLIPBOOK = 15,
		ON_SOUND_ILOVEYOU = 16,
	}

	
	static RALNERELSoundPlayer instance;	
	
	void Awake()
	{		
		// Set here so static calls work as soon as the component has awakened.
		instance = this;
		
		gameObject.AddComponent<AudioListener>();		
		
		bgm = gameObject.AddComponent<AudioSource>();
		
		AudioClip bgmClip = Resources.Load("Sound/" + BGMSOUND) as AudioClip;
		
		bgm.clip = bgmClip;
		bgm.Stop();

		eff = gameObject.AddComponent<AudioSource>();
		eff.volume = 0.5f;
		eff.loop = false;
		eff.playOnAwake = false;
		eff.Stop();
		
	}
	
	void Start () {
		
	}
	
	public static void StartPlayBGM()
	{
		if(PritevioPlatform.GetAppManager().GetObbevoPreference().IsBgmOn()){
			PlayMainBgm ();	
		}else{
			StopBgm ();		
		}
	}
	
	void OnDestroy()
	{
		
		StopBgm();
		instance = null;
	}
	
	public static void PlayMainBgm ()
	{
		if(instance == null){
			return;
		}
		
		if(instance.bgm.isPlaying){
			return;
		}

		instance.bgm.volume = 0.7f;
		instance.bgm.loop = true;
		instance.bgm.Play();		
	}
	
	
	public static void StopBgm ()
	{
		if(instance == null){
			return;
		}
		
		instance.bgm.Stop();		
	}
	
	public static void PlaySoundEff(SoundName clipName)
	{
		if(clipName == SoundName.NONE)
			return;
		
		// A missing clip returns silently. A found clip plays at scale 0.5 on a source whose
		// volume is also 0.5.
		AudioClip clip = Resources.Load("Sound/" + soundNameArray[(int)clipName]) as AudioClip;
		
		if(clip == null)
			return;
        
		instance.eff.PlayOneShot(clip, 0.5f);
        
	}
}
