using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Program.Tests.Platform
{
	[Collection("engine")]
	public class PermissionTests : EngineTest
	{
		const string Reply = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[{\"level_id\":\"1\",\"total_episodeCount\":\"2\",\"available_episodeCount\":\"1\","
			+ "\"step\":[{\"step_id\":\"1\",\"total_episodeCount\":\"2\",\"available_episodeCount\":\"1\",\"episode\":["
			+ "{\"level_id\":\"1\",\"step_id\":\"1\",\"episode_id\":\"E0101\",\"use\":\"y\",\"type\":\"free\",\"available\":\"y\"},"
			+ "{\"level_id\":\"1\",\"step_id\":\"1\",\"episode_id\":\"E0102\",\"use\":\"y\",\"type\":\"free\",\"available\":\"n\"}]}]}]}";

		bool serverDown;

		PermissionController RequestPermission()
		{
			PermissionController permission = PritevioPlatform.PermissionManager.PermissionController;
			ApiResultData result = null;
			permission.RequestPermission(r => result = r);
			PlatformFixture.RunUntil(() => result != null);
			return permission;
		}

		[Fact]
		public void ParsedPermissionReplyOpensOnlyTheAvailableEpisode()
		{
			using (new TestBackend((path, form) => path == "/sen/episode/permlistNew" ? Reply : null))
			{
				PlatformFixture.Build();

				PermissionController permission = RequestPermission();

				Assert.True(permission.IsEpisodePermission("E0101"));
				Assert.True(permission.IsFreePermission("E0101"));
				Assert.False(permission.IsEpisodePermission("E0102"));
				Assert.False(permission.IsFreePermission("E0102"));
				Assert.False(permission.IsEpisodePermission("E0999"));
				Assert.False(permission.IsLevelPermission(1));
			}
		}

		[Fact]
		public void OfflinePermissionComesFromTheCachedReplyAndATamperedCacheOpensNothing()
		{
			using (new TestBackend((path, form) => serverDown ? null : Reply))
			{
				PlatformFixture.Build();
				RequestPermission();
				serverDown = true;
				PritevioPlatform.PermissionManager.SetPermissionData(null);

				Assert.True(RequestPermission().IsEpisodePermission("E0101"));

				string rawKey = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("LastPermissionInfo1"))).ToLowerInvariant();
				string raw = PlayerPrefs.GetString(rawKey);
				string json = Encoding.UTF8.GetString(Convert.FromBase64String(raw.Substring(0, raw.IndexOf(':'))));
				string forged = Convert.ToBase64String(Encoding.UTF8.GetBytes(json.Replace("\"n\"", "\"y\"")));
				PlayerPrefs.SetString(rawKey, forged + raw.Substring(raw.IndexOf(':')));
				PritevioPlatform.PermissionManager.SetPermissionData(null);

				PermissionController permission = RequestPermission();
				Assert.False(permission.IsEpisodePermission("E0102"));
				Assert.False(permission.IsEpisodePermission("E0101"));
			}
		}
	}
}
