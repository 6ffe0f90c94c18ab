// Stand-in for the Unity engine: Debug (log to stdout; env UNITY_LOG=0 silences Log and LogWarning, never errors).
using System;

namespace UnityEngine
{
	public static partial class Debug
	{
		static readonly object s_Lock = new object();

		public static bool isDebugBuild { get { return true; } }

		static bool Quiet { get { return Environment.GetEnvironmentVariable("UNITY_LOG") == "0"; } }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(string line, bool always)
		{
			if (!always && Quiet)
				return;
			lock (s_Lock)
				Console.Out.WriteLine(line);
		}

		public static void Log(object message) { Log(message, null); }

		public static void Log(object message, Object context)
		{
			string s = Text(message);
			Write(s, false);
			Application.EngineLogged(s, "", LogType.Log);
		}

		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }

		public static void LogWarning(object message) { LogWarning(message, null); }

		public static void LogWarning(object message, Object context)
		{
			string s = Text(message);
			Write("[Warning] " + s, false);
			Application.EngineLogged(s, "", LogType.Warning);
		}

		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }

		public static void LogError(object message) { LogError(message, null); }

		public static void LogError(object message, Object context)
		{
			string s = Text(message);
			Write("[Error] " + s, true);
			Application.EngineLogged(s, "", LogType.Error);
		}

		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

		public static void LogException(Exception exception) { LogException(exception, null); }

		public static void LogException(Exception exception, Object context)
		{
			string s = exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message;
			Write("[Exception] " + (exception == null ? "Null" : exception.ToString()), true);
			Application.EngineLogged(s, exception == null ? "" : exception.StackTrace ?? "", LogType.Exception);
		}

		public static void Assert(bool condition) { if (!condition) LogAssert("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogAssert(Text(message)); }
		public static void Assert(bool condition, string message) { if (!condition) LogAssert(message); }

		static void LogAssert(string s)
		{
			Write("[Assert] " + s, true);
			Application.EngineLogged(s, "", LogType.Assert);
		}

		public static void Break() { }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}
}
