using Program.Tests.PlatformFlows.StartUp;
using Ralnerel.Billing;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.SignUpProfilesAndShop
{
	using Server = Program.Tests.PlatformFlows.StartUp.Server;

	/// <summary>The shop's pass list and the store purchases, which stay unpaid (the billing stand-ins answer
	/// every purchase with a failure).</summary>
	[Collection("engine")]
	public class ShopTests : EngineTest
	{
		/// <summary>A logged-in member with the built-in tables; the shop opened as the header's shop button does.</summary>
		static GameObject Shop()
		{
			Stage.Platform();
			Stage.MainScene();
			Stage.Tables();
			// the default shop list, as the optional-XML flow sets it when no event list can be had
			PritevioPlatform.GetTableData().GetShopDataController().SetShopDataToDefault();
			Stage.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "PageModal_Shop");
			Stage.Bundle(TypePopupBundleSetup.Popup, "Popup", "Popup0_KidsLock");
			PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("kid@mail.test", "pw", "slp", "acc7", "tok7");
			GameObject shop = PageModalController.Show("PageModal_Shop", PageModalController.PageFlag.OverTop).gameObject;
			EngineLoop.Run(1f);
			return shop;
		}

		[Fact]
		public void TheShopListsThePassOfTheShopTableWithItsTitleAndPrice()
		{
			GameObject shop = Shop();

			Transform grid = shop.transform.Find("Cells/Scroll/Grid");
			Assert.Equal(1, grid.childCount);
			Transform cell = grid.Find("ProductCell0");
			Assert.Equal("1 Month Pass (all levels)", cell.Find("Title").GetComponent<UILabel>().text);
			Assert.Equal("$9.99", cell.Find("SalePrice").GetComponent<UILabel>().text);
			Assert.True(cell.gameObject.activeInHierarchy);
			Assert.False(shop.transform.Find("BottomMsg").gameObject.activeSelf);
		}

		// After the parental gate the pass goes to the Google store, which answers unpaid: the spinner goes, and nothing
		// is bought on the server nor any permission asked for. GoogleBilling.Init has no caller in the project (the
		// store's events are bound by it), so the test binds them as the app's start would have to.
		[Fact]
		public void APassBoughtThroughTheGateEndsUnpaidWithoutAPurchaseOnTheServer()
		{
			using (Server server = new Server((path, form) => "{\"res\":\"0\"}"))
			{
				GoogleBilling.Init();
				GameObject shop = Shop();
				Start.Click(shop.transform.Find("Cells/Scroll/Grid/ProductCell0").gameObject);
				PopupKidsLock gate = (PopupKidsLock)PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup0_KidsLock");
				Assert.True(gate.gameObject.activeInHierarchy);

				Start.Click(gate.objColorArray[gate.nColorIndex]);
				Start.RunUntil(() => ProgressIndicatorController.Instance.currentProgressIndicator != null);
				Assert.False(gate.gameObject.activeInHierarchy);
				Assert.NotNull(ProgressIndicatorController.Instance.currentProgressIndicator);
				EngineLoop.Run(1f);

				Assert.True(ProgressIndicatorController.Instance.currentProgressIndicator == null);
				Assert.DoesNotContain("/sen/buy/buyProduct", server.Paths);
				Assert.DoesNotContain("/sen/episode/permlistNew", server.Paths);
				Assert.False(PritevioPlatform.BuyManager.BuyHistoryController.IsSuperUser());
			}
		}

		// Nothing in the project calls IosBilling; through the StoreKit stand-in its product list arrives and a purchase
		// ends unpaid, after which the next purchase is not blocked.
		[Fact]
		public void AnIosPurchaseEndsUnpaidAndFreesTheNextOne()
		{
			IosBilling.Init();
			bool? listed = null;
			IosBilling.RequsetProducts(new[] { "pass_1month_all" }, ok => listed = ok);
			EngineLoop.RunFrames(3);
			Assert.True(listed);

			for (int i = 0; i < 2; i++)
			{
				bool? paid = null;
				string receipt = "unset";
				IosBilling.Purchase("pass_1month_all", (success, r) => { paid = success; receipt = r; });
				EngineLoop.RunFrames(3);
				Assert.False(paid);
				Assert.Null(receipt);
			}
		}
	}
}
