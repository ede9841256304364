// One session from the main menu through two levels and back, played as a player plays it; each step prints
// its result, read from the game's own state, after what the game logged on the way.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	static void Step (string what, object result) {
		Console.WriteLine ("== " + what + ": " + result);
	}

	static void Press (string path) {
		GameObject.Find (path).GetComponent<Button> ().onClick.Invoke ();
	}

	public static int Main (string[] args) {
		// The URL comes from the first argument, else the GAME_SETTINGS_URL variable, else the
		// Scenes default; it must be set before Launch, because BuildMenu copies SettingsUrl into
		// YoyoImageCache.url when it builds the menu scene.
		Scenes.SettingsUrl = args.Length > 0 ? args [0] : Environment.GetEnvironmentVariable ("GAME_SETTINGS_URL") ?? Scenes.SettingsUrl;
		// Registration has to come before Launch, which loads build index 0, the menu.
		Scenes.Register ();

		Host.Launch ();
		Host.Wait (1.2f);
		Step ("main menu shown", MainMenu.menu.mainMenu.activeSelf + ", volume " + AudioListener.volume);
		// The result of Until is not checked: after ten seconds the next step prints whatever
		// GameConstants hold by then.
		Host.Until (() => YoyoImageCache.bUrlLoad, 10);
		Step ("settings document applied", "interstitial every " + GameConstants.InterstitFreq + " games, parking garage at "
			+ GameConstants.revive_1_stars + " stars, car 2 at " + GameConstants.unlock_car_2 + " stars, banner " + GameConstants.bannerOn);

		Host.Wait (2);
		// The first press of Play goes to RequestPermissionPopup; only after Allow does the second
		// press lead on to the licence chapter's level select.
		Press ("Canvas/MainMenuPanel/Play");
		Step ("permission asked", MainMenu.menu.PermissionPopup.activeSelf);
		Press ("Canvas/PermissionPopup/Allow");
		Press ("Canvas/MainMenuPanel/Play");
		Step ("licence chapter's level select open", MainMenu.menu.drivingTest.activeSelf + ", mode " + GameConstants.constants.currentMode);

		// The path follows the hierarchy Scenes builds, where the licence chapter puts levels 1 to
		// 10 on Page 0 under Levels.
		Press ("Canvas/LicenceLevels/Levels/Page 0/Level 1");
		Host.Until (() => GameManager.gameManager != null && Application.loadedLevelName == "1");
		Host.Wait (0.5f);
		Step ("level 1 started", "car " + GameManager.gameManager.carNumber + ", lives " + GameManager.gameManager.currentDamage
			+ ", time " + GameManager.gameManager.maxTimeInSeconds + " s");

		// allParkings keeps ParkingSpots order (Parking 0, Checkpoint, Parking 2), so the car
		// stops in a parking, drives through the checkpoint and stops in the last one.
		foreach (MainParker spot in GameManager.gameManager.allParkings) {
			bool taken = Host.ParkAt (spot);
			Step ((spot.isCheckpoint ? "passed " : "parked in ") + spot.name, taken + " at speed " + UIManager.ui.speedText.text
				+ " km/h, time left " + UIManager.ui.timer.text);
		}
		Host.Wait (0.5f);
		// Stars are read as the Level1 preference minus one, so a stored 4 prints as 3; Level2
		// equal to 1 counts as open.
		Step ("level won", GameManager.gameManager.currentGameState + ", level end shown " + UIManager.ui.levelEndPanel.activeSelf
			+ ", stars " + (PlayerPrefs.GetInt ("Level1") - 1) + ", level 2 open " + (PlayerPrefs.GetInt ("Level2") == 1));

		// In Scenes this button's listener is GameManager.gamecomplete.
		UIManager.ui.nextButton.onClick.Invoke ();
		Host.Until (() => Application.loadedLevelName == "2" && GameManager.gameManager != null);
		Host.Wait (0.5f);
		Host.Tap (new Vector2 (600, 300));
		Step ("level 2 started", GameManager.gameManager.currentGameState + ", lives " + GameManager.gameManager.currentDamage);

		// Touch sends OnTriggerEnter with the car's collider to the restricted area that RoadRules
		// builds.
		Host.Touch (GameObject.Find ("RestrictedArea").GetComponent<RestrictedArea> ());
		Step ("restricted area entered", "lives " + GameManager.gameManager.currentDamage);

		UIManager.ui.GetComponent<LevelEnd> ().Home ();
		Host.Wait (1.5f);
		// 420 is 140 levels at three stars each.
		Step ("back in the main menu", MainMenu.menu.mainMenu.activeSelf + ", stars " + GameConstants.allStarsInTotal () + "/420");
		return 0;
	}
}
