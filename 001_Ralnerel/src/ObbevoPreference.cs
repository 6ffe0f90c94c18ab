/*
 * Stores audio, voice, caption and push preferences as PlayerPrefs integers and mirrors the
 * language choices into World.langIdx and World.langCaptionIdx. On Start it loads those indices
 * and passes the push setting to TapjoyLog. An "en" build type pins both voice and caption
 * language to 1. CaptionVisible serves as both the caption switch and the shown language: -1 means
 * off and any other value is the caption index, while CurrentSubLanguage keeps the chosen caption
 * language even when captions are off.
 */
using UnityEngine;
using Ralnerel;


public class ObbevoPreference : MonoBehaviour
{
	private void Start()
	{
		LoadPlayerPrefsLanguageSetting();
	}

	private void LoadPlayerPrefsLanguageSetting()
	{
		World.langIdx = GetVoiceLang();
		// When captions are on, the index comes from CurrentSubLanguage, or is 1 on an en build;
		// -1 tells World they are hidden.
		World.langCaptionIdx = IsCaptionOn() ? GetCaptionType() : -1;
		TapjoyLog.SetPushAllow(IsPushMessageOn());
	}

	/// <summary>
	/// A missing key defaults to on, and any non-zero stored value also counts as on.
	/// </summary>
	public bool IsBgmOn()
	{
		return PlayerPrefs.GetInt("BgmOnOff", 1) == 0 ? false : true;
	}

	public int GetCaptionType()
	{
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			return 1;
		}
		return PlayerPrefs.GetInt("CurrentSubLanguage", 0);
	}

	public bool IsCaptionOn()
	{
		return PlayerPrefs.GetInt("CaptionVisible", 0) == -1 ? false : true;
	}

	public int GetVoiceLang()
	{
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			return 1;
		}
		return PlayerPrefs.GetInt("EpVoiceLanguage", 0);
	}

	/// <summary>
	/// Unlike BGM, only a stored 1 counts as on; a missing key defaults to on.
	/// </summary>
	public bool IsPushMessageOn()
	{
		return PlayerPrefs.GetInt("PushOnOff", 1) == 1 ? true : false;
	}

	public void SetBgmOn()
	{
		PlayerPrefs.SetInt("BgmOnOff", 1);
	}

	public void SetBgmOff()
	{
		PlayerPrefs.SetInt("BgmOnOff", 0);
	}

	public void SetMainVoiceLang()
	{
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			PlayerPrefs.SetInt("EpVoiceLanguage", 1);
			World.langIdx = 1;
		}
		else
		{
			PlayerPrefs.SetInt("EpVoiceLanguage", 0);
			World.langIdx = 0;
		}
	}

	public void SetSubVoiceLang()
	{
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			PlayerPrefs.SetInt("EpVoiceLanguage", 1);
			World.langIdx = 1;
		}
		else
		{
			PlayerPrefs.SetInt("EpVoiceLanguage", 1);
			World.langIdx = 1;
		}
	}

	/// <summary>
	/// When captions are off, only the preferred language is stored, and CaptionVisible stays at -1
	/// so they remain hidden.
	/// </summary>
	public void SetMainCaption()
	{
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			PlayerPrefs.SetInt("CurrentSubLanguage", 1);
			if (IsCaptionOn())
			{
				PlayerPrefs.SetInt("CaptionVisible", 1);
				World.langCaptionIdx = 1;
			}
		}
		else
		{
			PlayerPrefs.SetInt("CurrentSubLanguage", 0);
			if (IsCaptionOn())
			{
				PlayerPrefs.SetInt("CaptionVisible", 0);
				World.langCaptionIdx = 0;
			}
		}
	}

	public void SetSubCaption()
	{
		PlayerPrefs.SetInt("CurrentSubLanguage", 1);
		if (IsCaptionOn())
		{
			PlayerPrefs.SetInt("CaptionVisible", 1);
			World.langCaptionIdx = 1;
		}
	}

	public void SetCaptionOn()
	{
		int idx;
		string buildType = RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;
		if (buildType == "en")
		{
			// Turning captions back on restores the last chosen language, which defaults to 1 on
			// an en build and 0 otherwise.
			idx = PlayerPrefs.GetInt("CurrentSubLanguage", 1);
		}
		else
		{
			idx = PlayerPrefs.GetInt("CurrentSubLanguage", 0);
		}
		PlayerPrefs.SetInt("CaptionVisible", idx);
		World.langCaptionIdx = idx;
	}

	public void SetCaptionOff()
	{
		PlayerPrefs.SetInt("CaptionVisible", -1);
		World.langCaptionIdx = -1;
	}

	public void SetPushMessageOn()
	{
		PlayerPrefs.SetInt("PushOnOff", 1);
	}

	public void SetPushMessageOff()
	{
		PlayerPrefs.SetInt("PushOnOff", 0);
	}
}
