/*
 * A persistent singleton that compares the player's total star count with unlock thresholds and
 * shows a one-time notification for each chapter or car newly reached. Each unlock is remembered
 * under its own PlayerPrefs key, so the same popup is not shown again in later sessions. The level
 * check shows at most one chapter per call and fills notificationSprite and subHeader before
 * calling ShowNotification. The car check clears subHeader, sets GameConstants.popupNumber to 2,
 * and can show several car popups in one call. Every popup also logs an analytics event through
 * FlurryHelper.
 */
using UnityEngine;

public class CarAndLevelUnlockManager : MonoBehaviour {
	/// <summary>
	/// Static, so the single surviving manager can be reached without a scene reference; Awake
	/// assigns it.
	/// </summary>
	public static CarAndLevelUnlockManager instance;
	/// <summary>
	/// The level check assigns this just before ShowNotification, so it holds that chapter's image
	/// when the call runs.
	/// </summary>
	public Sprite notificationSprite;
	/// <summary>
	/// Holds the chapter title during a level notification; the car check resets it to empty.
	/// </summary>
	public string subHeader; 
	/// <summary>
	/// The level check reads indices 1 to 7, so the array needs at least 8 entries; index 0 is not
	/// read here.
	/// </summary>
	public Sprite[] allLevelSprites;
	public Sprite[] allCarSprites;

	// Use this for initialization

	void Awake ()
	{
		if(instance == null)
		{
			//If instance is null then the object has just been created
			//and needs to be set to this instance.
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
		else if(instance != this)
		{
			//If instance is not this instance then there must already
			//be an object in the scene, so this duplicate is destroyed
			//so that there is only one of these objects
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The else-if chain tests revive_1_stars through revive_7_stars in order and handles only the
	/// first threshold that is met and not yet flagged. A player past several thresholds therefore
	/// gets one chapter per call. For example, with enough stars for revive_2_stars and no keys
	/// set, the first call shows Parking Garage and sets key 1. The next call skips branch 1
	/// because key 1 now exists, and shows Car Control.
	/// </summary>
	public void  CheckIfLevelIsAlreadyUnlocked()
	{
		// HasKey tests only whether the key exists, so any stored value counts as already shown.
		if (GameConstants.allStarsInTotal () >= GameConstants.revive_1_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked1")) {
						FlurryHelper.LogEvent ("Unlock Popup - PG");
						notificationSprite = allLevelSprites [1];
						subHeader = "PARKING GARAGE";				
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked1", 1);		
				} else if (GameConstants.allStarsInTotal () >= GameConstants.revive_2_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked2")) {
						FlurryHelper.LogEvent ("Unlock Popup - CT");
						notificationSprite = allLevelSprites [2];
						subHeader = "CAR CONTROL";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked2", 1);
						
				}else if (GameConstants.allStarsInTotal () >= GameConstants.revive_3_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked3")) {
						FlurryHelper.LogEvent ("Unlock Popup - CD");
						notificationSprite = allLevelSprites [3];
						subHeader = "CITY DRIVING";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked3", 1);
						
				}else if (GameConstants.allStarsInTotal () >= GameConstants.revive_4_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked4")) {
						FlurryHelper.LogEvent ("Unlock Popup - SN");
						notificationSprite = allLevelSprites [4];
						subHeader = "SNOW";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked4", 1);
						
				}else if (GameConstants.allStarsInTotal () >= GameConstants.revive_5_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked5")) {
						FlurryHelper.LogEvent ("Unlock Popup - RN");
						notificationSprite = allLevelSprites [5];
						subHeader = "RAIN";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked5", 1);
						
				} else if (GameConstants.allStarsInTotal () >= GameConstants.revive_6_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked6")) {
						FlurryHelper.LogEvent ("Unlock Popup - FD");
						notificationSprite = allLevelSprites [6];
						subHeader = "FREE DRIVE";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked6", 1);		
				} else if (GameConstants.allStarsInTotal () >= GameConstants.revive_7_stars && !PlayerPrefs.HasKey ("levelAlreadyUnlocked7")) {
						FlurryHelper.LogEvent ("Unlock Popup - RS");
						notificationSprite = allLevelSprites [7];
						subHeader = "ROAD SIGNS";
						GameConstants.constants.ShowNotification (GameConstants.newChapterAvailabel);
						PlayerPrefs.SetInt ("levelAlreadyUnlocked7", 1);
				}
				// This runs even when no branch matched, so every call flushes PlayerPrefs to
				// disk.
				PlayerPrefs.Save ();
				
	}
	
	/// <summary>
	/// The first three car checks form an else-if chain, so at most one of cars 2 to 4 is handled
	/// per call. Cars 2 and 3 return right away, which skips all later checks. The car 4 branch
	/// does not return, and the checks for cars 5 to 11 are independent ifs. Each car whose
	/// threshold is met and whose key is unflagged gets its own ShowNotification in the same call.
	/// Example: cars 2 and 3 are flagged, and the stars meet the car 4, 5 and 6 thresholds; one
	/// call then shows three popups.
	/// </summary>
	public void CheckIfCarIsAlreadyUnlocked()
	{
		// Clears any chapter title the level check left in the field before a car popup is shown.
		subHeader = string.Empty;
		// GetInt returns 0 for a missing key, so a car never flagged passes the != 1 test. The
		// level check instead tests whether the key exists.
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars2 && PlayerPrefs.GetInt ("carAlreadyUnlocked2") != 1) {
			subHeader = string.Empty;
			GameConstants.popupNumber = 2;
			FlurryHelper.LogEvent("Unlock Popup - Blue Sedan");
			PlayerPrefs.SetInt ("carAlreadyUnlocked2", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			// Writes the threshold that was met to the Unity console.
			print (GameConstants.carUnlockStars2);
			return;
		} else if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars3 && PlayerPrefs.GetInt ("carAlreadyUnlocked3") != 1) {
			subHeader = string.Empty;
			GameConstants.popupNumber = 2;
			FlurryHelper.LogEvent("Unlock Popup - SUV");
			PlayerPrefs.SetInt ("carAlreadyUnlocked3", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars3);
			return;
		} else if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars4 && PlayerPrefs.GetInt ("carAlreadyUnlocked4") != 1) {
			// This branch has no return, so the checks below still run in the same call.
			FlurryHelper.LogEvent("Unlock Popup - Red Sedan");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked4", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars4);
		}
		// From here on, each check is a separate if. A call can therefore flag and announce every
		// qualifying car from 5 to 11, one after another.
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars5 && PlayerPrefs.GetInt ("carAlreadyUnlocked5") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Lambhorgini");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked5", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars5);
		}
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars6 && PlayerPrefs.GetInt ("carAlreadyUnlocked6") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Beetle");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked6", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars6);
		}
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars7 && PlayerPrefs.GetInt ("carAlreadyUnlocked7") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Porche");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked7", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars7);
		}
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars8 && PlayerPrefs.GetInt ("carAlreadyUnlocked8") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Mustang");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked8", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars8);
		}
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars9 && PlayerPrefs.GetInt ("carAlreadyUnlocked9") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Pickup Truck");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked9", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars9);
		}
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars10 && PlayerPrefs.GetInt ("carAlreadyUnlocked10") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Cadillac");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked10", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars10);
		}
		// The last threshold checked. A car added beyond this needs its own block with a new
		// carAlreadyUnlocked key.
		if (GameConstants.allStarsInTotal () >= GameConstants.carUnlockStars11 && PlayerPrefs.GetInt ("carAlreadyUnlocked11") != 1) {
			FlurryHelper.LogEvent("Unlock Popup - Mercedes");
			GameConstants.popupNumber = 2;
			PlayerPrefs.SetInt ("carAlreadyUnlocked11", 1);
			PlayerPrefs.Save ();
			GameConstants.constants.ShowNotification (GameConstants.newCarAvailable);
			print (GameConstants.carUnlockStars11);
		}
	}
}
