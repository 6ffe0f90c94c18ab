using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.Managers
{
	[Collection("engine")]
	public class CouponTests : EngineTest
	{
		const string CouponList = "{\"res\":\"0\",\"myCouponList\":[{\"coupon_title\":\"Spring\",\"app_id\":\"1000000001\",\"product_id\":\"none\",\"skin_id\":\"pass\",\"start_date\":\"2024-01-01\",\"end_date\":\"2099-12-31\",\"reg_date\":\"2024-01-01\",\"coupon_code\":\"ABCD1234EFGH5678\"}]}";
		const string PermissionReply = "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[]}";

		readonly Requests requests = new Requests();
		string couponUseRes = "0";

		string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/slp.coupon.myCouponList": return CouponList;
				case "/slp.coupon.use": return "{\"res\":\"" + couponUseRes + "\",\"RES\":\"" + couponUseRes + "\"}";
				case "/sen/episode/permlistNew": return PermissionReply;
				case "/slp.get.buy.history": return "{\"res\":\"0\",\"buy_list\":[]}";
				case "/slp.coupon.myCouponUseHistory": return "{\"res\":\"0\",\"myCouponUseHistory\":[]}";
			}
			return null;
		}

		// The shop's coupon button asks for the account's coupons and shows them as cards on the coupon page.
		[Fact]
		public void CouponButtonShowsTheAccountsCouponsOnTheCouponPage()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Tables();
				Platform.Login();
				PageModalShop1 shop = Platform.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "PageModal_Shop").GetComponentInChildren<PageModalShop1>(true);

				shop.OpenCouponPage();
				Platform.RunUntil(() => Object.FindObjectOfType(typeof(PageCoupon)) != null && ((PageCoupon)Object.FindObjectOfType(typeof(PageCoupon))).gameObject.activeInHierarchy);
				EngineLoop.RunFrames(2);

				Assert.Equal("acc7", requests.Last("/slp.coupon.myCouponList")["account_id"]);
				PageCoupon page = (PageCoupon)Object.FindObjectOfType(typeof(PageCoupon));
				Assert.False(page.emptyData.activeSelf);
				CouponCardUI card = page.wrap.transform.GetChild(0).GetComponent<CouponCardUI>();
				Assert.True(card.gameObject.activeSelf);
				Assert.Equal("c_pass_title", card.textUILabelArr[1].text);
				Assert.Equal("2099-12-31", card.textUILabelArr[3].text);
			}
		}

		// Logs in, opens the coupon popup and types the code into it.
		PopupInputCoupon TypeCode(string code)
		{
			Platform.Build();
			Platform.Tables();
			Platform.Login();
			PopupInputCoupon popup = (PopupInputCoupon)PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController().Show("Popup_AddCoupon", false);
			popup.RefreshView();
			popup.inputCouponNumber.value = code;
			popup.inputCouponNumber.Submit();
			return popup;
		}

		// A typed 16-character code is sent to slp.coupon.use; on success permissions, buy history and the
		// coupon list are fetched again and the "registered" alert is shown.
		[Fact]
		public void RegisteredCodeIsSentAndRefreshesPermissionsHistoryAndCoupons()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				PopupInputCoupon popup = TypeCode("abcd1234efgh5678");
				Assert.Equal("ABCD-1234-EFGH-5678", popup.inputCouponNumber.value);

				Platform.Click(popup.btnOk.gameObject);
				Platform.RunUntil(() => Platform.Alert() != null);

				Assert.Equal("ABCD1234EFGH5678", requests.Last("/slp.coupon.use")["coupon_code"]);
				Assert.Equal(new[] { "/slp.coupon.use", "/sen/episode/permlistNew", "/slp.get.buy.history", "/slp.coupon.myCouponList" }, requests.Paths().ToArray());
				Assert.Equal("c_alert_enrollfinish", Platform.Alert());
			}
		}

		// The coupon use history is asked for with the logged-in account's id and token.
		[Fact]
		public void CouponUseHistoryIsAskedWithTheAccountIdAndToken()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				Platform.Build();
				Platform.Tables();
				Platform.Login();
				ApiResultData result = null;
				PritevioPlatform.PostRequest(new ApiRequestMyCouponUseHistory(r => result = r));
				Platform.RunUntil(() => result != null);

				Dictionary<string, string> form = requests.Last("/slp.coupon.myCouponUseHistory");
				Assert.Equal("acc7", form.GetValueOrDefault("account_id"));
				Assert.Equal("tok7", form.GetValueOrDefault("access_token"));
			}
		}

		// AllClose empties the stacked popups and hides each one, without closing it again through the controller.
		[Fact]
		public void AllCloseHidesEveryStackedPopup()
		{
			Platform.Build();
			Platform.MainScene();
			RalnerelPopupController popups = PritevioPlatform.GetRalnerelPopupManager().GetRalnerelPopupController();
			RalnerelPopupUIView input = popups.Show("Popup_AddCoupon", true);
			RalnerelPopupUIView info = popups.Show("Popup_CouponInfo", true);
			EngineLoop.Run(1f);
			Assert.Equal(2, popups.GetPopupCount());

			popups.AllClose();
			EngineLoop.Run(1f);

			Assert.Equal(0, popups.GetPopupCount());
			Assert.False(input.gameObject.activeSelf);
			Assert.False(info.gameObject.activeSelf);
			Assert.False(popups.transform.FindChild("DimBlock").gameObject.activeSelf);
		}

		// A code longer than 16 characters keeps the button off and is not sent.
		[Fact]
		public void OverLongCodeIsNotSent()
		{
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				PopupInputCoupon popup = TypeCode("ABCD1234EFGH56789");

				Platform.Click(popup.btnOk.gameObject);
				EngineLoop.RunFrames(5);

				Assert.DoesNotContain("/slp.coupon.use", requests.Paths());
			}
		}

		[Fact]
		public void RefusedCodeShowsTheNotUsableAlertAndRefreshesNothing()
		{
			couponUseRes = "-1";
			using (new Program.Tests.Platform.TestBackend(requests.Recording(Reply)))
			{
				PopupInputCoupon popup = TypeCode("ABCD1234EFGH5678");

				Platform.Click(popup.btnOk.gameObject);
				Platform.RunUntil(() => Platform.Alert() != null);

				Assert.Equal(new[] { "/slp.coupon.use" }, requests.Paths().ToArray());
				Assert.Equal("c_alert_notuse", Platform.Alert());
			}
		}
	}
}
