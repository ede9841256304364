/*
 * Turns the pedal and wheel inputs stored by the Car* methods into motion in Update. Speed along
 * the car's forward axis is braked, accelerated or left to roll, then clamped and written back as
 * the whole velocity, so the car never slides sideways. Collisions during play cost GameManager a
 * life and can end the level.
 */
using UnityEngine;

// The player's car: the pedals and the wheel drive its Rigidbody; a crash costs a life as a broken rule does.
public class VehicleControl : MonoBehaviour {

	public float acceleration = 6f;
	public float brakeDeceleration = 12f;
	public float rollingDeceleration = 1.5f;
	public float maxForwardSpeed = 25f;
	public float maxReverseSpeed = 6f;
	public float steeringRatio = 10f;
	public float maxWheelAngle = 35f;
	public float wheelBase = 2.6f;
	public GameObject leftBlinker;
	public GameObject rightBlinker;

	[HideInInspector]
	public float speed;

	float accelInput;
	float brakeInput;
	float wheelAngle;
	Rigidbody body;

	void Start () {
		body = GetComponent<Rigidbody> ();
		// Cleared at once, so only the first car started after the tunnel fade takes the carried
		// position, velocity and camera.
		if (GameConstants.constants.keepPlayerStats) {
			GameConstants.constants.keepPlayerStats = false;
			transform.position = GameConstants.constants.playerPos;
			transform.eulerAngles = GameConstants.constants.playerRot;
			body.velocity = GameConstants.constants.playerVelocity;
			Camera.main.transform.position = GameConstants.constants.cameraPos;
			Camera.main.transform.eulerAngles = GameConstants.constants.cameraRot;
		}
	}

	public void CarAccelForward (float value) {
		accelInput = value;
	}

	// brakes while rolling forward, reverses once stopped
	public void CarAccelBack (float value) {
		brakeInput = value;
	}

	public void CarSteer (float steeringWheelAngle) {
		// The wheel angle is scaled down by the ratio: a steering-wheel angle of 450 gives 45,
		// which is clamped to 35.
		wheelAngle = Mathf.Clamp (steeringWheelAngle / steeringRatio, -maxWheelAngle, maxWheelAngle);
	}

	void Update () {
		float dt = Time.deltaTime;
		float forwardSpeed = Vector3.Dot (body.velocity, transform.forward);
		if (brakeInput > 0 && forwardSpeed > 0.01f) {
			// Braking only slows forward motion and stops at 0. Below 0.01 the next branch
			// applies, where the brake alone drives the car backward.
			forwardSpeed = Mathf.MoveTowards (forwardSpeed, 0, brakeDeceleration * brakeInput * dt);
		} else if (accelInput > 0 || brakeInput > 0) {
			forwardSpeed += (accelInput - brakeInput) * acceleration * dt;
		} else {
			forwardSpeed = Mathf.MoveTowards (forwardSpeed, 0, rollingDeceleration * dt);
		}
		forwardSpeed = Mathf.Clamp (forwardSpeed, -maxReverseSpeed, maxForwardSpeed);

		// A bicycle model in radians per second. At speed 10 with a 35 degree wheel, 10 × 0.70 /
		// 2.6 ≈ 2.7 rad/s, about 154 degrees per second. Reversing turns the car the other way.
		float yawRate = forwardSpeed * Mathf.Tan (wheelAngle * Mathf.Deg2Rad) / wheelBase;
		transform.Rotate (0, yawRate * Mathf.Rad2Deg * dt, 0);
		body.velocity = transform.forward * forwardSpeed;
		// Multiplying by 3.6 converts metres per second to km/h, so the top speed of 25 reads 90.
		speed = body.velocity.magnitude * 3.6f;
	}

	public void StartLeftBlinker (bool on) {
		leftBlinker.SetActive (on);
		if (on) {
			rightBlinker.SetActive (false);
		}
	}

	public void StartRightBlinker (bool on) {
		rightBlinker.SetActive (on);
		if (on) {
			leftBlinker.SetActive (false);
		}
	}

	void OnCollisionEnter (Collision collision) {
		GameManager gm = GameManager.gameManager;
		if (GameConstants.ComboPurchased || gm.currentGameState != GameManager.AllGameStates.INGAME) {
			return;
		}
		if (collision.gameObject.GetComponent<SWS.minimalMove> () != null) {
			gm.gotHitwithAi = true;
		}
		UIManager.ui.HideNotificationPanel ();
		// Each hit takes one life. A hit at 1 life left makes 0 and, with revive off, loses the
		// level.
		gm.currentDamage--;
		GameConstants.citydamage++;
		UIManager.ui.UpdateDamage ();
		if (gm.currentDamage <= 0 && !GameConstants.isReviveOn) {
			gm.currentGameState = GameManager.AllGameStates.GAMELOSE;
		}
	}
}
