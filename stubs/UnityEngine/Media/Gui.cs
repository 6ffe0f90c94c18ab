// Stand-in for the Unity engine: immediate-mode GUI, fonts and UI text as state only (nothing is drawn).
using System;

namespace UnityEngine
{
	public sealed partial class Font
	{
		Material fontMaterial;

		public Font() { }

		public Font(string name) { this.name = name; }

		/// <summary>The font's material (a blank one: there is no glyph atlas).</summary>
		public Material material
		{
			get
			{
				if (fontMaterial == null) fontMaterial = Material.Blank(name + " Material");
				return fontMaterial;
			}
			set { fontMaterial = value; }
		}
	}

	public sealed partial class GUIContent
	{
		public GUIContent() { text = ""; }

		public GUIContent(string text) { this.text = text ?? ""; }

		public string text { get; set; }
	}

	public sealed partial class GUIStyle
	{
		public GUIStyle() { }

		/// <summary>0 means the default size (13 like Unity's built-in GUI font).</summary>
		public int fontSize { get; set; }
		public Font font { get; set; }

		/// <summary>Measured with a fixed-advance font: half the size per narrow character, the full size per wide one.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13;
			string text = content != null && content.text != null ? content.text : "";
			float widest = 0f, line = 0f;
			int lines = 1;
			foreach (char ch in text)
			{
				if (ch == '\n') { lines++; line = 0f; continue; }
				line += ch < 0x1100 ? size * 0.5f : size;
				if (line > widest) widest = line;
			}
			return new Vector2(widest, lines * size * 1.2f);
		}
	}

	public partial class GUITexture { }

	public partial class GUIText { }

	/// <summary>Draws nothing; a button is clicked in the OnGUI pass of the frame mouse button 0 is released inside it.</summary>
	public static partial class GUI
	{
		public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		public static void Label(Rect position, string text) { }

		public static void Label(Rect position, string text, GUIStyle style) { }

		public static bool Button(Rect position, string text)
		{
			// GUI y runs down the screen
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void DrawTexture(Rect position, Texture image) { }
	}
}

namespace UnityEngine.UI
{
	public partial class Text
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(0.196f, 0.196f, 0.196f, 1f);
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
	}
}
