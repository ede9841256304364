// Stand-in for the Input.Touches gesture plug-in (IT_Gesture / SwipeInfo): watches the mouse through Input each
// Update; a press released at least minSwipeDistance pixels away raises onSwipeEndE with that swipe.
using UnityEngine;

public class SwipeInfo
{
	public Vector2 startPoint, endPoint;
	public Vector2 direction;   // endPoint - startPoint, in pixels
	public float angle;         // of direction, degrees 0-360 counter-clockwise from +x
	public float duration;      // seconds
	public float speed;         // pixels a second
	public int index;
	public bool isMouse = true;
}

public class IT_Gesture : MonoBehaviour
{
	public delegate void SwipeEndHandler(SwipeInfo sw);
	public static event SwipeEndHandler onSwipeEndE;

	public float minSwipeDistance = 15f;

	bool pressed;
	Vector2 start;
	float startTime;

	// Stand-in only.
	public static void ResetForTest() { onSwipeEndE = null; }

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			start = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			startTime = Time.time;
		}
		if (pressed && Input.GetMouseButtonUp(0))
		{
			pressed = false;
			Vector2 end = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			float dx = end.x - start.x, dy = end.y - start.y;
			float dist = Mathf.Sqrt(dx * dx + dy * dy);
			if (dist < minSwipeDistance) return;
			float a = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
			float t = Time.time - startTime;
			var sw = new SwipeInfo { startPoint = start, endPoint = end, direction = new Vector2(dx, dy),
				angle = a < 0f ? a + 360f : a, duration = t, speed = t > 0f ? dist / t : 0f };
			if (onSwipeEndE != null) onSwipeEndE(sw);
		}
	}
}
