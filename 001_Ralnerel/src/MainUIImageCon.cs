/*
 * Runs the main menu's overlay panels and timed effects. The On and Close pairs show or hide a
 * panel together with the bgblind backdrop. The main menu panel also slides in and out along with
 * its toggle button. RestartMainUI parks the abcApp button off-screen and starts two loops. In the
 * first, WaitForABCAppButtonTween and ByeFox start each other, sliding the button in with a sound
 * and back out again. The second, MainUIBGM, starts the main-page music after a tenth of a second.
 * StopItweenAndCoroutine ends these coroutines and every running tween.
 */
using UnityEngine;
using System.Collections;

public class MainUIImageCon : MonoBehaviour {

	public GameObject mainMenuImage;
	public GameObject mainMenuBgImage;
	
	public GameObject testImage1;
	public GameObject testImage2;
	public GameObject testImage3;
	public GameObject testImage4;
	
	public GameObject imagePurchase;
	public GameObject imagePurchasePlus;
	
	public GameObject menubuttonOn;
	public GameObject menubuttonOff;
	public GameObject bgblind;

	public int image0x;
	
	public GameObject abcApp;
	
	public PlatformAudio pfAudioCon;

	/// <summary>
	/// The hidden resting point of abcApp, where ByeFox sends it back.
	/// </summary>
	Vector3 foxOriginPosition;


	public EntryStageController entryCon;

	// Use this for initialization
	void Start () {
		pfAudioCon = GameObject.Find("PlatformUIController(Platform)").GetComponent<PlatformAudio>();
		
		abcApp.transform.localPosition = new Vector3(-1763f,-187f,0.0f);
		RestartMainUI();
	}

	public void RestartMainUI(){

		abcApp.transform.localPosition = new Vector3(-1763f,-187f,0.0f);

		// The value just set is stored so that ByeFox has a point to return to.
		foxOriginPosition = abcApp.transform.localPosition;
		abcApp.transform.localPosition = foxOriginPosition;


		// A repeat call without StopItweenAndCoroutine first starts a second copy of each loop,
		// because string-named coroutines can run side by side.
		StartCoroutine("WaitForABCAppButtonTween");		
		StartCoroutine("MainUIBGM");		
	}
	
	public void OnImage0(){
		mainMenuBgImage.SetActive(true);
		mainMenuImage.SetActive(true);
		iTween.MoveTo(mainMenuImage,iTween.Hash("position",new Vector3(0.0f,-725f,0f),"islocal",true,"time",1.0f,"easetype",iTween.EaseType.easeOutBack));
		
		iTween.MoveTo(menubuttonOff,iTween.Hash("position",new Vector3(350.0f, 500.0f,0f),"islocal",true,"time",1.0f,"easetype",iTween.EaseType.easeOutBack));
		menubuttonOn.SetActive(false);
		menubuttonOff.SetActive(true);
		bgblind.SetActive(true);
		
	
	}

	public void CloseImage0(){
		mainMenuBgImage.SetActive(false);
		// The panel stays active so it can slide out to x = -1315. Only the backdrop image hides
		// at once.
		mainMenuImage.SetActive(true);
		iTween.MoveTo(mainMenuImage,iTween.Hash("position",new Vector3(-1315f,-725f,0f),"islocal",true,"time",1.0f,"easetype",iTween.EaseType.easeOutBack));
		
		iTween.MoveTo(menubuttonOff,iTween.Hash("position",new Vector3(-690.0f, 500.0f,0f),"islocal",true,"time",1.0f,"easetype",iTween.EaseType.easeOutBack));
		menubuttonOff.SetActive(false);
		menubuttonOn.SetActive(true);
		bgblind.SetActive(false);		
	
	}
	
	
	public void OnPurchase(){
		imagePurchase.SetActive(true);
		bgblind.SetActive(true);
	}
	
	public void OnPurchaseFalse(){
		imagePurchase.SetActive(false);
		bgblind.SetActive(false);
	}
	
	/// <summary>
	/// Only hides the dialog, the same as OnPurchaseFalse.
	/// </summary>
	public void OnPurchaseOK(){
		imagePurchase.SetActive(false);
		bgblind.SetActive(false);
	}
	
	/// <summary>
	/// Leaves bgblind as it is, unlike the other panels.
	/// </summary>
	public void OnClickPurchasePlus(){
		imagePurchasePlus.SetActive(true);
	}
	
	public void OnClickPurchasePlusfalse(){
		imagePurchasePlus.SetActive(false);
	}
	
	
	public void OnImage1(){
		testImage1.SetActive(true);
		bgblind.SetActive(true);
	}
	public void CloseImage1(){
		testImage1.SetActive(false);
		bgblind.SetActive(false);

	}
	public void OnImage2(){
		testImage2.SetActive(true);
		bgblind.SetActive(true);
	}
	public void CloseImage2(){
		testImage2.SetActive(false);
		bgblind.SetActive(false);

	}
	public void OnImage3(){
		testImage3.SetActive(true);
		bgblind.SetActive(true);
	}
	public void CloseImage3(){
		testImage3.SetActive(false);
		bgblind.SetActive(false);
	}
	public void OnImage4(){
		testImage4.SetActive(true);
		bgblind.SetActive(true);
	}
	public void CloseImage4(){
		testImage4.SetActive(false);
		bgblind.SetActive(false);
	}
	
	public IEnumerator WaitForABCAppButtonTween(){
		yield return new WaitForSeconds(7.0f);
		pfAudioCon.SetPlatformAudioList( PlatformAudio.platformAudioList.audio_15_recom_app_icon);
		pfAudioCon.PlaySound();
		iTween.MoveTo(abcApp,iTween.Hash("position", new Vector3(-566f,-187f,0.0f),"islocal",true,"time", 1.0f, "easetype",iTween.EaseType.easeOutBack));
		// The button slides in at 7 s and out at 17 s, then ByeFox restarts this coroutine, so it
		// slides in again at 24 s.
		StartCoroutine("ByeFox");
		
	}
	
	public IEnumerator ByeFox(){
		
		yield return new WaitForSeconds(10.0f);
		iTween.MoveTo(abcApp,iTween.Hash("position", foxOriginPosition,"islocal",true, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
		
		StartCoroutine("WaitForABCAppButtonTween");
	}
	
	public IEnumerator MainUIBGM(){
		yield return new WaitForSeconds(0.1f);
		pfAudioCon.SetPlatformAudioList(PlatformAudio.platformAudioList.audio_07_BGM_Mainpage);
		pfAudioCon.PlaySound();
	}


	public void StopItweenAndCoroutine(){
		
		StopCoroutine("WaitForABCAppButtonTween");
		StopCoroutine("ByeFox");
		StopCoroutine("MainUIBGM");
		
		// With no arguments, iTween.Stop halts every tween in the scene, not only this menu's
		// tweens.
		iTween.Stop();
	}
}
