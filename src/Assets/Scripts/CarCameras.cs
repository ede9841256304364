using UnityEngine;

// The follow camera: behind the target at distance and height, looking down by pitchAngle.
public class CarCameras : MonoBehaviour {

	public Transform target;
	public float distance = 13.33f;
	public float height = 6.5f;
	public float pitchAngle = -4.93f;
	public bool stopCameraUpdate;
	public bool startUpdatingCamera = true;

	void Start () {
		if (target == null) {
			target = GameManager.gameManager.myCar.transform;
		}
	}

	void LateUpdate () {
		if (target == null || stopCameraUpdate || !startUpdatingCamera) {
			return;
		}
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target.position);
		transform.Rotate (pitchAngle, 0, 0);
	}
}
