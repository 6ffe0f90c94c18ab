// Stand-in for the Unity engine: TextAsset and Resources.Load from the Resources folders on disk (missing art is a blank placeholder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset
	{
		byte[] data;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			this.data = data ?? new byte[0];
		}

		public byte[] bytes { get { return (byte[])data.Clone(); } }

		/// <summary>The bytes as UTF-8 text (a byte order mark is dropped).</summary>
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		public override string ToString() { return text; }
	}

	/// <summary>Turns asset files (from a Resources folder or an asset bundle) into engine objects by their extension.</summary>
	internal static class AssetFiles
	{
		static readonly string[] TextExts = { ".txt", ".xml", ".json", ".csv", ".tsv", ".bytes", ".html", ".htm", ".yaml", ".yml", ".fnt" };
		static readonly string[] ImageExts = { ".png", ".jpg", ".jpeg" };
		static readonly string[] AudioExts = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] FontExts = { ".ttf", ".otf" };

		static bool In(string ext, string[] list) { return Array.IndexOf(list, ext.ToLowerInvariant()) >= 0; }

		/// <summary>The engine type an asset file of this extension loads as, or null if it is none of them.</summary>
		public static Type NaturalType(string ext)
		{
			if (In(ext, ImageExts)) return typeof(Texture2D);
			if (In(ext, AudioExts)) return typeof(AudioClip);
			if (In(ext, FontExts)) return typeof(Font);
			if (In(ext, TextExts)) return typeof(TextAsset);
			switch (ext.ToLowerInvariant())
			{
				case ".mat": return typeof(Material);
				case ".anim": return typeof(AnimationClip);
			}
			return null;
		}

		/// <summary>Order in which an untyped load picks among files of the same name.</summary>
		public static int Rank(string ext)
		{
			Type t = NaturalType(ext);
			if (t == typeof(Texture2D)) return 0;
			if (t == typeof(AudioClip)) return 1;
			if (t == typeof(Font)) return 2;
			if (t == typeof(Material)) return 3;
			if (t == typeof(AnimationClip)) return 4;
			if (t == typeof(TextAsset)) return 5;
			return 6;
		}

		public static bool Fits(string ext, Type wanted)
		{
			Type t = NaturalType(ext);
			return t != null && (wanted == null || wanted.IsAssignableFrom(t));
		}

		public static UnityEngine.Object Make(string name, string ext, byte[] bytes)
		{
			Type t = NaturalType(ext);
			if (t == typeof(Texture2D)) return Texture2D.FromImageBytes(name, bytes);
			if (t == typeof(AudioClip)) return AudioClip.FromFileBytes(name, bytes);
			if (t == typeof(Font)) return new Font(name);
			if (t == typeof(Material)) return Material.Blank(name);
			if (t == typeof(AnimationClip)) return AnimationClip.Blank(name);
			if (t == typeof(TextAsset)) return new TextAsset(name, bytes);
			return null;
		}

		/// <summary>Art (textures, sounds, fonts, materials, clips) that may be missing and then stands as a blank placeholder.</summary>
		public static bool IsArt(Type wanted)
		{
			return wanted != null && (typeof(Texture).IsAssignableFrom(wanted) || wanted == typeof(AudioClip) || wanted == typeof(Font)
				|| wanted == typeof(Material) || wanted == typeof(AnimationClip));
		}

		public static UnityEngine.Object Placeholder(Type wanted, string name)
		{
			if (wanted == typeof(Texture) || wanted == typeof(Texture2D)) return Texture2D.Blank(name, 8, 8);
			if (wanted == typeof(RenderTexture)) return new RenderTexture(8, 8, 0) { name = name };
			if (wanted == typeof(AudioClip)) return AudioClip.Blank(name);
			if (wanted == typeof(Font)) return new Font(name);
			if (wanted == typeof(Material)) return Material.Blank(name);
			if (wanted == typeof(AnimationClip)) return AnimationClip.Blank(name);
			return null;
		}
	}

	public static partial class Resources
	{
		/// <summary>Stand-in hook: builds the prefab (GameObject) stored at a Resources path, or null. Asked before the files.</summary>
		public static Func<string, GameObject> PrefabLoader;

		static string[] roots;
		static readonly Dictionary<string, UnityEngine.Object> cache = new Dictionary<string, UnityEngine.Object>();

		/// <summary>The Resources folders: env UNITY_RESOURCES (':'-separated), else the two parts' Resources folders of the repo.</summary>
		internal static string[] Roots
		{
			get
			{
				if (roots != null) return roots;
				List<string> list = new List<string>();
				string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				if (!string.IsNullOrEmpty(env))
				{
					foreach (string p in env.Split(':'))
						if (p.Length > 0) list.Add(Path.GetFullPath(p));
				}
				else
				{
					string repo = FindRepoRoot(AppContext.BaseDirectory) ?? FindRepoRoot(Directory.GetCurrentDirectory()) ?? FindRepoRoot(BuiltRepoRoot());
					if (repo != null)
					{
						list.Add(Path.Combine(repo, "001_Ralnerel", "Resources"));
						list.Add(Path.Combine(repo, "002_part", "Resources"));
					}
				}
				roots = list.ToArray();
				return roots;
			}
		}

		/// <summary>The repo folder this stand-in was built from (assembly metadata "RepoRoot").</summary>
		static string BuiltRepoRoot()
		{
			foreach (System.Reflection.AssemblyMetadataAttribute a in typeof(Resources).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
				if (a.Key == "RepoRoot") return a.Value;
			return null;
		}

		static string FindRepoRoot(string start)
		{
			for (DirectoryInfo d = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Program.sln"))) return d.FullName;
			return null;
		}

		/// <summary>Files named `path.ext` under the roots (folder and file names matched case-insensitively, exact first).</summary>
		static List<string> FindFiles(string path)
		{
			List<string> found = new List<string>();
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			foreach (string root in Roots)
			{
				string dir = root;
				for (int i = 0; i < parts.Length - 1 && dir != null; i++)
					dir = MatchEntry(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i]);
				if (dir == null || !Directory.Exists(dir)) continue;
				string leaf = parts[parts.Length - 1];
				List<string> exact = new List<string>(), loose = new List<string>();
				foreach (string f in Directory.GetFiles(dir))
				{
					if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
					string n = Path.GetFileNameWithoutExtension(f);
					if (n == leaf) exact.Add(f);
					else if (string.Equals(n, leaf, StringComparison.OrdinalIgnoreCase)) loose.Add(f);
				}
				exact.Sort(StringComparer.Ordinal);
				loose.Sort(StringComparer.Ordinal);
				found.AddRange(exact);
				found.AddRange(loose);
			}
			return found;
		}

		static string MatchEntry(string[] entries, string name)
		{
			string loose = null;
			foreach (string e in entries)
			{
				string n = Path.GetFileName(e);
				if (n == name) return e;
				if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) loose = e;
			}
			return loose;
		}

		public static UnityEngine.Object Load(string path)
		{
			return Load(path, typeof(UnityEngine.Object));
		}

		public static T Load<T>(string path) where T : UnityEngine.Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>
		/// The asset at the path (no extension), cached per path like Unity: a prefab from PrefabLoader, else the first
		/// file `path.ext` that loads as the type; missing art of an art type is a blank placeholder named after the path; else null.
		/// </summary>
		public static UnityEngine.Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type wanted = systemTypeInstance == null || systemTypeInstance == typeof(UnityEngine.Object) ? null : systemTypeInstance;
			string clean = path.Replace('\\', '/').Trim('/');
			string key = clean.ToLowerInvariant();
			UnityEngine.Object asset;

			if (wanted == null || wanted == typeof(GameObject))
			{
				if (cache.TryGetValue("prefab:" + key, out asset) && asset != null) return asset;
				Func<string, GameObject> loader = PrefabLoader;
				GameObject prefab = loader != null ? loader(path) : null;
				if (prefab != null)
				{
					cache["prefab:" + key] = prefab;
					return prefab;
				}
				if (wanted == typeof(GameObject)) return null;
			}

			List<string> files = FindFiles(path);
			files.Sort((a, b) => AssetFiles.Rank(Path.GetExtension(a)).CompareTo(AssetFiles.Rank(Path.GetExtension(b))));
			foreach (string file in files)
			{
				string ext = Path.GetExtension(file);
				if (!AssetFiles.Fits(ext, wanted)) continue;
				string fileKey = "file:" + file;
				if (cache.TryGetValue(fileKey, out asset) && asset != null) return asset;
				asset = AssetFiles.Make(Path.GetFileNameWithoutExtension(file), ext, File.ReadAllBytes(file));
				if (asset != null)
				{
					cache[fileKey] = asset;
					return asset;
				}
			}

			if (AssetFiles.IsArt(wanted))
			{
				string blankKey = "blank:" + wanted.Name + ":" + key;
				if (cache.TryGetValue(blankKey, out asset) && asset != null) return asset;
				asset = AssetFiles.Placeholder(wanted, clean.Substring(clean.LastIndexOf('/') + 1));
				cache[blankKey] = asset;
				return asset;
			}
			return null;
		}

		/// <summary>Assets stay cached while the program runs; there is no memory to give back.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			op.m_Progress = 1f;
			return op;
		}
	}
}
