/*
 * Keeps the app's audio language, subtitle language, subtitle on/off, background music and push
 * flags in static fields that are mirrored to PlayerPrefs, so every value survives restarts and
 * reads the same from anywhere. Constructing an instance loads the saved strings, then sends them
 * back through the static setters so that World.langIdx and World.langCaptionIdx are derived
 * again. The "OnLogOut" message it subscribes to returns both languages to sub and turns subtitles
 * off.
 */
using UnityEngine;

/*------------------------------------------
 * Platform Setting GUI
 * 
 *  - language setting
 *  - background music on/off
------------------------------------------*/
public class PlatformGUISetting
{
	//Loacl Variable
	static private string _audio;
	static private string _subtitle;
	static private bool _bgm;
	static private bool _push;
	static private bool _subtitleOn;

	//Constructor
	public PlatformGUISetting()
	{
		_audio = PlayerPrefs.GetString("gui.setting.audio", Language.sub);
		_subtitle = PlayerPrefs.GetString("gui.setting.subtitle", Language.sub);
		_bgm = System.Convert.ToBoolean(PlayerPrefs.GetString("gui.setting.bgm", "true"));
		_push = System.Convert.ToBoolean(PlayerPrefs.GetString("gui.setting.push", "false"));
		// Booleans are stored as the strings that bool.ToString writes ("True"/"False") and are
		// parsed back with Convert.ToBoolean.
		_subtitleOn = System.Convert.ToBoolean(PlayerPrefs.GetString("gui.setting.subtitleOn", "false"));

		//Setting Language
		audio = _audio;
		subtitle = _subtitle;
		// _subtitleOn is already loaded before the subtitle setter runs, so that setter's check
		// sees the saved flag. subtitleOn then fixes the caption index, which is -1 when subtitles
		// are off.
		subtitleOn = _subtitleOn;
		
		Messenger.AddListener("OnLogOut", OnLogOut);
	}

	void OnLogOut()
	{
		audio = Language.sub;
		subtitle = Language.sub;
		subtitleOn = false;
	}
	
	static public string audio
	{
		get {
			return _audio;
		}

		set {
			_audio = value;
			PlayerPrefs.SetString("gui.setting.audio", value.ToString());
			// Only main gives index 1. sub, none or any other string gives 0.
			if (value == Language.main)
				World.langIdx = 1;
			else
				World.langIdx = 0;		

			PlayerPrefs.SetInt("World.langIdx", World.langIdx);
		}
	}
	
	static public string subtitle
	{
		get {
			return _subtitle;
		}

		set {
			_subtitle = value;
			PlayerPrefs.SetString("gui.setting.subtitle", value.ToString());
			// The cached copy lets the subtitleOn setter bring back the last chosen language when
			// subtitles are switched on again.
			PlayerPrefs.SetString("subtitle_cached", value);

			// While subtitles are off, the choice is saved but World.langCaptionIdx is left as it
			// is.
			if(!subtitleOn)
			{
				Debug.Log ("try change subtitle / saved subtitle type : " + PlayerPrefs.GetString("gui.setting.subtitle"));
				return;
			}
			Debug.Log ("change subtitle : " + value);

			if (value == Language.main)
				World.langCaptionIdx = 1;
			else
				World.langCaptionIdx = 0;
			
			PlayerPrefs.SetInt("World.langCaptionIdx", World.langCaptionIdx);
		}
	}
	
	static public bool bgm
	{
		get {
			return _bgm;
		}
		set {
			_bgm = value;
			PlayerPrefs.SetString("gui.setting.bgm", value.ToString());
		}
	}
	
	static public bool push
	{
		get { return _push; }
		set {
			_push = value; 
			PlayerPrefs.SetString("gui.setting.push", value.ToString());
		}
	}

	static public bool subtitleOn
	{
		get { return _subtitleOn; }
		set
		{
			// This is set before the subtitle setter is called, so that setter sees subtitles as
			// on and computes the caption index. For example, a cached "main" gives 1.
			_subtitleOn = value;

			if(value) 
			{
				subtitle = PlayerPrefs.GetString("subtitle_cached", Language.main);
				Debug.Log ("subtitle On : " + subtitle);
			}
			else
			{
				World.langCaptionIdx = -1;
				PlayerPrefs.SetInt("World.langCaptionIdx", World.langCaptionIdx);
				Debug.Log ("subtitle Off ");
			}
			
			PlayerPrefs.SetString("gui.setting.subtitleOn", value.ToString());
		}
	}

	public struct Language
	{
		public const string none = "none";
		public const string main = "main";
		public const string sub = "sub";
	}
}
