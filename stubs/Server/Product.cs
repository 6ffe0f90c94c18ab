// Stand-in for the app's backend: a product of the product XML that the backend serves to the client and sells from.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Server
{
	public class Product
	{
		public string id;
		public bool use;
		public string title;
		public int period;
		public string periodType;
		public string usingUnit;
		public string[] levels = new string[0];
		public string[] episodes = new string[0];
		public string[] payments = new string[0];
		public string cash;
		public int point;
		public DateTime start;
		public DateTime end;

		public bool Sold(DateTime now)
		{
			return use && now.Date >= start && now.Date <= end;
		}

		public bool Accepts(string payMethod)
		{
			return Array.IndexOf(payments, payMethod) >= 0;
		}

		/// <summary>root/products/product@id, as the client's product table reads it.</summary>
		public static List<Product> ReadAll(XmlDocument doc)
		{
			List<Product> list = new List<Product>();
			foreach (XmlNode node in doc.SelectNodes("root/products/product"))
			{
				XmlNode idAttr = node.Attributes.GetNamedItem("id");
				if (idAttr == null)
					continue;
				Product p = new Product();
				p.id = idAttr.Value;
				p.use = Text(node, "use") == "true";
				p.title = Text(node, "title");
				int.TryParse(Text(node, "period"), out p.period);
				p.periodType = Text(node, "period_type");
				p.usingUnit = Text(node, "using_unit");
				p.levels = List(Text(node, "level_id"));
				p.episodes = List(Text(node, "episode_id"));
				p.payments = List(Text(node, "pay_payment"));
				p.cash = Text(node, "pay_cash");
				int.TryParse(Text(node, "point"), out p.point);
				p.start = Date(Text(node, "event_date/start"), DateTime.MinValue);
				p.end = Date(Text(node, "event_date/end"), DateTime.MaxValue);
				list.Add(p);
			}
			return list;
		}

		static string Text(XmlNode node, string path)
		{
			XmlNode n = node.SelectSingleNode(path);
			return n == null ? "" : n.InnerText.Trim();
		}

		static string[] List(string text)
		{
			if (text.Length == 0 || text == "null")
				return new string[0];
			List<string> items = new List<string>();
			foreach (string s in text.Split(','))
				if (s.Trim().Length > 0)
					items.Add(s.Trim());
			return items.ToArray();
		}

		static DateTime Date(string text, DateTime fallback)
		{
			DateTime d;
			return DateTime.TryParseExact(text, new[] { "yyyy-MM-dd", "yyyy-M-d" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out d) ? d : fallback;
		}
	}
}
