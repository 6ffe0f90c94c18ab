/*
 * Shows one evaluation on the map with the same three looks and bLock gate as the episode icons,
 * plus star objects. Only the evaluation with indexEpisode 0 on the category 0 map responds to
 * clicks. Its first click shows its popup look; a click on the popup records it as the selected
 * evaluation and calls PlayEvaluationButton.
 */
using UnityEngine;

public class ObjEvaluationIcon : MonoBehaviour {
	public Controller_EpisodeMap controllerEpisodeMap;
	
	public int indexEpisode;
	
	public GameObject objLockIcon;
	public GameObject objActiveIcon;
	public GameObject objActivePopuoIcon;
	public GameObject[] starPointObjs;
	public int stateIcon;	// not use
	public bool bLock = true;
	PlatformAudio pfAudioCon;
	
	void Start()
	{
		pfAudioCon = GameObject.Find("PlatformUIController(Platform)").GetComponent<PlatformAudio>();
	}
	public void ResetData()
	{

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
		
		// Any other evaluation, or any on a map other than category 0, gets the fail sound even
		// when unlocked.
		if (indexEpisode == 0 && controllerEpisodeMap.indexCategory == 0)
		{
			SetActivePopupIcon();
			// Returns every episode icon to its plain look, so only this evaluation appears
			// selected.
			controllerEpisodeMap.SetCloseActiveIcon();
			//사운드
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_27_Ep_select);
			pfAudioCon.PlaySound();
		}
		
		else
		{
			//사운드 (평가전)
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_03_Button_touch_fail);
			pfAudioCon.PlaySound();
		}
	}
	
	public void ClickActivePopupIcon()
	{
		if (bLock)
		{
			return;
		}
		
		if (indexEpisode == 0 && controllerEpisodeMap.indexCategory == 0)
		{
			controllerEpisodeMap.indexSeclectedEvaluation = indexEpisode;
			
			controllerEpisodeMap.PlayEvaluationButton();
			//사운드
			pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_26_EP_activated);
			pfAudioCon.PlaySound();			
		}
		
	}

	/// <summary>
	/// Turns on the first mStarPoint stars and never turns any off. A value above
	/// starPointObjs.Length throws IndexOutOfRangeException, and zero or less changes nothing.
	/// </summary>
	public void SetStarPoint(int mStarPoint)
	{
		for (int i = 0; i < mStarPoint; i++)
		{
			starPointObjs[i].SetActive(true);
		}
	}
	
}
