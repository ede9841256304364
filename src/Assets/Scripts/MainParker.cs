using UnityEngine;

// A parking spot or checkpoint of GameManager.allParkings: the car inside it parks there (GameManager.Parked
// takes it in order, when the car stands still or, for a checkpoint, as it passes).
public class MainParker : MonoBehaviour {

	public bool isCheckpoint;
	public string message = string.Empty;
	public GameObject refrence_for_compass;
	public bool showReversePointer;

	void OnTriggerEnter (Collider col) {
		OnTriggerStay (col);
	}

	void OnTriggerStay (Collider col) {
		if (!enabled || col.tag != "Car") {
			return;
		}
		GameManager.gameManager.Parked (System.Array.IndexOf (GameManager.gameManager.allParkings, this), message, isCheckpoint);
		if (isCheckpoint && !enabled) {
			GameConstants.checkpointsGain++;
		}
	}
}
