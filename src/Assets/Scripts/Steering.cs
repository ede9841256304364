using UnityEngine;

// The on-screen steering wheel: a drag that starts on the wheel turns it; released, it turns back to 0.
public class Steering : MonoBehaviour {

	public float radius = 150f;
	public float maximumSteeringAngle = 450f;
	public float wheelReleasedSpeed = 600f;

	float wheelAngle;
	float lastPointerAngle;
	bool dragging;

	public float GetAngle () {
		return wheelAngle;
	}

	void Update () {
		Vector2 fromCenter = (Vector2)Input.mousePosition - (Vector2)transform.position;
		if (Input.GetMouseButtonDown (0) && fromCenter.magnitude <= radius) {
			dragging = true;
			lastPointerAngle = PointerAngle (fromCenter);
		}
		if (dragging && Input.GetMouseButton (0)) {
			float pointerAngle = PointerAngle (fromCenter);
			wheelAngle = Mathf.Clamp (wheelAngle + Mathf.DeltaAngle (lastPointerAngle, pointerAngle), -maximumSteeringAngle, maximumSteeringAngle);
			lastPointerAngle = pointerAngle;
		} else {
			dragging = false;
			wheelAngle = Mathf.MoveTowards (wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
		}
		transform.localEulerAngles = new Vector3 (0, 0, -wheelAngle);
	}

	// clockwise from straight up, in degrees
	static float PointerAngle (Vector2 fromCenter) {
		return Mathf.Atan2 (fromCenter.x, fromCenter.y) * Mathf.Rad2Deg;
	}
}
