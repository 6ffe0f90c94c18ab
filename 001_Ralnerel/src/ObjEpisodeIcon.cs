/*
 * Shows one episode on the map in one of three looks: active, active popup, or active with a lock
 * overlay. The bLock flag is true until ResetData or SetUnLockIcon clears it, and it blocks both
 * click handlers. A click either selects the episode through Controller_EpisodeMap or starts it,
 * with a sound each time.
 */
using UnityEngine;

public class ObjEpisodeIcon : MonoBehaviour {
	public Controller_EpisodeMap controllerEpisodeMap;
	
	public int indexEpisode;
	public int checkBoxType;
	
	public string strEpisodeTitle;
	public Texture episodeThumbnail;
	
	public UITexture textureThumbnail01;
	public UITexture textureThumbnail02;
	public UILabel labelTitle;
	public GameObject objActiveIcon;
	public GameObject objActivePopuoIcon;
	public GameObject objLockIcon;
	
	bool bLock = true;
	
	PlatformAudio pfAudioCon;
	void Start()
	{
		pfAudioCon = GameObject.Find("PlatformUIController(Platform)").GetComponent<PlatformAudio>();
	}
	public void ResetData()
	{
		// Fills both textures and the title from fields that the controller assigns in its own
		// ResetData, then unlocks.
		textureThumbnail01.mainTexture = episodeThumbnail;
		textureThumbnail02.mainTexture = episodeThumbnail;
		
		labelTitle.text = strEpisodeTitle;
		
		bLock = false;
		objActiveIcon.SetActive(true);
		objActivePopuoIcon.SetActive(false);
		objLockIcon.SetActive(false);
	}
	
	public void SetUnLockIcon()
	{
		bLock = false;
		
		objActiveIcon.SetActive(true);
		objActivePopuoIcon.SetActive(false);
		objLockIcon.SetActive(false);
	}
	
	public void SetLockIcon()
	{
		bLock = true;
		
		objActiveIcon.SetActive(true);
		objActivePopuoIcon.SetActive(false);
		objLockIcon.SetActive(true);
	}
	
	/// <summary>
	/// Leaves bLock as it is, so a later SetActiveIcon restores the right lock overlay.
	/// </summary>
	public void SetActivePopupIcon()
	{
		objActiveIcon.SetActive(false);
		objActivePopuoIcon.SetActive(true);
		objLockIcon.SetActive(false);
	}
	
	public void SetActiveIcon()
	{
		objActiveIcon.SetActive(true);
		objActivePopuoIcon.SetActive(false);
		
		if (bLock)
		{
			objLockIcon.SetActive(true);
		}
		else
		{
			objLockIcon.SetActive(false);
		}
	}
	
	public void ClickAcitveIcon()
	{
		if (bLock)
		{
			return;
		}
		
		// The controller redraws all icons, which turns this one into its popup look and returns
		// the others to the plain look.
		controllerEpisodeMap.indexSelectedEpisode = indexEpisode;
		
		controllerEpisodeMap.SetActiveIcon();
		//사운드
		pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_26_EP_activated);
		pfAudioCon.PlaySound();
	}
	
	public void ClickActivePopupIcon()
	{
		if (bLock)
		{
			return;
		}
		
		// A checkBoxType of 0 starts the episode and 1 the evaluation; any other value only logs.
		if (checkBoxType == 0)
		{
			controllerEpisodeMap.PlayEpisodeButton();
			//사운드
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_27_Ep_select);
			pfAudioCon.PlaySound();
		}
		else if (checkBoxType == 1)
		{
			controllerEpisodeMap.PlayEvaluationButton();
			//사운드
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_27_Ep_select);
			pfAudioCon.PlaySound();
		}
		else
		{
			Debug.Log("Comming Soon");
		}
	}
}
