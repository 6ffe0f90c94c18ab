using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.ViewsAndData
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;
	using Requests = Program.Tests.PlatformFlows.Managers.Requests;

	/// <summary>The quick popups' views, under the platform UIRoot as the host places them.</summary>
	[Collection("engine")]
	public class QuickPopupTests : EngineTest
	{
		readonly Requests requests = new Requests();

		static string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/sen/buy/buyProduct": return "{\"res\":\"0\",\"ACCOUNT_ID\":\"acc7\",\"MSG\":\"ACCOUNT_POINT:0\"}";
				case "/sen/episode/permlistNew": return "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[]}";
			}
			return "{\"res\":\"0\"}";
		}

		/// <summary>The platform in the main scene with a quick popup view placed under its UIRoot, inactive.</summary>
		static GameObject Placed(string view)
		{
			Platform.Build();
			Platform.Tables();
			Platform.Login();
			Platform.MainScene();
			GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/QuickPopup/" + view), GameObject.Find("PritevioPlatform").transform.Find("UIRoot"));
			go.SetActive(false);
			return go;
		}

		static void Click(GameObject view, string button)
		{
			Platform.Click(view.transform.Find(button).gameObject);
		}

		[Fact]
		public void TheQuickJoinPageLinkOpensAFormThatSendsTheTypedAccount()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				GameObject join = Placed("QuickJoin");
				PritevioPlatform.GetQuickPopupManager().QuickJoinObj = join;

				PritevioPlatform.GetPageSelector().GotoPage("member_quickjoin");
				join.transform.Find("InputEmail").GetComponent<UIInput>().value = "new@mail.test";
				join.transform.Find("InputPassword").GetComponent<UIInput>().value = "secret12";
				Click(join, "CheckTerms");
				Click(join, "CheckPrivacy");
				Click(join, "BtnStart");
				Platform.RunUntil(() => requests.Paths().Contains("/slp.user.account.chk.signup.path"));

				Assert.Equal("new@mail.test", requests.Last("/slp.user.account.chk.signup.path")["email"]);
			}
		}

		[Fact]
		public void TheNextEpisodePopupsPointButtonBuysThatEpisodesDayPass()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				GameObject next = Placed("PopupNextPlay");
				PritevioPlatform.GetQuickPopupManager().PopupNextPlay = next;
				PritevioPlatform.GetQuickPopupManager().NextPlayShowPopup("e201_w2", true);

				Click(next, "BtnPoint");
				Platform.RunUntil(() => requests.Paths().Contains("/sen/buy/buyProduct"));

				Assert.Equal("pass_1day_episode_e201_w2", requests.Last("/sen/buy/buyProduct")["product_id"]);
			}
		}
	}
}
