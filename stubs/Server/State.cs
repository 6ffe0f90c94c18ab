// Stand-in for the app's backend: the state it keeps between runs (accounts with their profiles, points, purchases, quests, coupons and plays) in a folder: state.json and the profile PNGs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Server
{
	public class State
	{
		public int nextAccountId;
		public int nextProfileId;
		public List<Account> accounts = new List<Account>();

		static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true, WriteIndented = true };

		static string JsonFile(string folder)
		{
			return Path.Combine(folder, "state.json");
		}

		/// <summary>A PNG is kept as "profile_img/&lt;account&gt;/&lt;profile&gt;_&lt;version&gt;.png" under the folder, like its address.</summary>
		static string ImageFile(string folder, Account a, Profile p)
		{
			return Path.Combine(folder, "profile_img", a.id, p.id + "_" + p.imageVersion + ".png");
		}

		/// <summary>The state saved in the folder, null if none was saved yet.</summary>
		public static State Load(string folder)
		{
			string file = JsonFile(folder);
			if (!File.Exists(file))
				return null;
			State s = JsonSerializer.Deserialize<State>(File.ReadAllText(file, Encoding.UTF8), Options);
			foreach (Account a in s.accounts)
				foreach (Profile p in a.profiles)
					if (p.imageVersion > 0 && File.Exists(ImageFile(folder, a, p)))
						p.image = File.ReadAllBytes(ImageFile(folder, a, p));
			return s;
		}

		public string ToJson()
		{
			return JsonSerializer.Serialize(this, Options);
		}

		/// <summary>Writes the PNGs not written yet and the JSON, each to a temp file renamed over the old one, so a stop midway leaves the last whole state.</summary>
		public void Save(string folder, string json)
		{
			foreach (Account a in accounts)
				foreach (Profile p in a.profiles)
					if (p.image != null && !File.Exists(ImageFile(folder, a, p)))
						Write(ImageFile(folder, a, p), p.image);
			Write(JsonFile(folder), new UTF8Encoding(false).GetBytes(json));
		}

		static void Write(string file, byte[] content)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			string temp = file + ".tmp";
			File.WriteAllBytes(temp, content);
			File.Move(temp, file, true);
		}
	}
}
