using System;
using Program.Tests.Backend;
using Program.Tests.PlatformFlows.MainScene;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.Promotions
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;

	/// <summary>The promotions against the backend stand-in and its CDN data: the 1-month sale promotion (popup, bottom
	/// notice, shop banner of the event list) and the web event popup, each shown only once its image is fetched.</summary>
	[Collection("engine")]
	public class PromotionTests : MainSceneTest, IDisposable
	{
		const string Cdn = "http://cdn.appcontent.example/obbevo/data/";

		public PromotionTests()
		{
			RunningServer.Use();
		}

		/// <summary>The shop's event banners stay in a singleton: an empty event list ends the sale for the next test.</summary>
		void IDisposable.Dispose()
		{
			if (PritevioPlatform.GetTableData() != null)
			{
				ShopEventController.Instance.IsFirst = true;
				PritevioPlatform.GetTableData().GetEventListDataController().SetEventXmlData("<data><event_list/></data>");
				PritevioPlatform.GetTableData().GetEventListDataController().Parsing(PritevioPlatform.GetFlowController());
			}
			EngineLoop.SceneLoader = null;
			SystemGlobal.firstMainLanding = true;
			Dispose();
		}

		static void RunUntil(Func<bool> done)
		{
			for (int i = 0; i < 2000 && !done(); i++)
				EngineLoop.RunFrames(1);
		}

		static bool Shown(Component c)
		{
			return c != null && c.gameObject.activeInHierarchy;
		}

		static string Fetch(string url)
		{
			WWW www = new WWW(url);
			RunUntil(() => www.isDone);
			Assert.Null(www.error);
			return www.text;
		}

		/// <summary>The main scene's stage with the string table the splash's patch loader binds.</summary>
		static void Build(bool flows = false)
		{
			Stage.Build(flows);
			PritevioPlatform.GetLocalizeManager().SetXML();
		}

		/// <summary>The optional XML of the CDN handed to its parsers as OptionalXmlFlow does; they fetch the images.</summary>
		static void OptionalXml()
		{
			MonoBehaviour flow = PritevioPlatform.GetFlowController().GetComponent<OptionalXmlFlow>();
			TableDataManager tables = PritevioPlatform.GetTableData();
			string popups = Fetch(Cdn + "ralnerel_event_popup.xml");
			tables.GetEventPopupDataController().SetReceivedEventPopupStrData(popups);
			tables.GetEventPopupDataController().Parsing(flow);
			tables.GetPromotionDataController().SetReceivedPromotionPopupStrData(popups);
			tables.GetPromotionDataController().Parsing(flow);
			tables.GetEventListDataController().SetEventXmlData(Fetch(Cdn + "obbevo_eventlist.xml"));
			tables.GetEventListDataController().Parsing(flow);
			EngineLoop.RunFrames(10);
		}

		/// <summary>A new guest of the backend logged in, the optional XML read, then the start goes on from the account-info
		/// flow into the main scene and its flows; the day's attendance board is closed.</summary>
		static void FirstLanding()
		{
			Build(true);
			string email = Guid.NewGuid().ToString("N").Substring(0, 12) + "@guest.com";
			ApiResultData created = null, login = null;
			AccountController accounts = PritevioPlatform.GetAccountManager().GetAccountController();
			accounts.NotPasswordLenCheckAccountCreate(email, "guestpw1234", "slp", r => created = r);
			RunUntil(() => created != null);
			accounts.GuestAccountLogin(email, "guestpw1234", "slp", r => login = r);
			RunUntil(() => login != null);
			Assert.True(login.Success());
			OptionalXml();
			SystemGlobal.preLoadSceneName = "OBBEVO_SplashScene";

			PritevioPlatform.GetFlowController().NextFlow(FlowName.account_info);
			RunUntil(() => Shown(Object.FindObjectOfType<ModalAttendance>()));
			Platform.Click(Object.FindObjectOfType<ModalAttendance>().transform.Find("BtnClose").gameObject);
		}

		static PopupWebViewEvent EventPopup()
		{
			return (PopupWebViewEvent)PritevioPlatform.GetPopupManager().PickIndexKeyPopup("Popup_WebViewEventPopup");
		}

		// After attendance the CDN's event popup shows its fetched image and its two buttons; the event button
		// closes it and opens the shop page it names.
		[Fact]
		public void TheEventPopupShowsAfterAttendanceAndItsEventButtonOpensTheShop()
		{
			FirstLanding();
			RunUntil(() => Shown(EventPopup()) && EventPopup().uITexture.mainTexture != null);

			PopupWebViewEvent popup = EventPopup();
			Assert.Equal("popup_event_en", popup.uITexture.mainTexture.name);
			Assert.Equal("Cancel", popup.buttonTextUIlabelBundle[0].text);
			Assert.Equal("Get a pass", popup.buttonTextUIlabelBundle[1].text);

			Platform.Click(popup.buttonGobBundle[1]);
			RunUntil(() => Shown(Object.FindObjectOfType<PageModalShop1>()));

			Assert.False(Shown(popup));
			Assert.True(Shown(Object.FindObjectOfType<PageModalShop1>()));
		}

		// The popup is only for a child who has not played yet (check_playgame="0"): once a game was played the
		// flow passes on to the recommendation and the promotion without it.
		[Fact]
		public void AChildWhoHasPlayedGetsNoEventPopup()
		{
			Build();
			OptionalXml();
			Stage.Land();
			PlayerPrefs.SetInt("CHECK_PLAY_GAME", 1);

			new WebEventPopupFlow().FlowStart();
			EngineLoop.Run(1f);

			Assert.False(Shown(EventPopup()));
			Assert.Equal(FlowName.promotion_popup, FlowController.currentFlowName);
		}

		// On the first landing from the splash the sale popup of this app shows with its image and purchase button;
		// closing it leaves the sale notice at the bottom and the start ends in the main scene; the notice opens the popup again.
		[Fact]
		public void TheSalePopupShowsOnTheFirstLandingAndLeavesItsNoticeWhichOpensItAgain()
		{
			FirstLanding();
			RunUntil(() => Shown(EventPopup()) && EventPopup().uITexture.mainTexture != null);
			Platform.Click(EventPopup().buttonGobBundle[0]);
			RunUntil(() => PromotionController.instance != null && Shown(PromotionController.instance.popupPromotion));

			PopupPromotion popup = PromotionController.instance.popupPromotion;
			RunUntil(() => popup.appTexture.mainTexture != null);
			Assert.Equal("1month_sale_popup_en", popup.appTexture.mainTexture.name);
			Assert.Equal("Get a pass", popup.buttonLabel.text);

			Platform.Click(popup.transform.Find("BtnClose").gameObject);
			PopupPromotionNotice notice = PromotionController.instance.popupPromotionNotice;
			RunUntil(() => Shown(notice) && notice.closeBtn.activeSelf);

			Assert.False(Shown(popup));
			Assert.Equal("1month_sale_notice_en", notice.noticeTexture.mainTexture.name);
			Assert.Equal("1month_sale_promotion", PritevioPlatform.GetCheckOpenPromotionNotice().promotionId);
			Assert.False(SystemGlobal.firstMainLanding);

			Platform.Click(notice.noticeTexture.gameObject);
			EngineLoop.Run(0.5f);
			Assert.True(Shown(popup));
		}

		// The bottom notice of the sale opens on its own too, when the sale popup was not shown first.
		[Fact]
		public void TheSaleNoticeOpensWithoutTheSalePopupShownFirst()
		{
			Build();
			OptionalXml();
			Stage.Land();

			PromotionController.instance.OpenPromotionNotice();
			PopupPromotionNotice notice = PromotionController.instance.popupPromotionNotice;
			RunUntil(() => Shown(notice) && notice.noticeTexture.mainTexture != null);

			Assert.Equal("1month_sale_notice_en", notice.noticeTexture.mainTexture.name);
		}

		// With the event list of the optional XML, during the sale the shop shows the event shop with the fetched banner,
		// and the banner opens the sale popup.
		[Fact]
		public void TheShopShowsTheSaleBannerWhichOpensTheSalePopup()
		{
			Build();
			OptionalXml();
			Stage.Land();

			PritevioPlatform.GetPageSelector().GotoPage("shop");
			PageModalShop1 shop = null;
			RunUntil(() => Shown(shop = Object.FindObjectOfType<PageModalShop1>()) && shop.bannerTexture.mainTexture != null);

			Assert.Equal("event_shop_1_en", shop.bannerTexture.mainTexture.name);
			Assert.True(ShopEventController.Instance.IsEventPeriod);

			Platform.Click(shop.bannerTexture.gameObject);
			EngineLoop.Run(0.5f);
			Assert.True(Shown(PromotionController.instance.popupPromotion));
			Assert.Equal("Get a pass", PromotionController.instance.popupPromotion.buttonLabel.text);
		}
	}
}
