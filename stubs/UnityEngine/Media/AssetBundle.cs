// Stand-in for the Unity engine: an asset bundle is a zip archive or a folder of asset files, looked up by file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed partial class AssetBundle
	{
		// Relative entry path -> bytes (zip) or full file path (folder).
		readonly Dictionary<string, Func<byte[]>> entries = new Dictionary<string, Func<byte[]>>();
		readonly Dictionary<string, UnityEngine.Object> loaded = new Dictionary<string, UnityEngine.Object>();
		bool unloaded;

		AssetBundle() { }

		internal static AssetBundle FromFolder(string folder, string name)
		{
			AssetBundle b = new AssetBundle();
			b.name = name;
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
				string f = file;
				b.entries[Path.GetRelativePath(folder, file).Replace('\\', '/')] = () => File.ReadAllBytes(f);
			}
			return b;
		}

		/// <summary>A bundle from zip archive bytes; null if the bytes are no zip archive.</summary>
		internal static AssetBundle FromZipBytes(byte[] data, string name)
		{
			if (data == null || data.Length < 4 || data[0] != 'P' || data[1] != 'K') return null;
			try
			{
				AssetBundle b = new AssetBundle();
				b.name = name;
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/")) continue;
						using (Stream s = e.Open())
						using (MemoryStream m = new MemoryStream())
						{
							s.CopyTo(m);
							byte[] content = m.ToArray();
							b.entries[e.FullName] = () => content;
						}
					}
				return b;
			}
			catch (InvalidDataException) { return null; }
		}

		static string WithoutExtension(string path)
		{
			string ext = Path.GetExtension(path);
			return ext.Length > 0 ? path.Substring(0, path.Length - ext.Length) : path;
		}

		/// <summary>Entries whose file name (or path) without extension is the name, case-insensitively.</summary>
		List<string> Matches(string name)
		{
			List<string> found = new List<string>();
			if (name == null) return found;
			string n = name.Replace('\\', '/');
			foreach (string key in entries.Keys)
			{
				string bare = WithoutExtension(key);
				if (string.Equals(Path.GetFileName(bare), n, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(bare, n, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(key, n, StringComparison.OrdinalIgnoreCase))
					found.Add(key);
			}
			found.Sort(StringComparer.Ordinal);
			return found;
		}

		public UnityEngine.Object Load(string name)
		{
			return Load(name, typeof(UnityEngine.Object));
		}

		/// <summary>
		/// The asset of that name: a TextAsset for a text file, a Texture2D for an image (PNG decoded), and so on; an entry
		/// of that name that is not of the asked art type gives a blank placeholder of that type; null when no entry matches.
		/// </summary>
		public UnityEngine.Object Load(string name, Type type)
		{
			if (unloaded) return null;
			Type wanted = type == null || type == typeof(UnityEngine.Object) ? null : type;
			List<string> keys = Matches(name);
			if (keys.Count == 0) return null;
			keys.Sort((a, b) => AssetFiles.Rank(Path.GetExtension(a)).CompareTo(AssetFiles.Rank(Path.GetExtension(b))));
			UnityEngine.Object asset;
			foreach (string key in keys)
			{
				string ext = Path.GetExtension(key);
				if (!AssetFiles.Fits(ext, wanted)) continue;
				if (loaded.TryGetValue(key, out asset)) return asset;
				asset = AssetFiles.Make(Path.GetFileNameWithoutExtension(key), ext, entries[key]());
				if (asset == null) continue;
				loaded[key] = asset;
				return asset;
			}
			if (!AssetFiles.IsArt(wanted)) return null;
			string blankKey = "blank:" + wanted.Name + ":" + name.ToLowerInvariant();
			if (!loaded.TryGetValue(blankKey, out asset))
			{
				asset = AssetFiles.Placeholder(wanted, name);
				loaded[blankKey] = asset;
			}
			return asset;
		}

		/// <summary>Frees the bundle; loaded assets stay usable (nothing is really freed).</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			unloaded = true;
			loaded.Clear();
		}
	}
}
