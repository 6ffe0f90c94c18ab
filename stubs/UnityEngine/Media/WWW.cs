// Stand-in for the Unity engine: WWW doing real HTTP in the background (every http/https request goes to env UNITY_WWW_BASE), file:// reads, forms and the bundle cache.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed partial class WWWForm
	{
		sealed class Field
		{
			public string name;
			public string text;
			public byte[] data;
			public string fileName;
			public string mimeType;
		}

		readonly List<Field> fields = new List<Field>();
		readonly string boundary;

		public WWWForm()
		{
			StringBuilder b = new StringBuilder();
			System.Random r = new System.Random();
			const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			for (int i = 0; i < 40; i++) b.Append(chars[r.Next(chars.Length)]);
			boundary = b.ToString();
		}

		public void AddField(string fieldName, string value)
		{
			fields.Add(new Field { name = fieldName, text = value ?? "" });
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
			AddBinaryData(fieldName, contents, null, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			AddBinaryData(fieldName, contents, fileName, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			fields.Add(new Field { name = fieldName, data = contents ?? new byte[0], fileName = fileName ?? fieldName + ".dat", mimeType = mimeType ?? "application/octet-stream" });
		}

		bool Multipart
		{
			get
			{
				foreach (Field f in fields)
					if (f.data != null) return true;
				return false;
			}
		}

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		/// <summary>The request body: url-encoded fields, or multipart/form-data once binary data is added.</summary>
		public byte[] data
		{
			get
			{
				if (!Multipart)
				{
					StringBuilder b = new StringBuilder();
					foreach (Field f in fields)
					{
						if (b.Length > 0) b.Append('&');
						b.Append(WWW.EscapeURL(f.name)).Append('=').Append(WWW.EscapeURL(f.text));
					}
					return Encoding.UTF8.GetBytes(b.ToString());
				}
				MemoryStream m = new MemoryStream();
				foreach (Field f in fields)
				{
					StringBuilder h = new StringBuilder();
					h.Append("--").Append(boundary).Append("\r\n");
					if (f.data == null)
					{
						h.Append("Content-Type: text/plain; charset=\"utf-8\"\r\n");
						h.Append("Content-disposition: form-data; name=\"").Append(f.name).Append("\"\r\n\r\n");
					}
					else
					{
						h.Append("Content-Type: ").Append(f.mimeType).Append("\r\n");
						h.Append("Content-disposition: form-data; name=\"").Append(f.name).Append("\"; filename=\"").Append(f.fileName).Append("\"\r\n\r\n");
					}
					byte[] head = Encoding.UTF8.GetBytes(h.ToString());
					m.Write(head, 0, head.Length);
					byte[] body = f.data ?? Encoding.UTF8.GetBytes(f.text);
					m.Write(body, 0, body.Length);
					m.Write(new byte[] { 13, 10 }, 0, 2);
				}
				byte[] end = Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");
				m.Write(end, 0, end.Length);
				return m.ToArray();
			}
		}
	}

	public sealed partial class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false });

		/// <summary>How long (real time) the first look at isDone/keepWaiting waits for the answer.</summary>
		const int AnswerWaitMs = 30000;

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly ManualResetEventSlim finished = new ManualResetEventSlim(false);
		volatile bool done;
		bool waited;
		int startFrame = -1;           // the frame that sent the request
		byte[] result = new byte[0];
		string errorText;
		string folder;                 // a local folder read as an asset bundle
		Dictionary<string, string> headersReceived = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		AssetBundle bundle;
		bool bundleMade;
		string cacheFile;              // LoadFromCacheOrDownload: where the downloaded bundle is kept

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			startFrame = Time.frameCount;
			Start(postData, headers);
		}

		WWW(string url, string cacheFile, bool fromCache)
		{
			this.url = url;
			this.cacheFile = cacheFile;
			if (File.Exists(cacheFile))
				Run(() => FinishCached());
			else
				Start(null, null);
		}

		public string url { get; private set; }
		/// <summary>
		/// Game time runs faster than the network here, so the first look waits (up to 30 s real time) for the answer:
		/// a request is answered within the frame in which the game first checks it, but, as in Unity, never in the
		/// frame that sent it.
		/// </summary>
		public bool isDone
		{
			get
			{
				if (!done && !waited)
				{
					waited = true;
					finished.Wait(AnswerWaitMs);
				}
				return done && startFrame != Time.frameCount;
			}
		}

		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }

		/// <summary>Null on success; else the reason (HTTP status line, missing file, no network setting).</summary>
		public string error { get { return isDone ? errorText : null; } }

		public byte[] bytes { get { return isDone ? result : new byte[0]; } }

		public string text
		{
			get
			{
				if (!isDone) return "";
				int skip = result.Length >= 3 && result[0] == 0xEF && result[1] == 0xBB && result[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(result, skip, result.Length - skip);
			}
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return isDone ? new Dictionary<string, string>(headersReceived) : new Dictionary<string, string>(); }
		}

		/// <summary>A new texture from the downloaded image (PNG decoded); an 8x8 blank when the bytes are no image.</summary>
		public Texture2D texture
		{
			get { return Texture2D.FromImageBytes(AssetName, bytes); }
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex != null && !tex.LoadImage(bytes)) Debug.LogError("WWW: the data at " + url + " is no image");
		}

		public AudioClip audioClip
		{
			get { return AudioClip.FromFileBytes(AssetName, bytes); }
		}

		/// <summary>The downloaded zip archive (or the local folder) as an asset bundle; null while loading or if it is none.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || errorText != null) return null;
				if (!bundleMade)
				{
					bundleMade = true;
					bundle = folder != null ? AssetBundle.FromFolder(folder, AssetName) : AssetBundle.FromZipBytes(result, AssetName);
					if (bundle == null) Debug.LogError("WWW: the data at " + url + " is no asset bundle");
				}
				return bundle;
			}
		}

		string AssetName
		{
			get
			{
				string u = url ?? "";
				int q = u.IndexOfAny(new[] { '?', '#' });
				if (q >= 0) u = u.Substring(0, q);
				u = u.TrimEnd('/');
				return Path.GetFileNameWithoutExtension(u.Substring(u.LastIndexOf('/') + 1));
			}
		}

		public void Dispose()
		{
			cancel.Cancel();
		}

		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			if (s == null) return null;
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		/// <summary>Loads the bundle from the local cache if this url and version were downloaded before, else downloads and keeps it.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, Caching.EntryPath(url, version), true);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			return LoadFromCacheOrDownload(url, version);
		}

		void Run(Func<Task> work)
		{
			Task.Run(async () =>
			{
				try { await work(); }
				catch (OperationCanceledException) { errorText = "Request aborted"; }
				catch (Exception e) { errorText = e.Message; }
				finally { done = true; finished.Set(); }
			});
		}

		void Start(byte[] postData, Dictionary<string, string> headers)
		{
			string u = url ?? "";
			int colon = u.IndexOf("://", StringComparison.Ordinal);
			string scheme = colon > 0 ? u.Substring(0, colon).ToLowerInvariant() : "";
			if (scheme.StartsWith("jar:", StringComparison.Ordinal)) scheme = "jar";
			if (scheme == "") { u = "http://" + u; scheme = "http"; }

			if (scheme == "http" || scheme == "https")
			{
				string baseAddress = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
				Uri original;
				if (string.IsNullOrEmpty(baseAddress))
					Fail("Cannot connect to destination host: UNITY_WWW_BASE is not set (no outside network)");
				else if (!Uri.TryCreate(u, UriKind.Absolute, out original))
					Fail("Malformed URL: " + url);
				else
				{
					Uri target = new Uri(baseAddress.TrimEnd('/') + original.PathAndQuery);
					Run(() => Http(target, postData, headers));
				}
			}
			else if (scheme == "file")
				Run(() => ReadLocal(LocalPath(u), null));
			else if (scheme == "jar" && u.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
			{
				// jar:file://<archive or folder>!/<entry>, as Android reads its packaged assets.
				string rest = u.Substring("jar:".Length);
				int bang = rest.IndexOf('!');
				string outer = LocalPath(bang >= 0 ? rest.Substring(0, bang) : rest);
				string inner = bang >= 0 ? rest.Substring(bang + 1).TrimStart('/') : "";
				Run(() => ReadLocal(outer, inner));
			}
			else
				Fail("Unsupported URL: " + url);
		}

		void Fail(string message)
		{
			errorText = message;
			done = true;
			finished.Set();
		}

		static string LocalPath(string fileUrl)
		{
			string p = fileUrl.Substring(fileUrl.IndexOf("://", StringComparison.Ordinal) + 3);
			int q = p.IndexOf('?');
			if (q >= 0) p = p.Substring(0, q);
			return Uri.UnescapeDataString(p);
		}

		async Task Http(Uri target, byte[] postData, Dictionary<string, string> headers)
		{
			using (HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, target))
			{
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (req.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
						{
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				using (HttpResponseMessage resp = await client.SendAsync(req, cancel.Token))
				{
					byte[] body = await resp.Content.ReadAsByteArrayAsync(cancel.Token);
					Dictionary<string, string> got = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) got[h.Key] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) got[h.Key] = string.Join(", ", h.Value);
					got["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					headersReceived = got;
					result = body;
					if ((int)resp.StatusCode >= 400) errorText = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					else if (cacheFile != null) Caching.Store(cacheFile, body);
				}
			}
		}

		Task ReadLocal(string path, string inner)
		{
			if (inner == null || inner.Length == 0)
			{
				if (Directory.Exists(path)) { UseFolder(path); return Task.CompletedTask; }
				if (!File.Exists(path)) { errorText = "Couldn't open file " + path; return Task.CompletedTask; }
				result = File.ReadAllBytes(path);
			}
			else if (Directory.Exists(path))
			{
				string full = Path.Combine(path, inner);
				if (Directory.Exists(full)) { UseFolder(full); return Task.CompletedTask; }
				if (!File.Exists(full)) { errorText = "Couldn't open file " + full; return Task.CompletedTask; }
				result = File.ReadAllBytes(full);
			}
			else if (File.Exists(path))
			{
				using (ZipArchive zip = ZipFile.OpenRead(path))
				{
					ZipArchiveEntry entry = zip.GetEntry(inner);
					if (entry == null) { errorText = "Couldn't open file " + path + "!/" + inner; return Task.CompletedTask; }
					using (Stream s = entry.Open())
					using (MemoryStream m = new MemoryStream())
					{
						s.CopyTo(m);
						result = m.ToArray();
					}
				}
			}
			else { errorText = "Couldn't open file " + path; return Task.CompletedTask; }
			if (cacheFile != null) Caching.Store(cacheFile, result);
			return Task.CompletedTask;
		}

		void UseFolder(string path)
		{
			folder = Path.GetFullPath(path);
			if (cacheFile != null) Caching.StoreFolder(cacheFile, folder);
		}

		Task FinishCached()
		{
			string f;
			byte[] data;
			if (Caching.Read(cacheFile, out f, out data))
			{
				if (f != null) folder = f;
				else result = data;
			}
			else errorText = "Couldn't open file " + cacheFile;
			return Task.CompletedTask;
		}
	}

	/// <summary>The asset bundle cache of LoadFromCacheOrDownload: one file per url and version under temporaryCachePath/UnityCache.</summary>
	public static partial class Caching
	{
		const string FolderMark = "folder:";

		public static bool ready { get { return true; } }

		static string Dir { get { return Path.Combine(Application.temporaryCachePath, "UnityCache"); } }

		internal static string EntryPath(string url, int version)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(url ?? ""));
			return Path.Combine(Dir, Convert.ToHexString(hash, 0, 16).ToLowerInvariant() + "_" + version);
		}

		public static bool IsVersionCached(string url, int version)
		{
			return File.Exists(EntryPath(url, version));
		}

		internal static void Store(string entry, byte[] data)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(entry));
			File.WriteAllBytes(entry + ".tmp", data);
			File.Move(entry + ".tmp", entry, true);
		}

		internal static void StoreFolder(string entry, string folder)
		{
			Store(entry, Encoding.UTF8.GetBytes(FolderMark + folder));
		}

		internal static bool Read(string entry, out string folder, out byte[] data)
		{
			folder = null;
			data = null;
			if (!File.Exists(entry)) return false;
			data = File.ReadAllBytes(entry);
			byte[] mark = Encoding.UTF8.GetBytes(FolderMark);
			if (data.Length > mark.Length && data.AsSpan(0, mark.Length).SequenceEqual(mark))
			{
				folder = Encoding.UTF8.GetString(data, mark.Length, data.Length - mark.Length);
				data = null;
				if (!Directory.Exists(folder)) return false;
			}
			return true;
		}
	}
}
