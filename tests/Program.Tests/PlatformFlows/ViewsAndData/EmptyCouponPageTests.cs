using UnityEngine;
using Xunit;

namespace Program.Tests.PlatformFlows.ViewsAndData
{
	using Platform = Program.Tests.PlatformFlows.Managers.Platform;

	/// <summary>With no coupon the page shows its empty view, whose button adds one.</summary>
	[Collection("engine")]
	public class EmptyCouponPageTests : EngineTest
	{
		[Fact]
		public void TheEmptyCouponPageOpensTheAddCouponPopup()
		{
			using (new Program.Tests.Platform.TestBackend((path, form) => path == "/slp.coupon.myCouponList" ? "{\"res\":\"0\",\"myCouponList\":[]}" : null))
			{
				Platform.Build();
				Platform.Tables();
				Platform.Login();
				PageModalShop1 shop = Platform.Bundle(TypePopupBundleSetup.PageModal, "PageModal", "PageModal_Shop").GetComponentInChildren<PageModalShop1>(true);
				shop.OpenCouponPage();
				Platform.RunUntil(() => Object.FindObjectOfType(typeof(PageCoupon)) != null && ((PageCoupon)Object.FindObjectOfType(typeof(PageCoupon))).emptyData.activeInHierarchy);

				PageCoupon page = (PageCoupon)Object.FindObjectOfType(typeof(PageCoupon));
				Platform.Click(page.emptyData.transform.Find("BtnAddCoupon").gameObject);
				EngineLoop.RunFrames(2);

				PopupInputCoupon popup = (PopupInputCoupon)Object.FindObjectOfType(typeof(PopupInputCoupon));
				Assert.True(popup != null && popup.gameObject.activeInHierarchy);
			}
		}
	}
}
