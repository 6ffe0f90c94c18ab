// Stand-in for the app's backend: one finished play of an episode (from an ep_end action log or a bulk store record).
using System;

namespace Server
{
	public class PlayRecord
	{
		public string episodeId;
		public DateTime begin;
		public DateTime end;
		public double seconds;
	}
}
