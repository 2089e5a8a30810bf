// Stand-in for the ObveZa Google Play billing plug-in. The store connects, but every purchase
// answers unpaid; only a test's own call sets Paid, and then the purchase succeeds.
using System;

namespace ObveZa.Android.Billing
{
	public class GooglePurchase
	{
		public string productId;
		public string orderId;
	}

	public static class BillingManager
	{
		public static bool Paid;
		static int orders;

		public static void Initialize(string publicKey, Action success, Action failure)
		{
			success();
		}

		public static void PurchaseProduct(string productId, Action<GooglePurchase> success, Action failure)
		{
			if (!Paid)
			{
				failure();
				return;
			}
			orders++;
			success(new GooglePurchase { productId = productId, orderId = "order-" + orders });
		}
	}
}
