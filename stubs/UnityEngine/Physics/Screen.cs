// Stand-in for the Unity engine: Screen (the size of the screen, from a setting).
using System;

namespace UnityEngine
{
	/// <summary>The screen's size in pixels: the setting UNITY_SCREEN ("1280x720"), else 1280x720.</summary>
	public static class Screen
	{
		static int s_Width, s_Height;

		public static int width { get { Load(); return s_Width; } }
		public static int height { get { Load(); return s_Height; } }

		static void Load()
		{
			if (s_Width > 0)
				return;
			int w = 1280, h = 720;
			string setting = Environment.GetEnvironmentVariable("UNITY_SCREEN");
			if (!string.IsNullOrEmpty(setting))
			{
				string[] parts = setting.ToLowerInvariant().Split('x');
				int pw, ph;
				if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out pw) && int.TryParse(parts[1].Trim(), out ph) && pw > 0 && ph > 0)
				{
					w = pw;
					h = ph;
				}
			}
			s_Height = h;
			s_Width = w;
		}
	}
}
