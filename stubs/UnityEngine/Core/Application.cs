// Stand-in for the Unity engine: Application (levels, platform, paths, quit, URLs, log callback) and SystemInfo.
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Application
	{
		internal static string s_LoadedLevelName = "";
		internal static int s_LoadedLevel;

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }

		internal static void EngineLogged(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logMessageReceived;
			if (cb == null)
				return;
			try { cb(condition, stackTrace, type); }
			catch (Exception) { }
		}

		// ---- levels (loaded at the end of the frame) ----

		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static int loadedLevel { get { return s_LoadedLevel; } }
		public static int levelCount { get { return EngineLoop.Levels.Count; } }
		public static bool isLoadingLevel { get { return EngineLoop.IsLoading; } }

		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name, false); }

		public static void LoadLevel(int index)
		{
			string name = EngineLoop.LevelName(index);
			if (name != null)
				EngineLoop.RequestLoad(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineLoop.RequestLoad(levelName, false); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			string name = EngineLoop.LevelName(index);
			return name == null ? null : EngineLoop.RequestLoad(name, false);
		}

		public static void LoadLevelAdditive(string name) { EngineLoop.RequestLoad(name, true); }

		public static void LoadLevelAdditive(int index)
		{
			string name = EngineLoop.LevelName(index);
			if (name != null)
				EngineLoop.RequestLoad(name, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return EngineLoop.RequestLoad(levelName, true); }

		// ---- platform (env UNITY_PLATFORM, default Android) ----

		public static RuntimePlatform platform
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
				RuntimePlatform p;
				if (!string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out p))
					return p;
				return RuntimePlatform.Android;
			}
		}

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { RuntimePlatform p = platform; return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer; } }
		public static string unityVersion { get { return "4.6.9f1"; } }
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		/// <summary>The device language: env UNITY_SYSTEM_LANGUAGE (a SystemLanguage name), else the machine's UI culture.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage lang;
				string env = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
				if (!string.IsNullOrEmpty(env) && Enum.TryParse(env, true, out lang))
					return lang;
				string culture = System.Globalization.CultureInfo.CurrentUICulture.EnglishName;
				foreach (string name in Enum.GetNames(typeof(SystemLanguage)))
					if (culture.StartsWith(name, StringComparison.OrdinalIgnoreCase))
						return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), name);
				return SystemLanguage.English;
			}
		}

		/// <summary>Env UNITY_REACHABILITY (a NetworkReachability name), default ReachableViaLocalAreaNetwork.</summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("UNITY_REACHABILITY");
				NetworkReachability r;
				if (!string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out r))
					return r;
				return NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineLoop.QuitRequested = true;
			EngineLoop.Broadcast("OnApplicationQuit");
		}

		public static void CancelQuit() { EngineLoop.QuitRequested = false; }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void CaptureScreenshot(string filename) { }
		public static void CaptureScreenshot(string filename, int superSize) { }

		// ---- paths (under env UNITY_DATA_PATH, default <temp>/unity-standin) ----

		static string Folder(string sub)
		{
			string root = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
			if (string.IsNullOrEmpty(root))
				root = Path.Combine(Path.GetTempPath(), "unity-standin");
			string path = Path.Combine(root, sub).Replace('\\', '/');
			try { Directory.CreateDirectory(path); }
			catch (Exception) { }
			return path;
		}

		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string temporaryCachePath { get { return Folder("cache"); } }
		/// <summary>The app package's own files (what an APK holds): env UNITY_APP_PATH, else the platform part's Resources folder.</summary>
		public static string dataPath
		{
			get
			{
				string app = Environment.GetEnvironmentVariable("UNITY_APP_PATH");
				if (!string.IsNullOrEmpty(app))
					return app.Replace('\\', '/');
				string[] roots = Resources.Roots;
				return roots.Length > 0 ? roots[0].Replace('\\', '/') : Folder("data");
			}
		}
		public static string streamingAssetsPath { get { return Folder("data/StreamingAssets"); } }
	}

	public static partial class SystemInfo
	{
		/// <summary>Env UNITY_DEVICE_ID, else a stable id made from the machine and user names.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				if (!string.IsNullOrEmpty(id))
					return id;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string operatingSystem { get { return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS 9.0" : "Android OS 6.0 / API-23"; } }
		public static int systemMemorySize { get { return 2048; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
	}
}
