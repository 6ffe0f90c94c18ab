// Stand-in for the Unity engine: PlayerPrefs kept in a text file (env UNITY_PLAYERPREFS, else playerprefs.txt in persistentDataPath).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>File format: one entry a line, `type TAB key TAB value` (type i, f or s; \\, \t, \n, \r escaped).</summary>
	public sealed partial class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string filePath;

		static string FilePath
		{
			get
			{
				if (filePath == null)
				{
					string env = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
					filePath = !string.IsNullOrEmpty(env) ? Path.GetFullPath(env) : Path.Combine(Application.persistentDataPath, "playerprefs.txt");
				}
				return filePath;
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
						{
							string[] f = line.Split('\t');
							if (f.Length != 3) continue;
							string key = Unescape(f[1]), v = Unescape(f[2]);
							switch (f[0])
							{
								case "i":
									int i;
									if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
									break;
								case "f":
									float x;
									if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) values[key] = x;
									break;
								case "s":
									values[key] = v;
									break;
							}
						}
				}
				return values;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else b.Append(c);
			}
			return b.ToString();
		}

		static void Write()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type, text;
				if (kv.Value is int) { type = "i"; text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { type = "f"; text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; text = (string)kv.Value; }
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(FilePath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, b.ToString(), new UTF8Encoding(false));
			File.Move(tmp, FilePath, true);
		}

		static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			Values[key] = value;
			Write();
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return key != null && Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static bool HasKey(string key) { return key != null && Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (key != null && Values.Remove(key)) Write();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Write();
		}

		/// <summary>Every change is already written.</summary>
		public static void Save() { }
	}
}
