/*
 * Each frame, turns this arrow, placed at a fixed local offset and scale, toward the current
 * parking spot while keeping only its yaw. When a distance label is assigned, it also stores the
 * car-to-spot distance and clears the UI distance text.
 */
using UnityEngine;

public class Compass : MonoBehaviour {

	public Transform target;
	Vector3 t;
	public CarCameras cam;

	public UnityEngine.UI.Text distance;
	float _distance = 0;

	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3(0, 0.5f, 1.885f);
		transform.localScale = Vector3.one * 1.5f;
	}

	void Update () {
		Transform spot = GameManager.gameManager.currentParkingspot.transform; 

		// The aim point rises by a tenth of the last measured distance: at 30 units away it aims 3
		// units above the spot.
		Vector3 nextPosition =  new  Vector3(spot.position.x, spot.position.y + _distance/10, spot.position.z);
		transform.LookAt(nextPosition);
		Vector3 pos = spot.position;
		pos.y=transform.position.y;
		Quaternion rotation = Quaternion.LookRotation(pos - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation,  5*Time.deltaTime);
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y,0);

		if(distance != null)
		{
			_distance = Vector3.Distance( GameManager.gameManager.myCar.transform.position,  GameManager.gameManager.currentParkingspot.transform.position);
			if(UIManager.ui.distanceText!=null)
				UIManager.ui.distanceText.text = string.Empty;
		}
	}
}
