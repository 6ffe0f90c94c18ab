/*
 * Plays interface sounds chosen by enum value, loading each clip from Resources when it is needed.
 * SwitchAudioClip strips the audio_ prefix from the enum name to build the resource path and
 * stores the result in audioClip. The play methods then pass that clip to NGUITools.PlaySound.
 * PlaySound uses the value SetPlatformAudioList last stored, while the named helpers always load
 * one fixed clip each.
 */
using UnityEngine;

public class PlatformAudio : MonoBehaviour {
	
	//audio
	public enum platformAudioList {
		audio_01_Button_touch_01,
		audio_02_Button_touch_02,
		audio_03_Button_touch_fail,
		audio_04_event_back,
		audio_05_Notice_alert,
		audio_06_event_popup,
		audio_07_BGM_Mainpage,
		audio_08_pritevio_boots_sound,
		audio_09_BGM_Map01,
		audio_10_BGM_Map02,
		audio_11_BGM_Map03,
		audio_12_BGM_Map04,
		audio_13_PKG_scroll,
		audio_14_PKG_select,
		audio_15_recom_app_icon,
		audio_16_main_pritevio_01,
		audio_17_main_bc_01,
		audio_18_monster_01,
		audio_19_monster_02,
		audio_20_Main_bn_01,
		audio_21_Main_bn_02,
		audio_22_Main_tc_01,
		audio_23_Main_tc_02,
		audio_24_Main_is_01,
		audio_25_Main_is_02,
		audio_26_EP_activated,
		audio_27_Ep_select,
		audio_28_star_acquire,
		audio_29_Goal_acquire,
		audio_30_Map_open,
		audio_31_Map_close,
		audio_32_pushbox,
		audio_33_event_appear_004	
	};
	
	public platformAudioList pfAudioList;
	public AudioClip audioClip;
	
	public void SetPlatformAudioList (platformAudioList mPfAudioList) {
		pfAudioList = mPfAudioList;
	}
	
	private void SwitchAudioClip(platformAudioList mPfAudioList){
		
		//audio_01_Button_touch_01 -> 01_Button_touch_01
		//2번째 버전
		string mtenumString = mPfAudioList.ToString();
		
		mtenumString = mtenumString.Replace("audio_", string.Empty);
		
		// For example, audio_28_star_acquire loads platform/Audio/28_star_acquire; the as-cast
		// gives null if the asset is missing or is not an AudioClip.
		audioClip = Resources.Load("platform/Audio/" + mtenumString ) as AudioClip;
	}
	
	public void PlaySound(){
		// This logs the clip left from the previous call, because SwitchAudioClip runs only after
		// this line.
		Debug.Log("PlaySound " + audioClip);
		
		SwitchAudioClip(pfAudioList);
		NGUITools.PlaySound(audioClip, 1, 1);
	}
	
	public void StopSound(){
		NGUITools.StopSound();
	}
	
	public void PlaySound04(){
		SwitchAudioClip(platformAudioList.audio_33_event_appear_004);
		NGUITools.PlaySound(audioClip);
	}
	
	public void EpisodeActivatedSound(){
		SwitchAudioClip(platformAudioList.audio_26_EP_activated);
		NGUITools.PlaySound(audioClip);
	}
	
	public void StarPointSound(){
		SwitchAudioClip(platformAudioList.audio_28_star_acquire);
		NGUITools.PlaySound(audioClip);
	}
	
	public void GoalSound(){
		SwitchAudioClip(platformAudioList.audio_29_Goal_acquire);
		NGUITools.PlaySound(audioClip);
	}
	
	void Update () {
		
	}
}
