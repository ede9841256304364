// Stand-in for the Prime31 combo IAP plug-in (Google Play billing): the store's catalogue answers product requests;
// purchases answer unpaid and a restore reports no product, unless a test has called MarkPaidForTest /
// MarkOwnedForTest. Completions run at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId, price;
	}

	public static class IAP
	{
		// Stand-in only: the store's catalogue (sku -> price), what was asked of the store, and what it knows.
		static readonly Dictionary<string, string> catalogue = new Dictionary<string, string>
		{
			{ "com.ralnovan.hsdt.beetle", "$0.99" }, { "com.ralnovan.hsdt.pinklambo", "$2.49" },
			{ "com.ralnovan.hsdt.porsche", "$1.49" }, { "com.ralnovan.hsdt.pickup", "$1.49" },
			{ "com.ralnovan.hsdt.combo", "$3.99" }, { "com.ralnovan.hsdt.cadillac", "$2.49" },
			{ "com.ralnovan.hsdt.mercedes", "$2.99" },
		};
		public static readonly List<string> PurchaseAttempts = new List<string>();
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly HashSet<string> owned = new HashSet<string>();

		// The next purchase of productId succeeds (and then it is owned).
		public static void MarkPaidForTest(string productId) { paid.Add(productId); }
		// restoreCompletedTransactions reports productId.
		public static void MarkOwnedForTest(string productId) { owned.Add(productId); }

		public static void ResetForTest()
		{
			PurchaseAttempts.Clear(); paid.Clear(); owned.Clear();
		}

		// Answers the catalogue's product for each Android SKU that it lists; an unknown SKU is left out.
		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			var list = new List<IAPProduct>();
			foreach (string sku in androidSkus)
			{
				string price;
				if (catalogue.TryGetValue(sku, out price)) list.Add(new IAPProduct { productId = sku, price = price });
			}
			Debug.Log("[IAP] requestProductData: " + list.Count + " product(s)");
			completionHandler(list);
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
			Debug.Log("[IAP] restore: " + owned.Count + " product(s)");
			foreach (string id in new List<string>(owned))
				if (completionHandler != null) completionHandler(id);
		}
	}
}
