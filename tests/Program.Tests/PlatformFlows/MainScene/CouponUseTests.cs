using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests.PlatformFlows.MainScene
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;
	using Requests = Program.Tests.PlatformFlows.Managers.Requests;
	using TestBackend = Program.Tests.Platform.TestBackend;

	[Collection("engine")]
	public class CouponUseTests : MainSceneTest
	{
		const string CouponList = "{\"res\":\"0\",\"myCouponList\":[{\"coupon_title\":\"Spring\",\"app_id\":\"1000000001\",\"product_id\":\"none\",\"skin_id\":\"pass\",\"start_date\":\"2024-01-01\",\"end_date\":\"2099-12-31\",\"reg_date\":\"2024-01-01\",\"coupon_code\":\"ABCD1234EFGH5678\"}]}";

		readonly Requests requests = new Requests();

		string Reply(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/slp.coupon.myCouponList": return CouponList;
				case "/slp.coupon.use": return "{\"res\":\"0\",\"RES\":\"0\"}";
				case "/sen/episode/permlistNew": return "{\"res\":\"0\",\"local_date\":\"2024-03-01 10:00:00\",\"level\":[]}";
				case "/slp.get.buy.history": return "{\"res\":\"0\",\"buy_list\":[]}";
			}
			return null;
		}

		/// <summary>The coupon page of the main scene's shop, opened on the account's coupons; returns the first card.</summary>
		static CouponCardUI FirstCard()
		{
			PritevioPlatform.GetPageSelector().GotoPage("shop");
			EngineLoop.Run(1f);
			Object.FindObjectOfType<PageModalShop1>().OpenCouponPage();
			Platform.RunUntil(() => Object.FindObjectOfType<PageCoupon>() != null && Object.FindObjectOfType<PageCoupon>().gameObject.activeInHierarchy);
			EngineLoop.RunFrames(2);
			return Object.FindObjectOfType<PageCoupon>().wrap.transform.GetChild(0).GetComponent<CouponCardUI>();
		}

		// A member uses a held pass coupon of this app from its card: the code goes to slp.coupon.use, then
		// permissions, buy history and the coupon list are fetched again and the "registered" alert is shown.
		[Fact]
		public void HeldCouponIsUsedAndRefreshesPermissionsHistoryAndCoupons()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				Stage.Build();
				Platform.Login();
				Stage.Land();
				CouponCardUI card = FirstCard();

				card.OnClickOpenDetailCoupon();
				EngineLoop.RunFrames(2);
				Object.FindObjectOfType<PopupInfoCoupon>().OnClickOkButton();
				Platform.RunUntil(() => Platform.Alert() != null);

				Assert.Equal("ABCD1234EFGH5678", requests.Last("/slp.coupon.use")["coupon_code"]);
				List<string> paths = requests.Paths();
				Assert.Equal(new[] { "/slp.coupon.use", "/sen/episode/permlistNew", "/slp.get.buy.history", "/slp.coupon.myCouponList" }, paths.GetRange(paths.Count - 4, 4).ToArray());
				Assert.Equal("c_alert_enrollfinish", Platform.Alert());
			}
		}

		// Guest restriction: a guest is asked to join first and the coupon is not used.
		[Fact]
		public void GuestIsAskedToJoinAndTheCouponIsNotUsed()
		{
			using (new TestBackend(requests.Recording(Reply)))
			{
				Stage.Build();
				PritevioPlatform.GetAccountManager().SetAccountLoginPlayerPref("udid1" + ConstAccountInfo.UDID_EMAIL, "pw", "slp", "acc7", "tok7");
				Stage.Land();
				CouponCardUI card = FirstCard();

				card.OnClickOpenDetailCoupon();
				EngineLoop.RunFrames(2);
				Object.FindObjectOfType<PopupInfoCoupon>().OnClickOkButton();
				EngineLoop.RunFrames(5);

				Assert.DoesNotContain("/slp.coupon.use", requests.Paths());
				Assert.Equal("c_alert_joinfirst", Platform.Alert());
			}
		}
	}
}
