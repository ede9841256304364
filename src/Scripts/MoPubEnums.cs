/*
 * Declares MoPub ad screen positions and location-awareness levels as explicit integers.
 */
using UnityEngine;

public enum MoPubAdPosition {
	TopLeft = 0,
	TopCenter = 1,
	TopRight = 2,
	Centered = 3,
	BottomLeft = 4,
	BottomCenter = 5,
	BottomRight = 6
}

public enum MoPubLocationAwareness {
	TRUNCATED = 0,
	DISABLED = 1,
	NORMAL = 2
}
