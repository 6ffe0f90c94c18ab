// Stand-in for the app's backend and CDN: the data folder (backend.xml, the CDN files under cdn/) read at start, and the placeholder bundles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace Server
{
	public class ServerData
	{
		public class Episode
		{
			public string id;
			public string levelId;
			public string stepId;
			public bool song;
		}

		public class Step
		{
			public string id;
			public string levelId;
			public List<Episode> episodes = new List<Episode>();
		}

		public class Level
		{
			public string id;
			public bool inService = true;
			public List<Step> steps = new List<Step>();
		}

		public class Quest
		{
			public string id;
			/// <summary>once, daily or checkin.</summary>
			public string repeat;
			public int point;
			/// <summary>An episode opened for a day instead of points, "" for none.</summary>
			public string episode;
		}

		public class Coupon
		{
			public string code;
			public string title;
			public string productId;
			public string skin;
			public string special;
			public DateTime start;
			public DateTime end;
			/// <summary>"all": every member account holds it in its list; otherwise it must be registered or typed in.</summary>
			public string holder;
		}

		public string folder;
		public string latestVersion;
		public string summit;
		public string forceUpdate;
		public string updateUrl;
		public string csEmail;
		public int joinPoint;
		public int maxProfiles;
		public string defaultProfileName;
		public string defaultProfileBirthday;
		public string defaultProfileGender;

		public List<Level> levels = new List<Level>();
		public List<Quest> quests = new List<Quest>();
		public List<Coupon> coupons = new List<Coupon>();
		public List<Product> products = new List<Product>();
		/// <summary>From the service XML the client reads too: episode_content/free/episode.</summary>
		public HashSet<string> freeEpisodes = new HashSet<string>();
		/// <summary>From the service XML: resources_list/android/resource filename_ver, the patch bundles that exist.</summary>
		public HashSet<string> patchBundles = new HashSet<string>();
		public int singleEpisodePoint;

		string CdnFolder
		{
			get { return Path.Combine(folder, "cdn"); }
		}

		public static ServerData Load(string folder)
		{
			ServerData d = new ServerData();
			d.folder = Path.GetFullPath(folder);
			d.ReadBackend(LoadXml(Path.Combine(d.folder, "backend.xml")));
			d.ReadService(LoadXml(Path.Combine(d.CdnFolder, "obbevo", "data", "obbevo_service.xml")));
			d.products = Product.ReadAll(LoadXml(Path.Combine(d.CdnFolder, "obbevo", "data", "product_obbevo.xml")));
			return d;
		}

		static XmlDocument LoadXml(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(File.ReadAllText(path, Encoding.UTF8));
			return doc;
		}

		static string Attr(XmlNode node, string name, string fallback)
		{
			XmlNode a = node == null ? null : node.Attributes.GetNamedItem(name);
			return a == null ? fallback : a.Value;
		}

		public static DateTime Day(string text, DateTime fallback)
		{
			DateTime d;
			return DateTime.TryParseExact(text, new[] { "yyyy-MM-dd", "yyyy-M-d" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : fallback;
		}

		void ReadBackend(XmlDocument doc)
		{
			XmlNode app = doc.SelectSingleNode("backend/app");
			latestVersion = Attr(app, "latest_ver", "");
			summit = Attr(app, "summit", "n");
			forceUpdate = Attr(app, "force_update", "n");
			updateUrl = Attr(app, "update_url", "");
			csEmail = Attr(app, "cs_email", "");

			XmlNode account = doc.SelectSingleNode("backend/account");
			joinPoint = int.Parse(Attr(account, "join_point", "0"), CultureInfo.InvariantCulture);
			maxProfiles = int.Parse(Attr(account, "max_profiles", "3"), CultureInfo.InvariantCulture);
			defaultProfileName = Attr(account, "default_profile", "guest");
			defaultProfileBirthday = Attr(account, "default_birthday", "2015-01-01");
			defaultProfileGender = Attr(account, "default_gender", "m");

			foreach (XmlNode ln in doc.SelectNodes("backend/content/level"))
			{
				Level level = new Level { id = Attr(ln, "id", "") };
				foreach (XmlNode sn in ln.SelectNodes("step"))
				{
					Step step = new Step { id = Attr(sn, "id", ""), levelId = level.id };
					foreach (XmlNode en in sn.SelectNodes("episode"))
						step.episodes.Add(new Episode { id = Attr(en, "id", ""), levelId = level.id, stepId = step.id, song = Attr(en, "song", "n") == "y" });
					level.steps.Add(step);
				}
				levels.Add(level);
			}

			foreach (XmlNode qn in doc.SelectNodes("backend/quests/quest"))
				quests.Add(new Quest
				{
					id = Attr(qn, "id", ""),
					repeat = Attr(qn, "repeat", "once"),
					point = int.Parse(Attr(qn, "point", "0"), CultureInfo.InvariantCulture),
					episode = Attr(qn, "episode", "")
				});

			foreach (XmlNode cn in doc.SelectNodes("backend/coupons/coupon"))
				coupons.Add(new Coupon
				{
					code = Attr(cn, "code", ""),
					title = Attr(cn, "title", ""),
					productId = Attr(cn, "product", ""),
					skin = Attr(cn, "skin", "default"),
					special = Attr(cn, "special", ""),
					start = Day(Attr(cn, "start", ""), DateTime.MinValue),
					end = Day(Attr(cn, "end", ""), DateTime.MaxValue),
					holder = Attr(cn, "holder", "")
				});
		}

		void ReadService(XmlDocument doc)
		{
			foreach (XmlNode n in doc.SelectNodes("data/episode_content/free/episode"))
				freeEpisodes.Add(n.InnerText.Trim());
			foreach (Level level in levels)
			{
				XmlNode n = doc.SelectSingleNode("data/episode_content/service_status/level" + level.id);
				if (n != null)
					level.inService = n.InnerText.Trim() == "true";
			}
			foreach (XmlNode n in doc.SelectNodes("data/resources_list/android/resource"))
			{
				XmlNode file = n.SelectSingleNode("filename");
				XmlNode ver = n.SelectSingleNode("ver");
				if (file != null && ver != null)
					patchBundles.Add(file.InnerText.Trim() + "_" + ver.InnerText.Trim());
			}
			XmlNode single = doc.SelectSingleNode("data/special_product/single_product");
			int.TryParse(Attr(single, "point", "0"), out singleEpisodePoint);
		}

		public Episode FindEpisode(string id)
		{
			foreach (Level l in levels)
				foreach (Step s in l.steps)
					foreach (Episode e in s.episodes)
						if (e.id == id)
							return e;
			return null;
		}

		public Product FindProduct(string id)
		{
			foreach (Product p in products)
				if (p.id == id)
					return p;
			return null;
		}

		public Quest FindQuest(string id)
		{
			foreach (Quest q in quests)
				if (q.id == id)
					return q;
			return null;
		}

		public Coupon FindCoupon(string code)
		{
			foreach (Coupon c in coupons)
				if (string.Equals(c.code, code, StringComparison.OrdinalIgnoreCase))
					return c;
			return null;
		}

		/// <summary>A file under data/cdn at the request path (the host is not looked at).</summary>
		public bool TryGetCdnFile(string path, out byte[] content)
		{
			content = null;
			string root = Path.GetFullPath(CdnFolder) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(Path.Combine(CdnFolder, path.Replace('/', Path.DirectorySeparatorChar)));
			if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
				return false;
			content = File.ReadAllBytes(full);
			return true;
		}

		/// <summary>
		/// Episode bundles ".../Unit&lt;step id without 'e'&gt;_Android.unity3d" of a step in the content, and patch bundles
		/// ".../Android/&lt;filename&gt;_&lt;ver&gt;.unity3d" of the service XML's resource list: a zip (the engine stand-in's bundle form)
		/// holding one placeholder text, since the backend has no episode art.
		/// </summary>
		public bool TryGetBundle(string path, out byte[] content)
		{
			content = null;
			if (!path.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase))
				return false;
			string name = Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf('/') + 1));
			string what = null;
			foreach (Level l in levels)
				foreach (Step s in l.steps)
					if (name == "Unit" + s.id.Replace("e", "") + "_Android")
						what = "episode bundle of step " + s.id;
			if (what == null && path.Contains("/Android/") && patchBundles.Contains(name))
				what = "patch bundle " + name;
			if (what == null)
				return false;

			using (MemoryStream m = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(name + ".txt").Open(), new UTF8Encoding(false)))
					w.Write("Placeholder " + what + " from the backend stand-in.");
				content = m.ToArray();
			}
			return true;
		}
	}
}
