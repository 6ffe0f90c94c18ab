/*
 * Drives a play-settings panel whose buttons mostly just deactivate the panel's GameObject, while
 * the home button also raises a static flag for other code to read. On Start the subtitle option
 * group is shown or hidden from the saved HideCaptionOption preference. SetEnableCaptionOption
 * clears that preference and shows the group.
 */
using UnityEngine;

[AddComponentMenu("GUI/linkage/play setting controller")]
public class EpisodeMenuMain : MonoBehaviour{
	public UIToggle[] soundLangToggle;
	public UIToggle[] subtitleLangToggle;
	public UIToggle[] subtitleOnOffToggle;
	public GameObject startBtn;
	public UISprite bg;
	public UISprite[] changeAudioToggleSprite;
	public UISprite[] changeSubtitleToggleSprite;
	public GameObject topUI;
	public GameObject bottomUI;

	public GameObject SubTitleOptionGroup;
	public UILabel[] chapterLabels = new UILabel[3];
	
	/// <summary>
	/// Static, so it keeps its value while the panel is hidden; nothing here sets it back to false.
	/// </summary>
	public static bool isHomeButtonClick	= false;
	
	void Start () {
		SetCaptionOption();
	}
	
	void OnEnable () {
		gameObject.SetActive(true);		
	}

	private void SetCaptionOption()
    {
		Debug.Log("======= SetCaptionOption() " + PlayerPrefs.GetInt("HideCaptionOption")+"");
		// With no saved key the group keeps whatever active state the scene gave it; any positive
		// value hides it.
		if (PlayerPrefs.HasKey("HideCaptionOption") == true) {
			if (PlayerPrefs.GetInt("HideCaptionOption") > 0) {
				SubTitleOptionGroup.SetActive(false);
			}
			else {
				SubTitleOptionGroup.SetActive(true);
			}
		}
    }
	
	
	public void SetEnableCaptionOption()
    {
		Debug.Log("+++++++ SetEnableCaptionOption() " + PlayerPrefs.GetInt("HideCaptionOption")+"");
		PlayerPrefs.SetInt("HideCaptionOption", 0);
		
		SubTitleOptionGroup.SetActive(true);
    }
	
	public void OnSoundLang(){
	}
	
	public void OnSubtitleOnOff(){
	}
	
	public void OnSubtitleLang(){
	}
	
	public void OnHide(){
		gameObject.SetActive(false);
	}
	
	public void OnSelectHome(){
		isHomeButtonClick = true;
		gameObject.SetActive(false);
	}
	
	public void OnSelectStart(){
		gameObject.SetActive(false);
	}
	
	public void OnSelectMenu0(){
		gameObject.SetActive(false);
	}
	public void OnSelectMenu1(){
		gameObject.SetActive(false);
	}
	public void OnSelectMenu2(){
		gameObject.SetActive(false);
	}
	public void OnSelectMenu3(){
		gameObject.SetActive(false);
	}
}
