/*
 * Keeps settings and progress for the whole run. The first instance survives scene loads and later
 * copies destroy their GameObject, so one set of fields serves every scene. Star counts are not
 * cached: each chapter query sums the per-level PlayerPrefs records when it is called. Update only
 * latches adCanBeShowed. ShowNotification and InitSupersonic need UIManager.ui,
 * CarAndLevelUnlockManager.instance and AdsCustom.ads to be set already.
 */
using UnityEngine;
using Prime31;

// The game's persistent state: chapters, stars, unlock thresholds (YoyoImageCache overrides them), ads and purchases.
public class GameConstants : MonoBehaviour {

	public enum Modes { Licence_test, Parking_garage, basement, Car_test, City_test, Rain, Snow, Road_Signs, Best_Bus }
	public enum Scenes { MAIN_MENU, MODE_SELECT, LEVEL_SELECT, CAR_SELECT }
	public enum Scenario { Day, Night }

	/// <summary>
	/// Set by the first Awake. gameplayCount goes through it, so reading or writing that property
	/// before then throws NullReferenceException.
	/// </summary>
	public static GameConstants constants;

	public Modes currentMode;
	public Scenes currentScene;
	public Scenario currentScenario;
	public FreeMode.modes freeMode = FreeMode.modes.none;

	// per level number: the environment pattern (0 basement, 1-3 license1-3) and night levels, as on the level buttons
	public int[] levelPatterns = new int[141];
	/// <summary>
	/// Both arrays have 141 entries, so level numbers 1..140 index them directly. patternNumber and
	/// isNight throw IndexOutOfRangeException outside 0..140.
	/// </summary>
	public bool[] nightLevels = new bool[141];

	public string BannerID = "banner-ad-unit";
	public string ExitBannerID = "exit-banner-ad-unit";
	public string InterstitialID = "interstitial-ad-unit";
	public string SupersonicAppKey = "supersonic-app-key";

	public int[] healths = { 2, 3, 3, 3, 5, 2, 5, 4, 4, 3, 5 };
	public int[] speeds = { 2, 3, 3, 3, 5, 2, 5, 4, 3, 4, 5 };

	// interstitials: adCanBeShowed turns true once interstitialTime seconds have passed since splitTime
	public bool adCanBeShowed;
	public bool adCanBeRequested = true;
	public float splitTime;
	public int interstitialTime = 60;
	public int isReviveOnFromServer;

	// games started, in all (gameplayCount is the same count; gamesPlayed counts those since the last interstitial)
	public int _gamePlayCount;

	// the player's car and camera carried through the tunnel fade (SeamlessLevelManager)
	public bool keepPlayerStats;
	/// <summary>
	/// VehicleControl.Start applies these once and clears keepPlayerStats. The rotations are Euler
	/// angles in degrees, written straight to eulerAngles.
	/// </summary>
	public Vector3 playerPos;
	public Vector3 playerRot;
	public Vector3 playerVelocity;
	public Vector3 cameraPos;
	public Vector3 cameraRot;

	public static string fromScreen = "";
	public static int themeNumber;
	public static int lastPlayedLevel;
	public static int totalStars;
	public static string curentmode = "";
	public static bool homeFromLevelEnd;
	public static bool ComboPurchased;
	public static bool isAndroidPhone = true;
	public static float tiltSensitivity = 400f;
	public static int money;
	public static int Coins;
	public static int popupNumber;

	public static int checkpointsGain;
	/// <summary>
	/// citydamage rises by one on each collision that VehicleControl counts, and nothing here
	/// resets it.
	/// </summary>
	public static int citydamage;
	public static int signaldemage;
	public static int gamesPlayed;
	public static int gameplayCount {
		get { return constants._gamePlayCount; }
		// Setting the count also adds the difference to gamesPlayed. With _gamePlayCount 5 and
		// gamesPlayed 2, setting 6 leaves gamesPlayed at 3 and _gamePlayCount at 6. Resetting
		// gamesPlayed alone therefore restarts the since-last-interstitial count without touching
		// the total.
		set { gamesPlayed += value - constants._gamePlayCount; constants._gamePlayCount = value; }
	}
	public static int InterstitFreq = 3;
	public static bool completed_first_2_levels_without_losing;
	public static int completed_5_levels_without_losing;

	public static bool isReviveOn;
	public static bool isReviveOnFromBack = true;
	public static int Revives = 1;

	public static bool isPinkLamborghiniPurchased;
	public static bool isPinkLamborghiniPurchasable = true;
	public static bool isPorschePurchasable = true;
	public static bool isMiniTruckPurchasable = true;
	public static string feedback_string = "";
	public static string feedbackstring = "";
	public static bool bannerOn;

	public const string newCarAvailable = "NEW CAR AVAILABLE";
	public const string newChapterAvailabel = "NEW CHAPTER AVAILABLE";

	// chapter unlocks in stars: 1 parking garage, 2 car control, 3 city, 4 snow, 5 rain, 6 free drive, 7 road signs
	public static int coinsToUnlock = 20, coinsToUnlock2 = 40, coinsToUnlock3 = 140, coinsToUnlock4 = 60;
	public static int coinsToUnlock5 = 80, coinsToUnlock6 = 100, coinsToUnlock7 = 120;
	/// <summary>
	/// Static initializers run in textual order, so these copy the thresholds above once.
	/// revive_3_stars starts at 60 (coinsToUnlock4), and a later assignment to coinsToUnlock4 does
	/// not change it.
	/// </summary>
	public static int revive_1_stars = coinsToUnlock, revive_2_stars = coinsToUnlock2, revive_3_stars = coinsToUnlock4;
	public static int revive_4_stars = coinsToUnlock5, revive_5_stars = coinsToUnlock6, revive_6_stars = coinsToUnlock7;
	public static int revive_7_stars = coinsToUnlock3;

	public static int carUnlockStars2 = 10, carUnlockStars3 = 25, carUnlockStars4 = 40, carUnlockStars5 = 60, carUnlockStars6 = 80;
	public static int carUnlockStars7 = 100, carUnlockStars8 = 130, carUnlockStars9 = 160, carUnlockStars10 = 200, carUnlockStars11 = 250;
	/// <summary>
	/// These are copied at type initialization in the same way. unlock_car_5 starts at 60 and keeps
	/// that value if carUnlockStars5 is changed later.
	/// </summary>
	public static int unlock_car_2 = carUnlockStars2, unlock_car_3 = carUnlockStars3, unlock_car_4 = carUnlockStars4;
	public static int unlock_car_5 = carUnlockStars5, unlock_car_6 = carUnlockStars6, unlock_car_7 = carUnlockStars7;
	public static int unlock_car_8 = carUnlockStars8, unlock_car_9 = carUnlockStars9, unlock_car_10 = carUnlockStars10;
	public static int unlock_car_11 = carUnlockStars11;

	public static int timer_level_1 = 120, timer_level_2 = 120, timer_level_3 = 120, timer_level_4 = 120, timer_level_5 = 120;
	public static int timer_level_6 = 120, timer_level_7 = 120, timer_level_8 = 120, timer_level_9 = 120, timer_level_10 = 120;

	// 1 pink Lamborghini, 2 Porsche, 3 pickup truck, 4 combo, 5 Cadillac, 6 Mercedes
	public static string[] purchaseIds = { "com.ralnovan.hsdt.beetle", "com.ralnovan.hsdt.pinklambo", "com.ralnovan.hsdt.porsche",
		"com.ralnovan.hsdt.pickup", "com.ralnovan.hsdt.combo", "com.ralnovan.hsdt.cadillac", "com.ralnovan.hsdt.mercedes" };
	/// <summary>
	/// Parallel by index to purchaseIds, with seven entries each. QueryPRoducts replaces an entry
	/// with the store's price when the store answers, so these values show only until then.
	/// </summary>
	public static string[] DynamicPrices = { "$0.99", "$1.99", "$1.99", "$1.99", "$2.99", "$1.99", "$1.99" };

	public const string MAHIM_MADNESS = "achievement_mahim_madness", KHAR_CRAZE = "achievement_khar_craze";
	public const string SION_SAFARI = "achievement_sion_safari", SUPER_BUS = "achievement_super_bus";
	public const string AUTOMOBILE_SPECIALIST = "achievement_automobile_specialist", EIGHT_TRACK_PRO = "achievement_eight_track_pro";
	public const string ZIGZAG_MASTER = "achievement_zigzag_master", H_TRACK_CHAMPION = "achievement_h_track_champion";
	public const string CAR_COMMANDER = "achievement_car_commander", ROAD_MASTERY = "achievement_road_mastery";
	public const string PERFECTIONIST_DRIVE = "achievement_perfectionist_drive", DYNAMO_DRIVER = "achievement_dynamo_driver";
	public const string DRIVING_SENSATION = "achievement_driving_sensation", CITY_SLICK = "achievement_city_slick";
	public const string WINTER_PREPPED = "achievement_winter_prepped", WINTER_WHIZ = "achievement_winter_whiz";
	public const string ROAD_SIGNS_BOSS = "achievement_road_signs_boss", ROAD_SIGNS_GRADUATE = "achievement_road_signs_graduate";
	public const string RAIN_TRAINED = "achievement_rain_trained", RAIN_ACCLAIMED = "achievement_rain_acclaimed";
	public const string SKILLED_NOVICE = "achievement_skilled_novice", MACHINE_MAESTRO = "achievement_machine_maestro";
	public const string LICENSE_HOLDER = "achievement_license_holder", CAR_MAGNATE = "achievement_car_magnate";

	void Awake () {
		if (constants == null) {
			// The first instance persists. A later copy, such as one in a reloaded scene, destroys
			// its whole GameObject and takes any other component on it along.
			DontDestroyOnLoad (gameObject);
			constants = this;
		} else if (constants != this) {
			Destroy (gameObject);
		}
	}

	void Update () {
		// Latches: with splitTime 30 and interstitialTime 60, the flag turns true from Time.time
		// 90 and stays true, since nothing here sets it back.
		if (!adCanBeShowed && Time.time - splitTime >= interstitialTime) {
			adCanBeShowed = true;
		}
	}

	// "Level"+n holds 0 locked, 1 open, 2..4 for 1..3 stars
	static int Stars (int firstLevel, int lastLevel) {
		int stars = 0;
		for (int level = firstLevel; level <= lastLevel; level++) {
			// A missing key reads as 0, and Max keeps that locked level from subtracting a star.
			stars += Mathf.Max (0, PlayerPrefs.GetInt ("Level" + level) - 1);
		}
		return stars;
	}

	/// <summary>
	/// Each chapter is a block of 20 consecutive levels, so it gives at most 60 stars if every
	/// record is 4.
	/// </summary>
	public static int testStars () { return Stars (1, 20); }
	public static int baseStars () { return Stars (21, 40); }
	public static int carTestStars () { return Stars (41, 60); }
	public static int cityStars () { return Stars (61, 80); }
	public static int rainStars () { return Stars (81, 100); }
	public static int snowStars () { return Stars (101, 120); }
	public static int roadSignsStars () { return Stars (121, 140); }
	public static int allStarsInTotal () { return Stars (1, 140); }
	// the driving licence: the licence, parking garage and car control chapters
	public static int allStars () { return Stars (1, 60); }

	public int patternNumber (int level) { return levelPatterns [level]; }
	public bool isNight (int level) { return nightLevels [level]; }

	/// <summary>
	/// The image and sub-header come from CarAndLevelUnlockManager.instance, so set them there
	/// before calling. Only the title is passed in.
	/// </summary>
	public void ShowNotification (string title) {
		UIManager.ui.notificationPanel.SetActive (true);
		UIManager.ui.notificationTitle.text = title;
		UIManager.ui.notificationImage.sprite = CarAndLevelUnlockManager.instance.notificationSprite;
		UIManager.ui.notificationSubHeader.text = CarAndLevelUnlockManager.instance.subHeader;
	}

	public void SaveStars () {
		// Recounts all 140 levels rather than adding to a stored total. Save then writes the prefs
		// to disk at once.
		PlayerPrefs.SetInt ("totalStars", allStarsInTotal ());
		PlayerPrefs.Save ();
	}

	public void LowQualitySetting () {
		QualitySettings.SetQualityLevel (0);
	}

	public void HighQualitySetting () {
		QualitySettings.SetQualityLevel (QualitySettings.names.Length - 1);
	}

	public void OnGameCenter () {
		// When the player is not signed in, a tap only starts sign-in; the achievements show on a
		// later tap.
		if (PlayGameServices.isSignedIn ()) {
			PlayGameServices.showAchievements ();
		} else {
			PlayGameServices.authenticate ();
		}
	}

	public void InitSupersonic () {
		Supersonic.Agent.start ();
		Supersonic.Agent.initRewardedVideo (SupersonicAppKey, "player");
		// A snapshot taken once; this method never updates videoLoaded again.
		AdsCustom.ads.videoLoaded = Supersonic.Agent.isRewardedVideoAvailable ();
	}

	public static void ShowRateUsPopUp () {
		EtceteraAndroid.showAlert ("RATE US", "ENJOYING THE GAME? PLEASE RATE US ON THE STORE.", "RATE", "LATER");
	}

	public static bool isNetConnected () {
		// Any reachability other than NotReachable counts, whether carrier or local network.
		// Unity's reachability does not prove that a host can be reached.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
