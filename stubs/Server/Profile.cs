// Stand-in for the app's backend: a child profile of an account, with its photo and the plays stored for it.
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Server
{
	public class Profile
	{
		public string id;
		public string name;
		public string birthday;
		public string gender;
		public string limitTime = "0";
		public string hidden = "0";

		/// <summary>The uploaded PNG, null until one arrives; the version goes into its address so a new photo gets a new one.</summary>
		[JsonIgnore]
		public byte[] image;
		public int imageVersion;

		public List<PlayRecord> plays = new List<PlayRecord>();
		/// <summary>Episode id -> time of its ep_start log not yet ended.</summary>
		public Dictionary<string, DateTime> started = new Dictionary<string, DateTime>();
	}
}
