// Stand-in for the app's backend: one account as the backend keeps it in memory (login, token, points, profiles, purchases, quests, coupons).
using System;
using System.Collections.Generic;

namespace Server
{
	public class Account
	{
		public string id;
		public string email;
		public string password;
		public string signupPath;
		public string country;
		/// <summary>The token of the latest login; "" after secession.</summary>
		public string token = "";
		public bool seceded;
		public int points;
		public List<Profile> profiles = new List<Profile>();
		public List<Purchase> purchases = new List<Purchase>();

		/// <summary>Last completion time of each once/daily quest.</summary>
		public Dictionary<string, DateTime> questDone = new Dictionary<string, DateTime>();
		/// <summary>Check-in quests done in the current round, in order, and the day of the last one.</summary>
		public List<string> checkinDone = new List<string>();
		public DateTime lastCheckin = DateTime.MinValue;

		/// <summary>Coupon code -> when the account registered it.</summary>
		public Dictionary<string, DateTime> registeredCoupons = new Dictionary<string, DateTime>();
		public Dictionary<string, DateTime> usedCoupons = new Dictionary<string, DateTime>();

		/// <summary>Guest accounts are made by the client with an e-mail "<device id><n>@guest.com".</summary>
		public bool IsGuest
		{
			get { return email.EndsWith("@guest.com", StringComparison.OrdinalIgnoreCase); }
		}

		public Profile FindProfile(string pfId)
		{
			foreach (Profile p in profiles)
				if (p.id == pfId)
					return p;
			return null;
		}
	}
}
