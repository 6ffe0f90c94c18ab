// Stand-in for the app's backend: one entry of an account's buy history (a bought product, a used coupon or a quest reward) and what it opens.
using System;

namespace Server
{
	public class Purchase
	{
		public string productId;
		public string payMethod;
		public string price;
		public string receipt;
		public DateTime regDate;
		/// <summary>"level" (goods = level ids) or "episode" (goods = episode ids).</summary>
		public string goodsType;
		public string[] goods;
		public int period;
		public string periodType;
		public string usingUnit;

		public DateTime End
		{
			get { return usingUnit == "hour" ? regDate.AddHours(period) : regDate.AddDays(period); }
		}

		public bool IsActive(DateTime now)
		{
			return now >= regDate && now <= End;
		}

		public bool Opens(string levelId, string episodeId)
		{
			string wanted = goodsType == "level" ? levelId : episodeId;
			foreach (string g in goods)
				if (g == wanted)
					return true;
			return false;
		}
	}
}
