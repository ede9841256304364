using UnityEngine;

// Marks the in-level promo image, which the level end hides.
public class PromoImageHead : MonoBehaviour {
}
