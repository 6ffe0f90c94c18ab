/*
 * Tracks the current scene name while an episode session is running, through a single static
 * instance that the static session methods drive. The component disables itself in Awake, so
 * Update only polls after StartSession re-enables it, and from then on it re-reads the scene every
 * five seconds. StopSession and FinishSession both stop polling and clear both names, and
 * FinishSession first ends the cut scene. Each static entry point does nothing if no instance has
 * awoken.
 */
using UnityEngine;

public class EpisodeSceneChangeObserver : MonoBehaviour
{
	private const float CHECK_INTERVAL = 5f;
	private static EpisodeSceneChangeObserver instance;
	
	private float time;
	private string loadedScene = string.Empty;
	private string currentScene = string.Empty;

	void Awake()
	{
		instance = this;
		StopObserving();
	}

	void Start()
	{
	}

	private void StartObserving()
	{
		enabled = true;
	}

	private void StopObserving()
	{
		enabled = false;
	}
	
	public static void StartSession()
	{
		if (instance == null)
		{
			return;
		}
		Debug.Log("scene_log / StartSession");
		instance.StartObserving();
		instance.UpdateSceneStatus();
	}
	
	public static void StopSession()
	{
		if (instance == null)
		{
			return;
		}
		Debug.Log("scene_log / StopSession");
		instance.StopObserving();
		instance.Reset();
	}
	
	public static void FinishSession()
	{
		if (instance == null)
		{
			return;
		}
		Debug.Log("scene_log / FinishSession");
		instance.StopObserving();
		instance.OnTriggerEpisodeFinish();
		instance.Reset();
	}

	private void Reset()
	{
		if (instance == null)
		{
			return;
		}
		instance.loadedScene = string.Empty;
		instance.currentScene = string.Empty;
	}

	private void Update()
	{
		if (time >= CHECK_INTERVAL)
		{
			UpdateSceneStatus();
			time = 0f;
		}
		time += Time.deltaTime;
	}

	private void UpdateSceneStatus()
	{
		// Falls back to World's name when the engine reports none; loadedScene keeps the last
		// non-empty result.
		string scene = Application.loadedLevelName;
		currentScene = scene;
		if (string.IsNullOrEmpty(currentScene))
		{
			currentScene = World.loadedLevelName;
		}
		if (!string.IsNullOrEmpty(currentScene))
		{
			loadedScene = currentScene;
		}
	}

	private void OnTriggerEpisodeFinish()
	{
		Debug.Log("scene_log / OnEpisodeFinish");
		PritevioPlatform.GetContentResourceController().GetCutSceneManager().EndScene();
	}
}
