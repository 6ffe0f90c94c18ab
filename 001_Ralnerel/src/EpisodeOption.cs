/*
 * Runs the in-episode options overlay opened from an info button. SelectIButton shows an
 * explanation label and starts a 0.7 second timer. When the timer ends, ShowIOption pauses the
 * app, swaps the button for the option UI and loads the voice and subtitle controls from saved
 * preferences. Calling DeselectIButton before then cancels the timer and fades the label out. The
 * radio and switch callbacks write each choice straight to the preference object, and Close
 * restores the button and resumes the app.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EpisodeOption : MonoBehaviour {
	public GameObject iButton;
	public UILabel iExplain;
	public GameObject optionUI;

	public Radiobutton	epVoiceRadioButton;
	public SwitchButton	epSubTitleSwitchButton;
	public Radiobutton	epSubTitleRadioButton;

	void OnEnable()
	{

	}

	void Start()
	{

	}

	public void ShowEpisodeOption()
	{
		GASendLog.SendScreen ("ep_info", PritevioPlatform.GetAppManager ().GetEpId ()
		                                                          , string.Empty, string.Empty, string.Empty
		                                                          , string.Empty, string.Empty, "ep_play", false);

		string buildType = Ralnerel.RalnerelApplicationContext.GetConext().GetServiceEnvironments().buildType;

		// Option 0 on both radio groups is enabled for every build type except "en", where it is
		// turned off.
		if (buildType != "en")
		{
			this.epVoiceRadioButton.SetButtonActive (0, true);
			this.epSubTitleRadioButton.SetButtonActive (0, true);
		}
		else
		{
			this.epVoiceRadioButton.SetButtonActive (0, false);
			this.epSubTitleRadioButton.SetButtonActive (0, false);
		}

		// Callbacks are reassigned on every open, and the selections are read back from the stored
		// preferences rather than kept from the last time the overlay was shown.
		this.epVoiceRadioButton.CallBackSelectButton = SelectVoice;
		this.epVoiceRadioButton.LockButton (1, false);
		this.epVoiceRadioButton.SelectRadioButton (PritevioPlatform.GetAppManager ().GetObbevoPreference ().GetVoiceLang ());

		this.epSubTitleRadioButton.CallBackSelectButton = SelectSubTitle;
		this.epSubTitleRadioButton.LockButton (1, false);
		this.epSubTitleRadioButton.SelectRadioButton (PritevioPlatform.GetAppManager ().GetObbevoPreference ().GetCaptionType ());

		this.epSubTitleSwitchButton.CallBackSelectButton = SelectSubTitleOnOff;
		this.epSubTitleSwitchButton.ChangeSwitchButton (PritevioPlatform.GetAppManager().GetObbevoPreference().IsCaptionOn());
	}

	public void CloseOption()
	{
		ObbevoSoundPlayer.PlaySoundEff("04_event_back");
		Close ();
	}

	public void ContinuePlay()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");
		Close ();
	}
	
	void Close()
	{
		iButton.SetActive (true);
		iExplain.gameObject.SetActive (false);
		optionUI.SetActive (false);
		AppPause.Resume ();
	}

	public void SelectIButton()
	{
		// Coroutines are started and stopped by string name, because StopCoroutine(string) only
		// stops coroutines started with that same name.
		StopCoroutine ("CheckButton");
		StopCoroutine ("CheckExplain");
		iTween.Stop (iExplain.gameObject);

		// Alpha goes back to 1 because CheckExplain may have left the label partly faded.
		iExplain.color = new Color (iExplain.color.r, iExplain.color.g, iExplain.color.b, 1);
		iExplain.gameObject.SetActive (true);
		StartCoroutine ("CheckButton");
	}

	public void ShowIOption()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		GASendLog.SendEvent (GATYPE.EVENT.LABEL.info, PritevioPlatform.GetAppManager ().GetEpId ()
		                                              , string.Empty, string.Empty, string.Empty
		                                              , string.Empty, string.Empty, false);

		AppPause.Pause ();
		iButton.SetActive (false);
		optionUI.SetActive (true);
		iExplain.gameObject.SetActive (false);

		this.ShowEpisodeOption ();
	}

	IEnumerator CheckButton()
	{
		yield return new WaitForSeconds (0.7f);
		ShowIOption ();
	}

	public void DeselectIButton()
	{
		StopCoroutine ("CheckButton");
		iTween.Stop (iExplain.gameObject);

		iExplain.color = new Color (iExplain.color.r, iExplain.color.g, iExplain.color.b, 1);
		StartCoroutine ("CheckExplain");
	}

	IEnumerator CheckExplain()
	{
		// The fade starts from 1 whatever the label's current alpha and drops by one unit per
		// second of frame time. It ends after about a second, roughly 60 frames at 60 fps, once
		// alpha reaches zero or below.
		float alpha = 1.0f;
		while (iExplain.color.a > 0.0f)
		{
			alpha -= Time.deltaTime / 1.0f;
			iExplain.color = new Color (iExplain.color.r, iExplain.color.g, iExplain.color.b, alpha);
			yield return null;
		}
	}

	public void SelectHome()
	{
		ObbevoSoundPlayer.PlaySoundEff("01_Button_touch_01");

		Close ();

		// When coming from an ended episode, the scene state is moved to Main before the main
		// scene is loaded.
		if (PritevioPlatform.GetAppManager ().GetLastAppSceneState () == AppSceneState.End)
			PritevioPlatform.GetAppManager ().SetCurrentAppSceneState (AppSceneState.Main);

		Application.LoadLevel ("Obbevo_Main_Scene");
		EpisodeSceneChangeObserver.StopSession ();
	}
	
	/// <summary>
	/// A locked press changes nothing. Index 0 stores the main voice language and 1 the sub
	/// language; any other index only moves the radio selection.
	/// </summary>
	public void SelectVoice (int nIndex, bool isLock = false)
	{
		if (!isLock)
		{
			this.epVoiceRadioButton.SelectRadioButton (nIndex);
			switch(nIndex)
			{
			case 0:
				PritevioPlatform.GetAppManager ().GetObbevoPreference ().SetMainVoiceLang ();
				break;
			case 1:
				PritevioPlatform.GetAppManager ().GetObbevoPreference ().SetSubVoiceLang ();
				break;

			default:
				break;
			}
		}
	}

	/// <summary>
	/// The preference is written before the switch image is changed to match.
	/// </summary>
	public void SelectSubTitleOnOff (bool isOn)
	{
		if (isOn) 
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetCaptionOn();
			this.epSubTitleSwitchButton.ChangeSwitchButton (true);
		}
		else
		{
			PritevioPlatform.GetAppManager().GetObbevoPreference().SetCaptionOff();
			this.epSubTitleSwitchButton.ChangeSwitchButton (false);
		}
	}

	public void SelectSubTitle(int nIndex, bool isLock = false)
	{
		if (!isLock) 
		{
			this.epSubTitleRadioButton.SelectRadioButton (nIndex);
			switch(nIndex)
			{
			case 0:
				PritevioPlatform.GetAppManager ().GetObbevoPreference ().SetMainCaption();
				break;
			case 1:
				PritevioPlatform.GetAppManager ().GetObbevoPreference ().SetSubCaption();
				break;
				
			default:
				break;
			}
		}		
	}

}
