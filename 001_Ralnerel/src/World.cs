/*
 * The app-wide episode and scene state that lives across scene loads: the level being played
 * (also kept in PlayerPrefs under "World.loadedLevelName" by the scene changers), the voice and
 * caption languages, the selected episode names and indexes, the scene-change flags and the
 * package entries read from the XML data.
 */
using System.Collections.Generic;

public static class World
{
	public class PritevioXmlData
	{
		public int id;
		public string name = string.Empty;
		public int enable = 1;		// 0 버튼 비활성, 1 그대로, 2 숨김
	}

	public static List<PritevioXmlData> PritevioXmlInfos = new List<PritevioXmlData>();

	public static string loadedLevelName = string.Empty;
	public static string sceneParam = string.Empty;

	public static int langIdx = 0;				// 음성 언어
	public static int langCaptionIdx = 0;		// 자막 언어 (-1 자막 없음)

	public static string selectedEpisodeName = string.Empty;
	public static string selectedEnglishEpisodeName = string.Empty;

	// -1: 선택 없음
	public static int index_Category = -1;
	public static int index_Episode = -1;
	public static int clickPackageIndex = -1;
	public static int englishLevel = 0;

	public static string url_BundleBase = "https://bundles.example/AssetBundles/";

	public static bool bDontQuit = false;
	public static bool bSceneChangeEffect = false;
}
