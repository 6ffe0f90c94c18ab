/*
 * Static scene helpers. LoadScene hands the scene name and the change effect (0 fade, 1 screen
 * shot, 2-4 star and balloon effects) to the scene changer on the AppMgr-tagged object, or loads
 * the scene directly when there is none, keeping the name in World.loadedLevelName and
 * PlayerPrefs. LoadSceneShortCut jumps straight to a scene with no effect unless one is asked
 * for. ClearSceneData forgets the episode being played. The UI scale and the input icon are
 * sized for a screen 768 pixels high.
 */
using UnityEngine;

public static class Global
{
	const float UI_BASE_HEIGHT = 768f;

	public static void LoadScene(string sceneName, int changeType)
	{
		Time.timeScale = 1f;

		GameObject appMgr = GameObject.FindWithTag("AppMgr");
		if(appMgr != null)
		{
			appMgr.SendMessage("SetChangeSceneMode", changeType, SendMessageOptions.DontRequireReceiver);
			appMgr.SendMessage("SetSceneName", sceneName, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			LoadLevel(sceneName);
		}
	}

	public static void LoadSceneShortCut(string sceneName, int changeType)
	{
		if(changeType != 0)
		{
			LoadScene(sceneName, changeType);
			return;
		}

		Time.timeScale = 1f;
		LoadLevel(sceneName);
	}

	static void LoadLevel(string sceneName)
	{
		World.loadedLevelName = sceneName;
		PlayerPrefs.SetString("World.loadedLevelName", World.loadedLevelName);
		Application.LoadLevel(sceneName);
	}

	public static void ClearSceneData()
	{
		World.loadedLevelName = string.Empty;
		World.sceneParam = string.Empty;
		World.selectedEpisodeName = string.Empty;
		World.selectedEnglishEpisodeName = string.Empty;
		World.clickPackageIndex = -1;
		PlayerPrefs.DeleteKey("World.loadedLevelName");
	}

	public static float GetScreenScaleUI()
	{
		return Screen.height / UI_BASE_HEIGHT;
	}

	// Draws the icon centred on the pointer; call from OnGUI (GUI y runs down the screen).
	public static void DrawInputIcon(Texture2D icon, float scale)
	{
		if(icon == null)
			return;

		float width = icon.width * scale;
		float height = icon.height * scale;
		Vector3 pointer = Input.mousePosition;

		GUI.DrawTexture(new Rect(pointer.x - width * 0.5f, Screen.height - pointer.y - height * 0.5f, width, height), icon);
	}
}
