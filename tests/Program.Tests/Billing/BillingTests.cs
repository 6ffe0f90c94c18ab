using Ralnerel.Billing;
using UnityEngine;
using Xunit;

namespace Program.Tests.Billing
{
	[Collection("engine")]
	public class BillingTests : EngineTest
	{
		[Fact]
		public void GooglePurchaseEndsUnpaidThroughTheFailureCallback()
		{
			GoogleBilling.Init();
			bool? paid = null;
			string receipt = "unset";
			GoogleBilling.Purchase("pass_1month", (success, r) => { paid = success; receipt = r; });
			EngineLoop.RunFrames(3);

			Assert.False(paid);
			Assert.Null(receipt);
		}
	}
}
