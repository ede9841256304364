// The host's hands and physics: it presses what a player presses, and delivers the trigger messages that a
// physics engine would (the engine stand-in detects no collisions).
using System;
using UnityEngine;

public static class Host {

	public static void Launch () {
		EngineHost.LoadScene (0);
		EngineHost.Frame ();
	}

	public static void Wait (float seconds) {
		EngineHost.Step (seconds);
	}

	public static bool Until (Func<bool> done, float seconds = 30) {
		for (float t = 0; t < seconds && !done (); t += 0.02f) EngineHost.Frame ();
		return done ();
	}

	public static void Tap (Vector2 at) {
		Input.mousePosition = at;
		Input.SetMouseButton (0, true);
		EngineHost.Frame ();
		Input.SetMouseButton (0, false);
		EngineHost.Frame ();
	}

	public static Collider CarCollider { get { return GameManager.gameManager.myCar.GetComponentInChildren<Collider> (); } }

	// the car touches a trigger: OnTriggerEnter, OnTriggerStay or OnTriggerExit
	public static void Touch (Component trigger, string message = "OnTriggerEnter") {
		trigger.SendMessage (message, CarCollider);
	}

	// Drives to the spot with the pedals and the on-screen wheel, as a player does, and stops in it (a checkpoint
	// is driven through); the spot feels the car each frame that the car is inside it. Returns whether it took the car.
	public static bool ParkAt (MainParker spot, float seconds = 60) {
		VehicleControl car = GameManager.gameManager.myCar;
		Rigidbody body = car.GetComponent<Rigidbody> ();
		Vector2 wheel = UIManager.ui.steering.transform.position;
		float pointer = 0;
		Input.mousePosition = wheel + Vector2.up * 100;
		Input.SetMouseButton (0, true);
		EngineHost.Frame ();
		for (float t = 0; t < seconds && spot.enabled; t += 0.02f) {
			Vector3 to = spot.transform.position - car.transform.position;
			to.y = 0;
			float speed = Vector3.Dot (body.velocity, car.transform.forward);
			float angle = to.magnitude < 2 ? 0 : Mathf.Clamp (10 * Vector3.SignedAngle (car.transform.forward, to, Vector3.up), -170, 170);
			pointer += angle - UIManager.ui.steering.GetAngle ();
			Input.mousePosition = wheel + 100 * new Vector2 (Mathf.Sin (pointer * Mathf.Deg2Rad), Mathf.Cos (pointer * Mathf.Deg2Rad));
			bool stopHere = !spot.isCheckpoint && to.magnitude <= speed * speed / (2 * car.brakeDeceleration) + 0.3f;
			UIManager.ui.Accelerator (!stopHere && speed < 8 ? 1 : 0);
			UIManager.ui.Brake (stopHere && speed > 0.01f ? 1 : 0);
			EngineHost.Frame ();
			if (Vector3.Distance (spot.transform.position, car.transform.position) < 3) Touch (spot, "OnTriggerStay");
		}
		UIManager.ui.Accelerator (0);
		UIManager.ui.Brake (0);
		Input.SetMouseButton (0, false);
		EngineHost.Frame ();
		return !spot.enabled;
	}
}
