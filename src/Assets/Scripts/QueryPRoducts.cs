using Prime31;
using UnityEngine;

// The store prices shown in the garage: asked of the store when the menu loads; the prices below show until it answers.
public class QueryPRoducts : MonoBehaviour {
	// pink Lamborghini, Porsche, pickup truck, Cadillac, Mercedes (GameConstants.purchaseIds 1, 2, 3, 5, 6)
	public static string[] DynamicPrices = { "$1.99", "$1.99", "$1.99", "$1.99", "$1.99" };
	static readonly int[] cars = { 1, 2, 3, 5, 6 };

	void Start () {
		IAP.requestProductData (null, GameConstants.purchaseIds, products => {
			foreach (IAPProduct product in products) {
				int id = System.Array.IndexOf (GameConstants.purchaseIds, product.productId);
				GameConstants.DynamicPrices [id] = product.price;
				int car = System.Array.IndexOf (cars, id);
				if (car >= 0)
					DynamicPrices [car] = product.price;
			}
		});
	}
}
