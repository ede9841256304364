/*
 * Drives the in-level HUD from GameManager.gameManager. The hearts, speed, stars and panels redraw
 * only when their methods are called, while LateUpdate watches a timed level's clock and the pedal
 * buttons pass straight through to GameManager. ui points at the newest instance, set in Awake, so
 * other scripts reach the HUD of the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;

// The in-level HUD and panels.
public class UIManager : MonoBehaviour {

	public static UIManager ui;
	public static string Android_URL = "https://play.google.com/store/apps/details?id=com.ralnovan.hsdt";
	public static int RetryCounter;

	public GameObject[] lives;
	public Text timer;
	public Text Timer_Text_bestbus;
	public Text distanceText;
	public Text speedText;
	public Steering steering;
	public RectTransform steeringWheel;
	public RectTransform pedals;
	public GameObject onScreenControls;

	public GameObject levelEndPanel;
	public GameObject[] stars;
	public Button nextButton;
	public GameObject fixingUpPanel;
	public GameObject revivePanel;
	public GameObject licensePanel;
	public GameObject noLicense;
	public Text Licence_condition;
	public GameObject Yoyo;
	public GameObject goodText;

	public GameObject notificationPanel;
	public Text notificationTitle;
	public Text notificationSubHeader;
	public Image notificationImage;

	[HideInInspector]
	public bool adWatched;
	[HideInInspector]
	public bool bGameWon;
	bool timerCounting;

	void Awake () {
		ui = this;
	}

	void Start () {
		// A saved "drive" of 2 means right-hand drive; any other value, including the default 1,
		// gives left-hand drive.
		GameManager.gameManager.currentDrive = PlayerPrefs.GetInt ("drive", 1) == 2 ? GameManager.allDrives.RIGHT_HAND : GameManager.allDrives.LEFT_HAND;
		UpdateDrive ();
	}

	// a timed level runs out when the time left, once counting, reaches 0
	void LateUpdate () {
		GameManager gm = GameManager.gameManager;
		if (!gm.hasTimer || GameManager.levelEnd || gm.currentGameState != GameManager.AllGameStates.INGAME) {
			return;
		}
		if (gm.timeRemaining > 0) {
			// timerCounting latches once the clock has been seen above 0. This way a level whose
			// time is still 0 at start does not time out before its clock is set.
			timerCounting = true;
		} else if (timerCounting) {
			gm.TimeUp ();
		}
	}

	public void Accelerator (float value) {
		GameManager.gameManager.Accelerate (value);
	}

	public void Brake (float value) {
		GameManager.gameManager.Brake (value);
	}

	// one heart for every two lives; a half heart for an odd one
	public void UpdateDamage () {
		for (int i = 0; i < lives.Length; i++) {
			// currentDamage counts lives left. With 3 lives and three hearts, the fills are 1, 0.5
			// and 0.
			lives [i].GetComponent<Image> ().fillAmount = Mathf.Clamp01 ((GameManager.gameManager.currentDamage - 2 * i) / 2f);
		}
	}

	// the steering wheel on the driving hand's side, the pedals on the other
	public void UpdateDrive () {
		float side = GameManager.gameManager.currentDrive == GameManager.allDrives.RIGHT_HAND ? 1 : -1;
		// Only the sign of x changes, keeping the distances laid out in the editor, so calling
		// this again gives the same layout.
		steeringWheel.anchoredPosition = new Vector2 (side * Mathf.Abs (steeringWheel.anchoredPosition.x), steeringWheel.anchoredPosition.y);
		pedals.anchoredPosition = new Vector2 (-side * Mathf.Abs (pedals.anchoredPosition.x), pedals.anchoredPosition.y);
	}

	public void UpdateSpeed (int speed) {
		speedText.text = speed.ToString ();
	}

	public void UpdateStars (int count) {
		for (int i = 0; i < stars.Length; i++) {
			// The first count stars show; a count of 0 or less shows none.
			stars [i].SetActive (i < count);
		}
	}

	public void ShowRevivePanel (bool show) {
		revivePanel.SetActive (show);
	}

	public void HideOnScreenUI () {
		onScreenControls.SetActive (false);
	}

	public void ShowGoodText () {
		goodText.SetActive (true);
	}

	public void HideGoodText () {
		goodText.SetActive (false);
	}

	public void HideNotificationPanel () {
		notificationPanel.SetActive (false);
	}
}
