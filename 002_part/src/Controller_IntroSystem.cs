/*
 * Drives an episode intro screen. Start copies the selected episode names between World and its
 * own fields, derives index_Level (1 or 2) from the episode name, and shows one start cutscene for
 * that level: a fixed one on the first run and a random one afterwards. StartTouchCheck launches
 * ProcessInduce, which after five seconds shows induce cutscenes and records per-episode play
 * flags in PlayerPrefs. Update reacts to taps on the two checkbox colliders, and ClickEpisode and
 * ClickEnglishEpisode hand the chosen scene to the AppMgr object or load it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
[Serializable]
public class Controller_IntroSystem : MonoBehaviour
{
	public string str_EpisodeName;
	
	public string str_EnglishEpisodeName;
	
	/// <summary>
	/// Element 0 belongs to level 1 and element 1 to level 2, as in checkbox_Episode; in the induce
	/// and end cutscene arrays, element 0 is for the episode and element 1 for the English episode.
	/// </summary>
	public GameObject[] obj_LevelCutscenes;
	
	public GameObject cutscene_FirstStratLevel01;
	
	public GameObject cutscene_FirstStratLevel02;
	
	public GameObject[] cutscenes_StratLevel01;
	
	public GameObject[] cutscenes_StratLevel02;
	
	public GameObject[] cutscenes_EndLevel01;
	
	public GameObject[] cutscenes_EndLevel02;
	
	public GameObject[] cutscenes_InduceLevel01;
	
	public GameObject[] cutscenes_InduceLevel02;
	
	public GameObject[] checkbox_Episode;
	
	public AudioClip sound_Touch;
	
	private GameObject AppMgr;
	
	/// <summary>
	/// Stays 0 when the episode name matches none of the patterns in Start; every level check in
	/// this class then falls to its level-1 default or does nothing.
	/// </summary>
	private int index_Level;
	
	public virtual void Start()
	{
		// Cleared first so that an empty World name stays empty here and is written back to World
		// as empty.
		str_EpisodeName = string.Empty;
		str_EnglishEpisodeName = string.Empty;
		
		AppMgr = GameObject.FindWithTag( "AppMgr" );
		
		Debug.Log( "World.selectedEpisodeName = " + World.selectedEpisodeName );
		Debug.Log( "World.selectedEnglishEpisodeName = " + World.selectedEnglishEpisodeName );
		
		if( World.selectedEpisodeName == string.Empty || World.selectedEpisodeName == null )
		{
			World.selectedEpisodeName = str_EpisodeName;
		}
		else
		{
			str_EpisodeName = World.selectedEpisodeName;
		}
		
		if( World.selectedEnglishEpisodeName == string.Empty || World.selectedEnglishEpisodeName == null )
		{
			World.selectedEnglishEpisodeName = str_EnglishEpisodeName;
		}
		else
		{
			str_EnglishEpisodeName = World.selectedEnglishEpisodeName;
		}
		
		// E.g. "episodeS2_a" contains "episodeS2" and gives level 2; an empty name gives level 1.
		if( World.selectedEpisodeName == string.Empty || World.selectedEpisodeName == null )
		{
			index_Level = 1;
		}
		else if( World.selectedEpisodeName.Contains("episode1") || World.selectedEpisodeName.Contains("episodeS1") )
		{
			index_Level = 1;
		}
		else if( World.selectedEpisodeName.Contains("episode2") || World.selectedEpisodeName.Contains("episodeS2") )
		{
			index_Level = 2;
		}
		
		// FirstIntro is set to 1 on the first run, so the fixed first-start cutscene appears only
		// until that key is cleared; later runs pick a random start cutscene.
		if( PlayerPrefs.GetInt( "FirstIntro", 0 ) == 0 )
		{
			PlayerPrefs.SetInt( "FirstIntro", 1 );
			
			if( index_Level == 1 )
			{
				obj_LevelCutscenes[0].SetActive( true );
				cutscene_FirstStratLevel01.SetActive( true );
			}
			else if( index_Level == 2 )
			{
				obj_LevelCutscenes[1].SetActive( true );
				cutscene_FirstStratLevel02.SetActive( true );
			}
			else
			{
				obj_LevelCutscenes[0].SetActive( true );
				cutscene_FirstStratLevel01.SetActive( true );
			}
		}
		else
		{
			int idx = 0;
			
			if( index_Level == 1 )
			{
				obj_LevelCutscenes[0].SetActive( true );
				
				// Random.Range with int bounds excludes the upper bound, so idx is a valid index
				// whenever the array is non-empty.
				idx = UnityEngine.Random.Range( 0, cutscenes_StratLevel01.Length );
				
				cutscenes_StratLevel01[idx].SetActive( true );
			}
			else if( index_Level == 2 )
			{
				obj_LevelCutscenes[1].SetActive( true );
				
				idx = UnityEngine.Random.Range( 0, cutscenes_StratLevel02.Length );
				
				cutscenes_StratLevel02[idx].SetActive( true );
			}
			else
			{
				obj_LevelCutscenes[0].SetActive( true );
				cutscene_FirstStratLevel01.SetActive( true );
			}
		}
	}
	
	public virtual void StartTouchCheck()
	{
		Debug.Log( "StartTouchCheck" );
		
		StartCoroutine( "ProcessInduce" );
	}
	
	public virtual IEnumerator ProcessInduce()
	{
		Debug.Log( "ProcessInduce Start" );
		
		yield return new WaitForSeconds( 5.0f );
		
		Debug.Log( "ProcessInduce Process" );
		Debug.Log( "ProcessInduce index_Level " + index_Level );
		Debug.Log( "ProcessInduce str_EpisodeName " + str_EpisodeName );
		Debug.Log( "ProcessInduce str_EnglishEpisodeName " + str_EnglishEpisodeName );
		
		// Each flag "Play_" plus a name is read with default 0. If both are 0, every non-empty
		// name is marked and its induce cutscene shown; if only one is set, the other is marked
		// and shown; if both are 1, both cutscenes show again without any write. Level 2 repeats
		// this pattern with its own array.
		if( index_Level == 1 )
		{
			if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 0 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 0 )
			{
				if( str_EpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EpisodeName, 1 );
					cutscenes_InduceLevel01[0].SetActive( true );
				}
				
				if( str_EnglishEpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EnglishEpisodeName, 1 );
					cutscenes_InduceLevel01[1].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 0 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 1 )
			{
				if( str_EpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EpisodeName, 1 );
					cutscenes_InduceLevel01[0].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 1 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 0 )
			{
				if( str_EnglishEpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EnglishEpisodeName, 1 );
					cutscenes_InduceLevel01[1].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 1 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 1 )
			{
				if( str_EpisodeName != string.Empty )
				{
					cutscenes_InduceLevel01[0].SetActive( true );
				}
				
				if( str_EnglishEpisodeName != string.Empty )
				{
					cutscenes_InduceLevel01[1].SetActive( true );
				}
			}
		}
		else if( index_Level == 2 )
		{
			if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 0 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 0 )
			{
				if( str_EpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EpisodeName, 1 );
					cutscenes_InduceLevel02[0].SetActive( true );
				}
				
				if( str_EnglishEpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EnglishEpisodeName, 1 );
					cutscenes_InduceLevel02[1].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 0 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 1 )
			{
				if( str_EpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EpisodeName, 1 );
					cutscenes_InduceLevel02[0].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 1 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 0 )
			{
				if( str_EnglishEpisodeName != string.Empty )
				{
					PlayerPrefs.SetInt( "Play_" + str_EnglishEpisodeName, 1 );
					cutscenes_InduceLevel02[1].SetActive( true );
				}
			}
			else if( PlayerPrefs.GetInt( "Play_" + str_EpisodeName, 0 ) == 1 && PlayerPrefs.GetInt( "Play_" + str_EnglishEpisodeName, 0 ) == 1 )
			{
				if( str_EpisodeName != string.Empty )
				{
					cutscenes_InduceLevel02[0].SetActive( true );
				}
				
				if( str_EnglishEpisodeName != string.Empty )
				{
					cutscenes_InduceLevel02[1].SetActive( true );
				}
			}
		}
		
		StopCoroutine( "ProcessInduce" );
		
		Debug.Log( "ProcessInduce Stop" );
	}
	
	public virtual void Update()
	{
		// GetButton stays true while Fire1 is held, so this block runs on every frame of a hold,
		// not only on the press.
		if( Input.GetButton( "Fire1" ) )
		{
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			
			RaycastHit hitInfo;
			
			// Only colliders within 100 units along the main camera's tap ray count, and the hit
			// is identified by its transform name.
			if( Physics.Raycast( ray, out  hitInfo, 100.0f ) )
			{
				if( hitInfo.transform.name == "EpisodeCheckBox" )
				{
					AudioSource.PlayClipAtPoint( sound_Touch, Vector3.zero );
					
					// Tapping either checkbox hides that level's checkbox and shows the matching
					// end cutscene: element 0 for EpisodeCheckBox, element 1 for EnglishCheckBox.
					if( index_Level == 1 )
					{
						cutscenes_EndLevel01[0].SetActive( true );
						checkbox_Episode[0].SetActive( false );
					}
					else if( index_Level == 2 )
					{
						cutscenes_EndLevel02[0].SetActive( true );
						checkbox_Episode[1].SetActive( false );
					}
				}
				else if( hitInfo.transform.name == "EnglishCheckBox" )
				{
					AudioSource.PlayClipAtPoint( sound_Touch, Vector3.zero );
					
					if( index_Level == 1 )
					{
						cutscenes_EndLevel01[1].SetActive( true );
						checkbox_Episode[0].SetActive( false );
					}
					else if( index_Level == 2 )
					{
						cutscenes_EndLevel02[1].SetActive( true );
						checkbox_Episode[1].SetActive( false );
					}
				}
			}			
		}
	}
	
	public virtual void ClickEpisode()
	{
		// Only string.Empty is rejected. The check reads World.selectedEpisodeName, while the
		// scene name is built from str_EpisodeName, which Start copied from it.
		if( World.selectedEpisodeName == string.Empty )
		{
			return;
		}
		
		// E.g. an episode named X loads X_chapter0, and that name is stored in PlayerPrefs before
		// the scene change.
		World.loadedLevelName = str_EpisodeName + "_chapter0";
		
		PlayerPrefs.SetString( "World.loadedLevelName", World.loadedLevelName );
		
		Debug.Log( "World.loadedLevelName " + World.loadedLevelName );
		
		GameObject quickMenu = GameObject.FindGameObjectWithTag( "QuickMenu" );
		
		if( quickMenu != null )
		{
			quickMenu.SendMessage( "Show_Button_I", SendMessageOptions.DontRequireReceiver );
			Debug.Log( "Show_Button_I" );
		}
		
		// With an AppMgr, the change goes through SetChangeSceneMode 2 and SetSceneName; without
		// one, the scene loads at once.
		if( AppMgr != null )
		{
			AppMgr.SendMessage( "SetChangeSceneMode", 2, SendMessageOptions.DontRequireReceiver );
			AppMgr.SendMessage( "SetSceneName", str_EpisodeName + "_chapter0", SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			Application.LoadLevel( World.loadedLevelName );
		}
	}
	
	public virtual void ClickEnglishEpisode()
	{
		if( World.selectedEnglishEpisodeName == string.Empty )
		{
			return;
		}

		World.loadedLevelName = str_EnglishEpisodeName;

		PlayerPrefs.SetString( "World.loadedLevelName", World.loadedLevelName );

		// The bundle URL is World.url_BundleBase followed by the episode name and
		// _Android.unity3d. The version comes from the pref named after the episode plus _version,
		// defaulting to 1.
		string bundleName_Episode = World.loadedLevelName + "_Android.unity3d";

		var bundleURL = World.url_BundleBase + bundleName_Episode;

		var version = PlayerPrefs.GetInt( World.loadedLevelName + "_version", 1 );

		AssetBundle bundle = AssetBundleManager.getAssetBundle( bundleURL, version );

		Debug.Log( "World.loadedLevelName" + World.loadedLevelName );

		GameObject dlaPlatform = GameObject.Find( "DLAPlatform" );

		if( dlaPlatform != null )
		{
			dlaPlatform.SendMessage( "StartEpisode", World.loadedLevelName, SendMessageOptions.DontRequireReceiver );
		}

		GameObject quickMenu = GameObject.FindGameObjectWithTag( "QuickMenu" );
		
		if( quickMenu != null )
		{
			quickMenu.SendMessage( "Show_Button_I", SendMessageOptions.DontRequireReceiver );
			Debug.Log( "Show_Button_I" );
		}

		// Names containing review_e get the _chapter0 suffix once, and the EndsWith check stops
		// repeat calls from adding it twice. World.loadedLevelName and the saved pref keep the
		// name without the suffix.
		if( str_EnglishEpisodeName.Contains("review_e") && !str_EnglishEpisodeName.EndsWith("_chapter0") )
		{
			str_EnglishEpisodeName += "_chapter0";
		}
		
		// Uses scene-change mode 3, where ClickEpisode uses 2.
		if( AppMgr != null )
		{
			AppMgr.SendMessage( "SetChangeSceneMode", 3, SendMessageOptions.DontRequireReceiver );
			AppMgr.SendMessage( "SetSceneName", str_EnglishEpisodeName, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			Application.LoadLevel( str_EnglishEpisodeName );
		}
	}
	
	public virtual void Main()
	{
	}
	
}
