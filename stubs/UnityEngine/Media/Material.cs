// Stand-in for the Unity engine: materials and shaders (named properties kept as state, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Shader
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>Every shader name is known here: there is no shader code to miss.</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public partial class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			colors["_Color"] = new Color(1f, 1f, 1f, 1f);
		}

		public Material(Material source)
		{
			if (source == null) throw new ArgumentNullException("source");
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		/// <summary>A blank placeholder material (missing art): white, default shader.</summary>
		internal static Material Blank(string name)
		{
			Material m = new Material(Shader.Find("Diffuse"));
			m.name = name;
			return m;
		}

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		Texture GetTexture(string propertyName)
		{
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f);
		}

		void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

		Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f);
		}
	}
}
