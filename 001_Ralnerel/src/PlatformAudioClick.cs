/*
 * Passes a button click to the shared PlatformAudio component, found by object name at Start. It
 * sets the sound chosen for this button, then plays it. The public field uses PlatformAudio's
 * enum, so the values match the names that the loader resolves.
 */
using UnityEngine;

public class PlatformAudioClick : MonoBehaviour {
	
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
		audio_32_pushbox	
	};
	
	//PlatformAudio 을 변수로 사용함
	public PlatformAudio.platformAudioList pfAudioList;
	
	public PlatformAudio pfAudioCon;

	void Start () {
		//게임오브젝트 할당
		pfAudioCon = GameObject.Find("PlatformUIController(Platform)").GetComponent<PlatformAudio>();
	}
	
	void OnClick(){
		pfAudioCon.SetPlatformAudioList(pfAudioList);
		pfAudioCon.PlaySound();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.O))
		{
			// Pressing O erases all saved PlayerPrefs data for the app.
			PlayerPrefs.DeleteAll();
		}
	}
}
