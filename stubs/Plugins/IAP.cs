// Stand-in for the Prime31 combo IAP plug-in (Google Play billing): purchases answer unpaid and a restore reports
// no product, unless a test has called MarkPaidForTest / MarkOwnedForTest. Completions run at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId, title, price, description, currencySymbol, currencyCode;
		public override string ToString() { return productId + " " + price; }
	}

	public static class IAP
	{
		// Stand-in only: what was asked of the store, and what the store knows.
		public static string PublicKey;
		public static readonly List<string> PurchaseAttempts = new List<string>();
		public static int RestoreCalls;
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>(); // sku -> price text
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly HashSet<string> owned = new HashSet<string>();

		// The next purchase of productId succeeds (and then it is owned).
		public static void MarkPaidForTest(string productId) { paid.Add(productId); }
		// restoreCompletedTransactions reports productId.
		public static void MarkOwnedForTest(string productId) { owned.Add(productId); }
		public static bool IsOwned(string productId) { return owned.Contains(productId); }

		public static void ResetForTest()
		{
			PublicKey = null; PurchaseAttempts.Clear(); RestoreCalls = 0; Prices.Clear(); paid.Clear(); owned.Clear();
		}

		public static void init(string androidPublicKey)
		{
			PublicKey = androidPublicKey;
			Debug.Log("[IAP] init");
		}

		// Answers one product per Android SKU, priced from Prices (default "$0.99").
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			var list = new List<IAPProduct>();
			foreach (string sku in androidSkus ?? new string[0])
			{
				string price;
				if (!Prices.TryGetValue(sku, out price)) price = "$0.99";
				list.Add(new IAPProduct { productId = sku, title = sku, description = sku, price = price, currencySymbol = "$", currencyCode = "USD" });
			}
			if (completionHandler != null) completionHandler(list);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			PurchaseAttempts.Add(productId);
			bool ok = paid.Remove(productId);
			if (ok) owned.Add(productId);
			string error = ok ? null : "Purchase canceled (stand-in: unpaid)";
			Debug.Log("[IAP] purchase " + productId + ": " + (ok ? "paid" : error));
			if (completionHandler != null) completionHandler(ok, error);
		}

		public static void restoreCompletedTransactions(Action<string> completionHandler)
		{
			RestoreCalls++;
			Debug.Log("[IAP] restore: " + owned.Count + " product(s)");
			foreach (string id in new List<string>(owned))
				if (completionHandler != null) completionHandler(id);
		}
	}
}
