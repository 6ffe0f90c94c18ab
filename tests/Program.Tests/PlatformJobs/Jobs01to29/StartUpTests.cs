using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Program.Tests.PlatformJobs.Jobs01to29
{
	[Collection("engine")]
	public class StartUpTests : EngineTest
	{
		readonly ITestOutputHelper output;
		public StartUpTests(ITestOutputHelper output) { this.output = output; }

		internal static string Cdn(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/obbevo/data/obbevo_service_status.xml": return "<data><service_status enable=\"true\"/></data>";
				case "/sen/app/ver": return "{\"res\":\"0\",\"latest_ver\":\"2.6.3\",\"local_date\":\"2024-03-01 10:00:00\"}";
				case "/obbevo/data/obbevo_service.xml":
					return "<data><patch_url><android>http://patch.content.example/p</android></patch_url><resources_list><android>"
						+ "<resource><id>text_asset</id><filename>text_patch_res</filename><ver>30</ver></resource></android></resources_list>"
						+ "<default_lang>en</default_lang><special_product><single_product point=\"7\"/></special_product>"
						+ "<isvisible_contents><coupon_service><coupon><os>android</os><coupon_enable>true</coupon_enable></coupon></coupon_service></isvisible_contents></data>";
				case "/obbevo/data/obbevo_font.xml": return "<root/>";
				case "/obbevo/data/product_obbevo.xml": return "<root><products/></root>";
				case "/obbevo/data/ralnerel_event_popup.xml": return "<data><ralnerel_event_popup/></data>";
				case "/obbevo/data/obbevo_eventlist.xml": return "<data><event_list/></data>";
				case "/PLATFORM/data/couponString/coupon_string_obbevo_en.xml": return "<data><string><id>C_available</id><content>Available</content></string></data>";
				case "/slp.user.account.get.info":
					return "{\"res\":\"0\",\"email\":\"kid@mail.test\",\"account_id\":\"acc7\",\"access_token\":\"tok7\",\"pf_list\":[{\"pf_id\":\"p1\",\"name\":\"Mia\",\"birthday\":\"2019-05-02\"}]}";
			}
			return null;
		}

		[Fact]
		public void SplashRunsTheStartChecksAndTheLoginRecordLandsInTheMainScene()
		{
			using (Server server = new Server(Cdn))
			{
				Start.Platform(true);
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
				for (int i = 0; i < 600 && Application.loadedLevelName != "Obbevo_Main_Scene"; i++)
					EngineLoop.RunFrames(1);
				output.WriteLine(string.Join("\n", server.Paths));
				Assert.Equal("Obbevo_Main_Scene", Application.loadedLevelName);
			}
		}
	}
}
