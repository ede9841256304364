using UnityEngine;

// The store prices shown in the garage: pink Lamborghini, Porsche, pickup truck, Cadillac, Mercedes.
public class QueryPRoducts : MonoBehaviour {
	public static string[] DynamicPrices = { "$1.99", "$1.99", "$1.99", "$1.99", "$1.99" };
}
