// Stand-in for the Input.Touches gesture plug-in (IT_Gesture / SwipeInfo): watches the mouse through Input each
// Update; a press released at least minSwipeDistance pixels away raises onSwipeEndE with that swipe.
using UnityEngine;

public class SwipeInfo
{
	public Vector2 direction;   // end point - start point, in pixels
}

public class IT_Gesture : MonoBehaviour
{
	public delegate void SwipeEndHandler(SwipeInfo sw);
	public static event SwipeEndHandler onSwipeEndE;

	public float minSwipeDistance = 15f;

	bool pressed;
	Vector2 start;

	// Stand-in only.
	public static void ResetForTest() { onSwipeEndE = null; }

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			start = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		if (pressed && Input.GetMouseButtonUp(0))
		{
			pressed = false;
			var sw = new SwipeInfo { direction = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - start };
			if (sw.direction.magnitude < minSwipeDistance) return;
			if (onSwipeEndE != null) onSwipeEndE(sw);
		}
	}
}
