/*
 * Pause and escape menu that freezes play, sets the audio and caption language indices on World,
 * and jumps to other scenes. Pausing sets the time scale to zero, pauses every playing AudioSource
 * while remembering it, and pauses iTween; unpausing reverses each of these. Every scene jump also
 * unpauses, though MainMenuGoToMain and MainMenuGoToSelect do it after requesting the load.
 * Chapter and map buttons go through LoadScene, which builds the target scene name from the
 * selected package or from the current scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class EscMenu : MonoBehaviour {
	
	bool			menuOn;
	float			timePressed;
	
	public AudioClip	sound_Select;
	
	GameObject[]		players;
	
	/// <summary>
	/// Holds only the sources this menu paused, so resuming does not start sounds that were already
	/// stopped; it is null while not paused.
	/// </summary>
	List<AudioSource>	audioSrcs;
	AudioSource[]		audios;
	
	public UISlider		slider_TimeScale;
	public UILabel		text_TimeScale;
	
	void Start () {
		
		slider_TimeScale.gameObject.SetActive(false);
	}
	
	void LoadScene(string name)
	{
		string	selectPacakgeName = "";
		
		// Looks up the package whose id matches World.clickPackageIndex; with no match the name
		// stays empty and the current scene's prefix is used instead.
		foreach (World.PritevioXmlData xml in World.PritevioXmlInfos)
		{
			if (World.clickPackageIndex == xml.id)
			{
				selectPacakgeName = xml.name;
				break;
			}
		}
	
		string	sceneName = "";
		
		if (selectPacakgeName == "")
		{
			sceneName = World.loadedLevelName;
			
			if (sceneName == "")
			{
				sceneName = Application.loadedLevelName;
			}
			
			if (sceneName == "") return;
			
			Debug.Log("sceneName = " + sceneName);
			
			if (sceneName.Contains("episode_e") || sceneName.Contains("review_e"))
			{
				return;
			}
			
			// Keeps the prefix up to and including the first underscore, so "pack_map" with
			// "chapter1" becomes "pack_chapter1"; a name with no underscore, or one starting with
			// an underscore, loads nothing.
			int idx = sceneName.IndexOf('_');
			
			if (idx > 0)
			{
				sceneName = sceneName.Substring(0, idx + 1) + name;
		
				DoPause(false);
				Global.LoadSceneShortCut(sceneName, 0);
				Debug.Log("do pause11");
			}
		}
		else
		{
			sceneName = selectPacakgeName + "_" + name;
			
			DoPause(false);
			Global.LoadSceneShortCut(sceneName, 0);
			Debug.Log("do pause22");
		}
		
		Debug.Log("LoadScene sceneName " + sceneName);
	}
	
	public void DoPauseTrue()
	{
		DoPause(true);
	}
	
	public void DoPauseFalse()
	{
		DoPause(false);
	}
	
	void DoPause(bool pause)
	{
		menuOn = pause;
		
		if (pause)
		{
			audioSrcs = new List<AudioSource>();
			
			Time.timeScale = 0f;
			
		    foreach( AudioSource src in FindObjectsOfType(typeof(AudioSource)) as AudioSource[] )
			{
				if ( src.isPlaying )
				{
				    audioSrcs.Add(src);
				    src.Pause();
				}
			}
			
			iTween.Pause();
		}
		else
		{
			Time.timeScale = 1f;
			
			if (audioSrcs != null)
			{
				foreach (AudioSource src in audioSrcs)
				{
					if (src != null)
					{
						src.Play();	
					}
				}
				
				audioSrcs = null;
			}
			
			iTween.Resume();
		}
	}
	
	public void MainMenuClickAudioKOR()
	{
		Debug.Log("MainMenuClickAudioKOR");
		World.langIdx = 0;
	}
	
	public void MainMenuClickAudioUSA()
	{
		Debug.Log("MainMenuClickAudioUSA");
		World.langIdx = 1;
	}
	
	public void MainMenuClickCaptionKOR()
	{
		Debug.Log("====================MainMenuClickCaptionKOR");
		World.langCaptionIdx = 0;
	}
	
	public void MainMenuClickCaptionUSA()
	{
		Debug.Log("====================MainMenuClickCaptionUSA");
		World.langCaptionIdx = 1;
	}
	
	public void MainMenuClickChap01()
	{
		LoadScene("chapter1");
	}
	
	public void MainMenuClickChap02()
	{
		LoadScene("chapter2");
	}
	
	public void MainMenuClickChap03()
	{
		LoadScene("chapter3");
	}
	
	public void MainMenuClickIntro()
	{
		DoPause(false);
		Global.LoadScene("Intro", 0);
	}
	
	public void MainMenuClickMap()
	{
		LoadScene("map");
	}
	
	public void MainMenuGoToMain()
	{
		Global.ClearSceneData();
		Global.LoadScene("GoToStart", 0);
		DoPause(false);
		//the end of play
		GameObject appMgr = GameObject.FindWithTag("AppMgr");
		if (appMgr != null) 
			appMgr.SendMessage("SendLog", "epsPlayEnd", SendMessageOptions.DontRequireReceiver);
		
	}
	
	public void MainMenuGoToSelect()
	{
		timePressed				= 0f;
		Global.ClearSceneData();
		Global.LoadScene("DLA_EpisodeList_Korea", 0);
		DoPause(false);
		//the end of play
		GameObject appMgr = GameObject.FindWithTag("AppMgr");
		if (appMgr != null) 
			appMgr.SendMessage("SendLog", "epsPlayEnd", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnSliderChange() {

		// NGUI slider values run from 0 to 1, so speed spans 0 to 4 times; a value of 0.25 gives
		// normal speed.
		Time.timeScale = slider_TimeScale.value * 4.0f;
		text_TimeScale.text = Time.timeScale.ToString();

		players = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject gameObj in players) {
			audios = gameObj.GetComponentsInChildren<AudioSource>();
			foreach (AudioSource obj in audios) {
				// Pitch follows the time scale, so audio under Player-tagged objects speeds up or
				// slows down with play.
				obj.pitch = Time.timeScale;
			}
		}
	}
}
