// Stand-in for the app store's in-app billing, which PurchaseManager calls. It answers unpaid: a
// purchase fails, a restore gives nothing back and no product is owned.
using System;

namespace Billing
{
	public static class AppStore
	{
		public static void Initialise(Action<bool> readyCallback) { readyCallback(true); }

		public static void Purchase(string productId, Action<string, bool, string> resultCallback)
		{
			Console.WriteLine("Store: " + productId + " not paid");
			resultCallback(productId, false, "The purchase was not completed.");
		}

		public static void RestorePurchases(Action<string> restoredCallback)
		{
			Console.WriteLine("Store: no purchases to restore");
		}

		public static bool IsOwned(string productId) { return false; }
	}
}
