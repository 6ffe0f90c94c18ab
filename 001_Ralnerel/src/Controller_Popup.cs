/*
 * Handles the exit alert and message popups. Escape or F5 pauses the game, shows exitAlertWindow
 * and forces UICamera mouse and touch input on after saving their old values. Closing the alert
 * restores them. DoPause freezes time, pauses every playing AudioSource and iTween, and remembers
 * those sources so unpausing can replay them. World.bDontQuit blocks a second alert while one is
 * open. The popup methods turn obj_Camera on; an unknown network code turns it back off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller_Popup : MonoBehaviour {
	
	public GameObject obj_Camera;
	
	public GameObject uiCamera;

	
	
	/* exit alert configuration */
	private List<AudioSource> audioSrcs;
	
	/// <summary>
	/// Its onCloseEvent is subscribed in Start and leads to OnCloseExitAlert.
	/// </summary>
	public ExitAlertWindow exitAlertWindow;
	
	private bool isPrimaryCamUseMouse;
	private bool isPrimaryCamUseTouch;
	/// <summary>
	/// Saved by DoPause(true) and put back by DoPause(false).
	/// </summary>
	private float lastTimeScale = 1.0f;
	
	// Use this for initialization
	private IEnumerator Start () 
	{
		
		if (exitAlertWindow != null)
		{
			exitAlertWindow.onCloseEvent += OnCloseExitAlert;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// obj_Camera is switched off 0.5 s after start, so popups must re-enable it themselves.
		obj_Camera.SetActive(false);

	}
	
	// Update is called once per frame
	private void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F5) ) 
		{
	
			if (exitAlertWindow == null || uiCamera == null) return;
			if (World.bDontQuit) return;
			this.DoPause(true);
			exitAlertWindow.Show();
			World.bDontQuit = true;
			// Saved before forcing input on so OnCloseExitAlert can restore the previous settings.
			isPrimaryCamUseMouse = UICamera.eventHandler.useMouse;
			isPrimaryCamUseTouch = UICamera.eventHandler.useTouch;
			UICamera.eventHandler.useMouse = true;
			UICamera.eventHandler.useTouch = true;
            
		}     		
	}
	
	public void OnCloseExitAlert()
	{
		// The game stays paused on close if the EpisodeMenu object exists at this path.
		GameObject obj_EpisodeMenu = GameObject.Find("Plugin/UI Root (2D)/EpisodeMenu");
		if (obj_EpisodeMenu == null)
		{
			DoPause(false);
		}
		
		World.bDontQuit = false;
		UICamera.eventHandler.useMouse = isPrimaryCamUseMouse;
		UICamera.eventHandler.useTouch = isPrimaryCamUseTouch;
	}
	
	
	/// <summary>
	/// true quits the application; false cancels the quit, unpauses, hides obj_Camera and asks the
	/// quick menu to close.
	/// </summary>
	private void ClickQuit(bool result)
	{
		if (result)
		{
			
			Application.Quit();
			DoPause(false);
			
		}
		else
		{
			
			World.bDontQuit = false;
			Application.CancelQuit();
			DoPause(false);
			obj_Camera.SetActive(false);
		
			GameObject quickMenu = GameObject.FindGameObjectWithTag("QuickMenu");
			if (quickMenu != null)
			{
				quickMenu.BroadcastMessage("OnClickCloseQuick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	
	private void DoPause(bool pause)
	{
		if (pause)
		{
			// A fresh list each pause, so only sources playing at this moment are resumed later.
			audioSrcs = new List<AudioSource>();
			lastTimeScale = Time.timeScale;
		    Time.timeScale = 0;

			AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource src in audios) 
			{
			    if (src.isPlaying)
			   	{
					audioSrcs.Add(src);
					// Sources that were already stopped are not recorded and stay stopped after
					// unpausing.
					src.Pause();
				}
			}
			
			iTween.Pause();
		}
		else
		{
		    Time.timeScale = lastTimeScale;
		   
		    // audioSrcs is nulled after use, so an extra unpause replays nothing.
		    if (audioSrcs != null)
		    {
				foreach (AudioSource src in audioSrcs)
				{
					if (src != null) src.Play();
				}
				audioSrcs = null;
			}
			
			iTween.Resume();
		}
	}
	
	/// <summary>
	/// Each recognised code picks its message; the title and message are only logged here.
	/// </summary>
	public void NetworkMessagePopUp(string _error)
	{
		obj_Camera.SetActive(true);
	
		string title = string.Empty;
		string message = string.Empty;

		title = "알림";
		if (_error == "U001")
		{
			message = "올바르지 않은 이메일 주소입니다."; 
		}
		else if (_error == "U002")
		{
			message = "이미 존재하는 이메일 주소입니다.";
		}		
		else if (_error == "U006")
		{
			message = "비밀번호가 일치하지 않습니다.";
		}
		else if (_error == "U007")
		{
			message = "비밀번호는 6자 이상  \n 20자 미만으로 입력해주세요.";
		}		
		else if (_error == "U008")
		{
			message = "입력하신 비밀번호가 \n 일치 하지 않습니다";
		}	
		else if (_error == "U009")
		{
			message = "회원정보를 찾을 수 없습니다. \n 다시 로그인해주세요.";
		}
		else if (_error == "U010")
		{
			message = "이메일을 입력해주세요.";
		}
		else if (_error == "U011")
		{
			message = "등록되지 않은 이메일 주소입니다.";
		}
		else if (_error == "U012")
		{
			message = "등록되지 않은 이메일 주소입니다.";
		}
		else if (_error == "U013")
		{
			message = "이메일과 비밀번호가 일치하지 않습니다.";
		}
		else if (_error == "U014")
		{
			message = "비밀번호가 일치하지 않습니다.";
		}
		else
		{
			// Any unlisted code closes the camera again and logs nothing.
			obj_Camera.SetActive(false);
			return;
		}
		
		Debug.Log ("title " + title);
		Debug.Log ("message " + message);	
	}
	
	/// <summary>
	/// Hides the popup camera opened by NetworkMessagePopUp.
	/// </summary>
	private void ClickNetworkOK()
	{
		obj_Camera.SetActive(false);
	}	
	
	
	
	
	
	public void NoticeMessagePopUp(string _message)
	{
		string title = string.Empty;
		string message = _message;
		
		obj_Camera.SetActive(true);
	
		title = "알림" ;
		
		Debug.Log ("title " + title);
		Debug.Log ("message " + message);	
		
	}
	/// <summary>
	/// Hides the popup camera opened by NoticeMessagePopUp.
	/// </summary>
	private void ClickNoticeOK()
	{
		obj_Camera.SetActive(false);
	}	
	
}
