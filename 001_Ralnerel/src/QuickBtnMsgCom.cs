/*
 * Runs an in-game quick menu that freezes play. Holding btnI for two seconds, or pressing it while
 * time is already frozen, opens panelQuick. Opening pauses time, the playing AudioSources found in
 * the scene and all iTween motion, and OnClickCloseQuick hides the panels and undoes that pause.
 * Toggle handlers store the chosen voice language in World.langIdx and PlayerPrefs. Other buttons
 * load the episode list scene or open a guide page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuickBtnMsgCom : MonoBehaviour {

	public static bool isAniPanel = false;
	#region panel
	public GameObject panelQuick;
	public GameObject panelAlpha;
	public GameObject panelLeft;
	public GameObject panelRight;
	public GameObject panelI;
	#endregion 
	public GameObject btnI;
	public GameObject[] togVoice;
	public GameObject[] togCaption;
	public UISprite targetVoiceSprite;
	public Color changeVoiceColor;
	public UISprite targetCaptionSprite;
	public Color changeCaptionColor;
	#region 캠페인 코드
	[HideInInspector] public int curVoice = 0;
	[HideInInspector] public int curCaption = 0;
	#endregion
	bool isLoaded = false;
	#region BtnIMessage
	public UISprite spriteIMsg;
	bool flagIMsg = false;
	float timeIMsg = 0;
	#endregion
	private List<AudioSource> audioSrcs;
	float fTime;
	float panelDelay = 0.3f;
	void Start()
	{
		Debug.Log("Start");
		// isLoaded keeps the press handler from being subscribed twice; panels start hidden with
		// the menu alpha at 0.
		if(!isLoaded) {
			Debug.Log ("World.langIdx " + World.langIdx);
			Debug.Log ("World.langCaptionIdx " + World.langCaptionIdx);
			panelQuick.GetComponent<UIPanel>().alpha = 0;
			UIEventListener.Get(btnI).onPress += OnPressBtnI;
			isLoaded = true;		
			flagIMsg = false;
			NGUITools.SetActive(panelAlpha, false);
			NGUITools.SetActive(panelQuick, false);			
		}
		btnI.SetActive(false);
	}
	
	void ShowQuickMenu() 
	{
		// Returning on an already open menu keeps DoPause from replacing the saved list of paused
		// sources.
		if(NGUITools.GetActive(panelQuick)) return;
		DoPause(true);
		
		string loadedLevel = World.loadedLevelName;
		if (loadedLevel == null) {
			loadedLevel = Application.loadedLevelName;
		}
		// Level names containing "episode_e" get the menu without panelLeft.
		if (loadedLevel.Contains ("episode_e")) {
			NGUITools.SetActive(panelLeft, false);
		} else {
			NGUITools.SetActive(panelLeft, true);
		}
			
		NGUITools.SetActive(panelQuick, true);
		NGUITools.SetActive(panelAlpha, true);
		panelQuick.SetActive(true);
		TweenAlpha.Begin(panelQuick, 0.0f, 1f);
	}
	
	private void DoPause(bool pause) 
	{		
		if(pause) {
			// Only sources playing now are recorded, so resuming restarts exactly those and leaves
			// stopped ones silent.
			audioSrcs = new List<AudioSource>();
			Time.timeScale = 0;
			// Audio Source를 가지고 있는 것들은 모조리 Pause(재생중일 경우에만)
			AudioSource[] sources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			foreach(AudioSource source in sources) {
				if(source.isPlaying) {
					audioSrcs.Add(source);
					source.Pause();
				}
			}
						
			iTween.Pause();
		}
		else {
			Time.timeScale = 1;
			if(audioSrcs != null) {
				foreach(AudioSource source in audioSrcs) {
					if(source != null) source.Play();
				}
				audioSrcs = null;
			}
			
			iTween.Resume();
		}
	}
	
	private void OnPressBtnI(GameObject go, bool flag)
	{
		// While frozen, any press or release opens the menu directly instead of starting the hold
		// timer.
		if(Time.timeScale == 0)
		{	
			ShowQuickMenu();
			return;
		}
		
		Debug.Log("OnPress");
		if(flag)
		{			
			if(!flagIMsg)
			{
				StartCoroutine(PresssBtnI());
			}
		}
		else
		{			
			// Releasing clears flagIMsg, which ends the hold loop in PresssBtnI early.
			flagIMsg = false;
		}		
	}
	
	private IEnumerator PresssBtnI()
	{
		flagIMsg = true;
		timeIMsg = 0;

		TweenScale.Begin(spriteIMsg.gameObject, 0.01f, Vector3.one * 1.5f);
		TweenAlpha.Begin(spriteIMsg.gameObject, 0.1f, 1);

		// The loop ends after 2 s of scaled time or on release; releasing at 1.2 s leaves timeIMsg
		// at 1.2, so the menu is not shown.
		while(timeIMsg < 2.0f && flagIMsg)
		{
			timeIMsg += Time.deltaTime;
			yield return null;
		}
		TweenAlpha.Begin(spriteIMsg.gameObject, 0.2f, 0.0f);
		TweenScale.Begin(spriteIMsg.gameObject, 0.2f, Vector3.zero);
		
		if(timeIMsg >= 2.0f)
		{
			flagIMsg = false;
			TweenAlpha.Begin(panelI, 0.5f, 0.0f);
			// Waits 0.2 s through DelayTime while panelI fades out, then opens the menu.
			yield return StartCoroutine(DelayTime(0.2f));
		
			ShowQuickMenu();	
		}
	}
	#region quick 캠페인
	private void CheckToggleVoice() 
	{
		// 처음 킬 때에 목소리 맞게 킴
		if(togVoice.Length > 0) 
		{
			for(int i = 0; i < togVoice.Length; i++) 
			{
				UIEventListener.Get(togVoice[i]).onSelect += OnNotifyVoice;
				UIEventListener.Get(togVoice[i]).onPress += OnPressVoice;
			}		
			
			togVoice[World.langIdx].SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
		}		
	}
		
	private void CheckToggleCaption() 
	{
		if(togCaption.Length > 0) 
		{
			for(int i = 0; i < togCaption.Length; i++) 
			{
				UIEventListener.Get(togCaption[i]).onSelect += OnNotifyCaption;
				UIEventListener.Get(togCaption[i]).onPress += OnPressCaption;
			}		
			
			
			// Caption toggles are offset by one, so langCaptionIdx 0 selects element 1 and -1
			// would select element 0.
			togCaption[World.langCaptionIdx+1].SendMessage("Set", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void OnNotifyVoice(GameObject go, bool flag) 
	{
		if(flag) 
		{
			// An "Off" toggle sets curVoice to 0 and leaves langIdx unchanged; names containing
			// "KOR" select 0, any other name selects 1; the value is saved in each case.
			if(go.name.Contains("Off")) 
			{
				curVoice = 0;
			}
			else if(go.name.Contains("KOR")) 
			{
				World.langIdx = 0;
			} 
			else 
			{
				World.langIdx = 1;
			}
			PlayerPrefs.SetInt("World.langIdx", World.langIdx);
			Debug.Log("Voice: " + go.name + " / " + flag);
		}
	}
	
	private void OnNotifyCaption(GameObject go, bool flag) 
	{
	}
	#endregion
	public void OnPressVoice(GameObject go, bool flag) 
	{
		if(flag) 
		{
			targetVoiceSprite.color = changeVoiceColor;
		}
		else
		{
			targetVoiceSprite.color = Color.white;
		}
	}
	public void OnPressCaption(GameObject go, bool flag) 
	{
		if(flag) 
		{
			targetCaptionSprite.color = changeCaptionColor;
		}
		else
		{
			targetCaptionSprite.color = Color.white;
		}
	}
	public void OnClickCloseQuick() 
	{
		NGUITools.SetActive(panelAlpha, false);
		NGUITools.SetActive(panelQuick, false);
		ExitPanelQuick();
		
	}
	
	private void ExitPanelQuick()
	{
		panelQuick.SetActive(false);
		// Restores panelI to full alpha immediately, undoing the fade made before the menu opened.
		TweenAlpha.Begin(panelI, 0f, 1.0f);
		
		DoPause(false);
	}
	
	#region Quick Shortcut Menu Move
	public void OnClickGoal()
	{
		Debug.Log(" Quick Menu Goal ");
		Debug.Log ("World.clickPackageIndex = "+World.clickPackageIndex);
		Debug.Log ("World.englishLevel = "+World.englishLevel);
	}
	
	public void OnClickMainMenu()
	{
	}
	
	public void OnClickOtherEpisode()
	{
		Application.LoadLevel("DLA_EpisodeList_Korea");
	}
	
	public void OnClickPlayGuide()
	{
		Application.OpenURL("http://content.example/doralab/Guide/Korea/index.html");
	}
	
	private void OnClickShortCut(int chapterIndex)
	{
		Debug.Log(chapterIndex);
	}
	#endregion
	
	IEnumerator DelayTime(float delayTime)
	{
		fTime = 0;
		while(fTime < delayTime)
		{	
			// Counts NGUI's RealTime.deltaTime, so the wait still ends while timeScale is 0.
			fTime += RealTime.deltaTime;
			yield return null;
		}
	}
}
