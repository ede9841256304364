/*
 * Holds game-wide state in static fields that any script can read or change without a scene
 * instance, plus a login flag that PlayerPrefs keeps between sessions.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour {
	public static bool shouldAttemptLogin
	{
		// The flag is stored as 1 or 0, and a missing key reads as 0, so it starts false.
		get {return PlayerPrefs.GetInt ("shouldAttemptLogin" , 0) == 1;}
		set {PlayerPrefs.SetInt ("shouldAttemptLogin" , value ? 1 : 0);}
	}

	public const string gameVersion = "1.4";
	public static string requestURL = "http://s01.games-api.example/games/init?game_id=hop_android_combined";
	public const string pnsID = "37";
	public const string pnsEnvironment = "production";

	public static bool isURLOpened;
	public static bool isBadgeClicked;
	public static int InterstitFreq;

	public static bool levelWon;
	public static int level = 1;
	public static bool canPark = true;

	public static int currentLevel;
	public static int score;
	public static int checkpoints;
	public static int mode;

	public static string reasonToLose;

	public static string currentScreen;

	void Awake(){
	}

	/// <summary>
	/// Resets the level-result flags; canPark is set false here rather than back to its initial
	/// true.
	/// </summary>
	public static void ClearLevelData(){
		levelWon = false;
		canPark = false;
	}

	public static void LoadLevelData(){
	}
}
