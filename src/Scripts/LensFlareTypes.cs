/*
 * Lists lens flare modes; the values are explicit, so Flare is 2 and Bloom 1.
 */
using UnityEngine;

public enum LensFlareTypes {
	BloomAndFlare = 0,
	Flare = 2,
	Bloom = 1
}
