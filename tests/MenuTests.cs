/*
 * Drives the main menu, chapter cards, level selection and their settings through simulated button
 * presses, key presses, mouse drags and single frames. It then checks which panels are active and
 * what was written to PlayerPrefs, loaded as scenes, or recorded by the ad, analytics, alert and
 * game-services hooks. The Hands helpers press a Button found by child path, seed star progress,
 * send Escape and drag the mouse; the tests combine them with Card, Licence and Chapters to reach
 * each screen. Most tests start from Launch(), which returns the MainMenu, so prefs and
 * GameConstants statics set before a press decide the outcome.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Md = GameConstants.Modes;
using Sc = GameConstants.Scenes;

// The hands shared by the menu, garage and settings tests.
static class Hands {
	/// <summary>
	/// Finds a descendant by slash-separated path with Transform.Find and invokes its Button's
	/// onClick directly, so a wrong path or a child without a Button fails with an exception, and
	/// the button's interactable flag is not consulted.
	/// </summary>
	public static void Press (Component root, string path) { root.transform.Find (path).GetComponent<Button> ().onClick.Invoke (); }
	/// <summary>
	/// The GameObject overload passes its Transform, itself a Component, so both overloads share
	/// one lookup.
	/// </summary>
	public static void Press (GameObject root, string path) { Press (root.transform, path); }

	// stars won, 3 a level from level 1 on ("Level"+n is 2..4 for 1..3 stars), leaving the chapters' first levels
	// (opened by their unlock) alone
	public static void Stars (int stars) {
		// Worked example: Stars(7) writes Level1=4, Level2=4 and Level3=2 (3+3+1 stars), then
		// stops; zero or negative stars write nothing, and levels 21, 41, 61… are stepped over
		// without using up stars.
		for (int n = 1; stars > 0; n++)
			if (n % 20 != 1 || n == 1) { PlayerPrefs.SetInt ("Level" + n, Math.Min (3, stars) + 1); stars -= 3; }
	}

	/// <summary>
	/// Marks Escape as pressed and runs one frame so the menu sees one key-down; each call backs
	/// out one screen in the tests below.
	/// </summary>
	public static void Escape () { Input.SetKeyDown (KeyCode.Escape); EngineHost.Frame (); }

	// a mouse drag of dx pixels
	public static void Drag (float dx) {
		// Pressing at x=600 in one frame and releasing at 600+dx in the next gives the scripts a
		// press and release position dx pixels apart, with no frames in between.
		Input.mousePosition = new Vector3 (600, 300);
		Input.SetMouseButton (0, true);
		EngineHost.Frame ();
		Input.mousePosition = new Vector3 (600 + dx, 300);
		Input.SetMouseButton (0, false);
		EngineHost.Frame ();
	}
}

/// <summary>
/// The menu tests share the host, input and stub state of their base class; each test sets its
/// prefs and statics before the press it checks.
/// </summary>
public class MenuTests : World {

	/// <summary>
	/// Shortcut to the GameConstants instance whose currentScene, currentMode, freeMode and
	/// currentScenario fields the menu writes and the tests read.
	/// </summary>
	static GameConstants Constants { get { return GameConstants.constants; } }

	[Fact]
	public void Launch_ShowsTheMenuAfterASecondWithTheSavedVolume () {
		// Volume is saved as 0 before launch, so the final assertion shows the stored value was
		// applied to AudioListener.volume.
		PlayerPrefs.SetInt ("Volume", 0);
		Host.Launch ();
		// The main panel is still hidden at 0.5 s and shown by 1.2 s in total, which brackets the
		// one-second delay.
		Host.Wait (0.5f);
		Assert.False (MainMenu.menu.mainMenu.activeSelf);
		Host.Wait (0.7f);
		Assert.True (MainMenu.menu.mainMenu.activeSelf);
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void UnlockedBuild_OpensEveryChapterAndTheFirstTenLevels () {
		// With LockedBuild cleared, launch writes every chapter's unlock key and sets levels 1 to
		// 10 to 3, which the level encoding reads as two stars; Level11 stays unset at 0.
		Scenes.LockedBuild = false;
		Launch ();
		foreach (string key in new[] { "unlockbase", "unlockCarTest", "unlockCity", "unlockRain", "unlockSnow", "unlockroadsigns" })
			Assert.Equal (1, PlayerPrefs.GetInt (key));
		Assert.All (Enumerable.Range (1, 10), n => Assert.Equal (3, PlayerPrefs.GetInt ("Level" + n)));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level11"));
	}

	[Fact]
	public void AwakeFlags_ClearThePrefsAndMakeThePlayerInvincible () {
		MainMenu menu = Launch ();
		PlayerPrefs.SetInt ("Level1", 4);
		// Both flags are set on the live menu and Awake is run again by hand, so their effect
		// shows without a fresh launch: the Level1 written just before is gone and ComboPurchased
		// is set.
		menu.clearPlayerPrefs = menu.isInvinsible = true;
		menu.Awake ();
		Assert.False (PlayerPrefs.HasKey ("Level1"));
		Assert.True (GameConstants.ComboPurchased);
	}

	/// <summary>
	/// Rows: after a 2 s wait, either answer to the permission pop-up lets the second Play open the
	/// licence levels; with no wait, the second Play leaves the main menu up and the scene at
	/// MAIN_MENU.
	/// </summary>
	[Theory]
	[InlineData ("Allow", 2, true)]
	[InlineData ("Close", 2, true)]
	[InlineData ("Close", 0, false)]
	public void TapToContinue_AfterThreeSecondsOpensTheLicenceLevels (string answer, float wait, bool opens) {
		MainMenu menu = Launch ();
		Host.Wait (wait);
		Hands.Press (menu.mainMenu, "Play");
		Assert.True (menu.PermissionPopup.activeSelf);
		Hands.Press (menu.PermissionPopup, answer);
		Assert.False (menu.PermissionPopup.activeSelf);
		Hands.Press (menu.mainMenu, "Play");
		Assert.Equal (opens, menu.drivingTest.activeSelf);
		Assert.Equal (!opens, menu.mainMenu.activeSelf);
		Assert.Equal (opens ? Sc.MODE_SELECT : Sc.MAIN_MENU, Constants.currentScene);
		// Only banner create and destroy calls for this ad unit are compared, in order, so show
		// calls and other units do not matter; the same destroy-then-create pair is expected
		// whether or not the levels opened.
		Assert.Equal (new[] { "destroyBanner banner-ad-unit", "createBanner banner-ad-unit BottomCenter" },
			MoPub.Calls.Where (c => c.Contains ("Banner banner-ad-unit") && !c.StartsWith ("show")));
	}

	/// <summary>
	/// The seven chapter level screens, in the same order as the open actions in
	/// Chapter_ReopensOnItsRememberedPage, so one index picks matching entries in both; other tests
	/// count how many of them are active.
	/// </summary>
	static GameObject[] Chapters (MainMenu m) { return new[] { m.drivingTest, m.basementParking, m.carTest, m.cityTest, m.rainLevel, m.snowLevel, m.roadSignsLevel }; }

	// the chapter card, shown (on the chapters' second page for rain, snow and road signs)
	static ChapterStatus Card (MainMenu menu, string key) {
		// Opens the chapters screen. The card is then searched for among inactive children too,
		// because of the true argument. If the card sits on a hidden page, Right turns to the next
		// one, and a 0.1 s wait lets the page change settle. First throws if no card has the key.
		Hands.Press (menu.titleBar, "Chapters");
		ChapterStatus card = menu.modeselctionscreen.GetComponentsInChildren<ChapterStatus> (true).First (c => c.playerprefs_name == key);
		if (!card.gameObject.activeInHierarchy) Hands.Press (menu.modeselctionscreen, "Right");
		Host.Wait (0.1f);
		return card;
	}

	/// <summary>
	/// Opens the licence chapter through the menu method rather than a button, waits 0.1 s and
	/// returns its LevelSelection, which the paging, settings and level-button tests use.
	/// </summary>
	static LevelSelection Licence (MainMenu menu) {
		menu.OpenDrivingTest ();
		Host.Wait (0.1f);
		return menu.drivingTest.GetComponent<LevelSelection> ();
	}

	[Fact]
	public void ChapterCard_OpensAnUnlockedChapter () {
		MainMenu menu = Launch ();
		// The unlock key is written after launch but before the card is fetched. Open then shows
		// the city levels with themeNumber 3 and City_test mode, and writes Level61 as 1, which is
		// the open-but-unplayed value.
		PlayerPrefs.SetInt ("unlockCity", 1);
		Hands.Press (Card (menu, "unlockCity"), "Open");
		Assert.True (menu.cityTest.activeSelf);
		Assert.False (menu.modeselctionscreen.activeSelf);
		Assert.Equal (3, GameConstants.themeNumber);
		Assert.Equal (Sc.LEVEL_SELECT, Constants.currentScene);
		Assert.Equal (Md.City_test, Constants.currentMode);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level61"));
	}

	[Theory]
	[InlineData ("unlockbase")] [InlineData ("unlockCarTest")] [InlineData ("unlockCity")]
	[InlineData ("unlockRain")] [InlineData ("unlockSnow")] [InlineData ("unlockroadsigns")] [InlineData ("unlockFree")]
	public void LockedChapter_StaysShutAndToasts (string key) {
		MainMenu menu = Launch ();
		// Seeds exactly one star fewer than the chapter's threshold from Need, so the card must
		// stay locked.
		Hands.Stars (Need (key) - 1);
		ChapterStatus card = Card (menu, key);
		Hands.Press (card, "Open");
		Assert.True (menu.modeselctionscreen.activeSelf);
		Assert.All (Chapters (menu), c => Assert.False (c.activeSelf));
		Assert.False (ModeselectionScript.instance.LevelSelectPanel.activeSelf);
		Assert.Equal (Sc.MAIN_MENU, Constants.currentScene);
		Assert.True (card.toast.activeSelf);
		// The toast appears on the press and is gone 1.1 s later.
		Host.Wait (1.1f);
		Assert.False (card.toast.activeSelf);
		// Left turns back to the first page's cards and hides itself there
		Hands.Press (menu.modeselctionscreen, "Left");
		// Page 0 is looked up through the card's grandparent, the pages' container. For cards
		// already on the first page, Left leaves it there; either way page 0 ends visible, page 1
		// inactive and Left hidden.
		Assert.True (card.transform.parent.parent.Find ("Page 0/Card licence").gameObject.activeInHierarchy);
		Assert.False (card.transform.parent.parent.Find ("Page 1").gameObject.activeSelf);
		Assert.False (ModeselectionScript.instance.leftButton.gameObject.activeSelf);
	}

	/// <summary>
	/// Maps each unlock key to its GameConstants star threshold: snow uses revive_4_stars and rain
	/// uses revive_5_stars. Any key not listed, including unlockroadsigns, falls through to
	/// revive_7_stars.
	/// </summary>
	static int Need (string key) {
		switch (key) {
		case "unlockbase": return GameConstants.revive_1_stars;
		case "unlockCarTest": return GameConstants.revive_2_stars;
		case "unlockCity": return GameConstants.revive_3_stars;
		case "unlockSnow": return GameConstants.revive_4_stars;
		case "unlockRain": return GameConstants.revive_5_stars;
		case "unlockFree": return GameConstants.revive_6_stars;
		default: return GameConstants.revive_7_stars;
		}
	}

	[Theory]
	[InlineData ("unlockbase", 0)] [InlineData ("unlockbase", -1)] [InlineData ("unlockCarTest", 0)] [InlineData ("unlockCarTest", -1)]
	[InlineData ("unlockCity", 0)] [InlineData ("unlockCity", -1)] [InlineData ("unlockRain", 0)] [InlineData ("unlockRain", -1)]
	[InlineData ("unlockSnow", 0)] [InlineData ("unlockSnow", -1)] [InlineData ("unlockroadsigns", 0)] [InlineData ("unlockroadsigns", -1)]
	public void ChapterCard_UnlocksAtItsStarsAndNotBelow (string key, int more) {
		MainMenu menu = Launch ();
		Hands.Stars (Need (key) + more);
		ChapterStatus card = Card (menu, key);
		bool open = more >= 0;
		Assert.Equal (open ? 1 : 0, PlayerPrefs.GetInt (key));
		Assert.Equal (open, !card.lockImage.activeSelf);
		Assert.Equal (open ? "" : "NEED " + Need (key), card.lockcondition [1].text);
	}

	[Fact]
	public void Back_ReturnsToTheMainMenuClosingTheSettingsPageFirst () {
		MainMenu menu = Launch ();
		// Waits 2 s before TapToContinue, the wait under which the tap-to-continue theory sees
		// Play open the levels.
		Host.Wait (2);
		menu.TapToContinue ();
		Hands.Press (menu.titleBar, "Chapters");
		menu.BackOnLevelSelect ();
		Assert.True (menu.mainMenu.activeSelf);
		Assert.False (menu.modeselctionscreen.activeSelf);
		Assert.False (menu.drivingTest.activeSelf);
		menu.OpenDrivingTest ();
		LevelSelection select = menu.drivingTest.GetComponent<LevelSelection> ();
		select.SettingsButton.onClick.Invoke ();
		// The first Escape only closes the settings page and leaves the licence levels open; the
		// second returns to the main menu, one layer per press.
		Hands.Escape ();
		Assert.False (select.SettingsPage.activeSelf);
		Assert.True (menu.drivingTest.activeSelf);
		Hands.Escape ();
		Assert.True (menu.mainMenu.activeSelf);
		Assert.False (menu.drivingTest.activeSelf);
		Assert.Equal (Sc.MAIN_MENU, Constants.currentScene);
	}

	[Fact]
	public void Escape_LeavesTheGarageTheFreeDrivePanelAndTheChaptersInTurn () {
		MainMenu menu = Launch ();
		Hands.Press (menu.titleBar, "Garage");
		// Escape from the garage disables the carSelect component and lands on the chapters; later
		// presses close the free-drive panel, then the chapters.
		Hands.Escape ();
		Assert.False (menu.carSelect.enabled);
		Assert.True (menu.modeselctionscreen.activeSelf);
		Assert.False (menu.mainMenu.activeSelf);
		ModeselectionScript.instance.showLevelSelectPanel ();
		Hands.Escape ();
		Assert.False (ModeselectionScript.instance.LevelSelectPanel.activeSelf);
		Assert.True (menu.modeselctionscreen.activeSelf);
		Hands.Escape ();
		Assert.True (menu.mainMenu.activeSelf);
		Assert.False (menu.modeselctionscreen.activeSelf);
	}

	[Fact]
	public void HomeFromALevel_ShowsTheMainMenu () {
		// Plays level 21, then presses Home on the level-end panel; MainMenu.menu is read only
		// after the 1.2 s wait, so it is the menu present after that load.
		Play (21, false);
		Hands.Press (UIManager.ui.levelEndPanel, "Home");
		Host.Wait (1.2f);
		MainMenu menu = MainMenu.menu;
		Assert.True (menu.mainMenu.activeSelf);
		Assert.True (menu.titleBar.activeSelf);
		Assert.All (Chapters (menu), c => Assert.False (c.activeSelf));
		Assert.False (GameConstants.homeFromLevelEnd);
		Assert.Equal (Sc.MAIN_MENU, Constants.currentScene);
	}

	// the screen named by the canvas child that the menu opens when a level loads it with this state
	[Theory]
	[InlineData (Sc.LEVEL_SELECT, Md.Licence_test, "", "LicenceLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Parking_garage, "", "BasementLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Car_test, "city", "CarTestLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Car_test, "modeSelection", "ModeSelection")]
	[InlineData (Sc.LEVEL_SELECT, Md.City_test, "", "CityLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Rain, "", "RainLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Snow, "", "SnowLevels")]
	[InlineData (Sc.LEVEL_SELECT, Md.Road_Signs, "", "RoadSignsLevels")]
	[InlineData (Sc.CAR_SELECT, Md.Licence_test, "", "CarSelect")]
	[InlineData (Sc.MODE_SELECT, Md.Licence_test, "", "MainMenuPanel")]
	public void MenuStart_OpensTheScreenThePlayerCameFrom (Sc scene, Md mode, string from, string screen) {
		// After a first launch, the scene, mode and fromScreen statics are set as a level would
		// leave them and scene 0 is loaded again. The Car_test rows show fromScreen choosing
		// between its levels and ModeSelection.
		Launch ();
		Constants.currentScene = scene;
		Constants.currentMode = mode;
		GameConstants.fromScreen = from;
		Application.LoadLevel (0);
		Host.Wait (1.2f);
		MainMenu menu = MainMenu.menu;
		// The screen is a sibling of the menu under the same parent. Exactly one chapter must be
		// active when the name ends in "Levels". The main panel is active only for MainMenuPanel,
		// and car selection is enabled only for CarSelect.
		Assert.True (menu.transform.parent.Find (screen).gameObject.activeSelf);
		Assert.Equal (screen.EndsWith ("Levels") ? 1 : 0, Chapters (menu).Count (c => c.activeSelf));
		Assert.Equal (screen == "MainMenuPanel", menu.mainMenu.activeSelf);
		Assert.Equal (screen == "CarSelect", menu.carSelect.enabled);
	}

	[Fact]
	public void ResetData_ClearsProgressAndReloadsTheMenu () {
		MainMenu menu = Launch ();
		PlayerPrefs.SetInt ("Level1", 4);
		menu.ResetData ();
		Host.Wait (1.2f);
		Assert.False (PlayerPrefs.HasKey ("Level1"));
		// NotSame shows that ResetData's reload replaced the MainMenu.menu instance, not just its
		// panels.
		Assert.NotSame (menu, MainMenu.menu);
		Assert.True (MainMenu.menu.mainMenu.activeSelf);
	}

	[Theory]
	[InlineData (true, 4, true)]
	[InlineData (false, 4, false)]
	[InlineData (true, 3, false)]
	public void FourTouches_OpenEverythingOnlyWhenUnlockable (bool unlockable, int touches, bool opens) {
		MainMenu menu = Launch ();
		// Only the row with unlockable set and four touches makes one frame write every unlock key
		// and Level140 as 3; three touches or unlockable false leave them at 0.
		menu.unlockable = unlockable;
		Input.touchCount = touches;
		EngineHost.Frame ();
		Assert.Equal (opens ? 1 : 0, PlayerPrefs.GetInt ("unlockroadsigns"));
		Assert.Equal (opens ? 1 : 0, PlayerPrefs.GetInt ("unlockbase"));
		Assert.Equal (opens ? 3 : 0, PlayerPrefs.GetInt ("Level140"));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void MoreGames_OpensTheStoreOnlineAndAlertsOffline (bool online) {
		MainMenu menu = Launch ();
		// Reachability is changed only in the offline row. Online, the press opens one URL with
		// the expected store prefix and raises no alert; offline, it opens no URL and raises the
		// "NO INTERNET CONNECTION." alert.
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		Hands.Press (menu.mainMenu, "MoreGames");
		Assert.Equal (online ? 1 : 0, EngineHost.OpenedUrls.Count (u => u.StartsWith ("http://www.ralnovan.com/")));
		Assert.Equal (online ? 0 : 1, EtceteraAndroid.Alerts.Count (a => a.title == "NO INTERNET CONNECTION."));
	}

	[Theory]
	[InlineData ("Exit", true)]
	[InlineData ("Yes", true)]
	[InlineData ("No", false)]
	[InlineData ("cancel", false)]
	public void Quit_OnExitOrYesOnly (string how, bool quits) {
		MainMenu menu = Launch ();
		// The menu's quit and NOquit are subscribed to the alert events by hand, as the menu
		// itself would.
		EtceteraAndroidManager.alertButtonClickedEvent += menu.quit;
		EtceteraAndroidManager.alertCancelledEvent += menu.NOquit;
		if (how == "Exit") Hands.Press (menu.mainMenu, "Exit");
		else if (how == "cancel") EtceteraAndroid.CancelAlertForTest ();
		// Exit presses only the menu button and expects a quit. Yes and No press an alert button.
		// Cancel cancels the alert and then still presses Yes, expecting no quit.
		if (how != "Exit") EtceteraAndroid.PressAlertButtonForTest (how == "cancel" ? "Yes" : how);
		Assert.Equal (quits, EngineHost.QuitCalled);
	}

	static bool Logged (string name, string source) {
		// True when any recorded analytics event has this name and a Source parameter equal to
		// source; events from earlier steps stay in the list.
		return FlurryAnalytics.Events.Any (e => e.name == name && e.parameters ["Source"] == source);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void Download_ShowsTheDownloadOnlineAndAlertsOffline (bool online) {
		MainMenu menu = Launch ();
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		// openSnow runs first so the download is logged with Source Snow, and the pop-up is forced
		// visible so that its closing can be seen.
		menu.openSnow ();
		menu.AssetBundle_PopUp.SetActive (true);
		menu.Download ();
		Assert.False (menu.AssetBundle_PopUp.activeSelf);
		Assert.Equal (online, menu.AssetBunlde_DownloadPanel.activeSelf);
		Assert.Equal (online, menu.CanDownload);
		// Online, the download panel shows and CanDownload is set; offline, one alert is raised
		// instead. Either way, "Download Now" is logged.
		Assert.Equal (online ? 0 : 1, EtceteraAndroid.Alerts.Count);
		Assert.True (Logged ("Download Now", "Snow"));
	}

	// each answer to the pop-up closes its part and logs its event with the chapter that asked (1 snow, 2 rain, 3 free drive)
	[Theory]
	[InlineData ("Download", "Download Now")]
	[InlineData ("later_download", "Download Later")]
	[InlineData ("Cancel_download", "Abort Download")]
	public void DownloadAnswers_CloseAndLogTheirSource (string answer, string name) {
		MainMenu menu = Launch ();
		bool cancel = answer == "Cancel_download";
		// One menu is reused for _fromwhere 1 to 3, and from-1 indexes the source names, so 1 maps
		// to Snow. GetMethod finds the answer by name, so each answer must be a public instance
		// method without parameters.
		for (int from = 1; from <= 3; from++) {
			menu.AssetBundle_PopUp.SetActive (!cancel);
			// This single assignment sets CanDownload and the panel together, true only for
			// Cancel_download, so each answer starts from the opposite of the state it must leave.
			menu.AssetBunlde_DownloadPanel.SetActive (menu.CanDownload = cancel);
			menu._fromwhere = from;
			typeof (MainMenu).GetMethod (answer).Invoke (menu, null);
			Assert.False (menu.AssetBundle_PopUp.activeSelf);
			Assert.Equal (answer == "Download", menu.AssetBunlde_DownloadPanel.activeSelf);
			Assert.Equal (answer == "Download", menu.CanDownload);
			Assert.True (Logged (name, new[] { "Snow", "Rain", "Free Drive" } [from - 1]));
		}
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void GameCenter_ShowsAchievementsOrSignsIn (bool signedIn) {
		MainMenu menu = Launch ();
		PlayGameServices.SignInForTest (signedIn);
		// The authenticate count is taken after the sign-in state is set, so only the press's
		// calls count: signed in shows achievements without a new authenticate, while signed out
		// adds one authenticate call.
		int before = PlayGameServices.AuthenticateCalls;
		Hands.Press (menu.mainMenu, "GameCenter");
		Assert.Equal (signedIn ? 1 : 0, PlayGameServices.ShowAchievementsCalls);
		Assert.Equal (signedIn ? before : before + 1, PlayGameServices.AuthenticateCalls);
	}

	// "Level"+n: 0 locked (except level 1), 1 open and pulsing, 2..4 one to three stars
	[Theory]
	[InlineData (2, 0, true, 0, false)]
	[InlineData (1, 0, false, 0, false)]
	[InlineData (2, 1, false, 0, true)]
	[InlineData (2, 2, false, 1, false)]
	[InlineData (2, 3, false, 2, false)]
	[InlineData (2, 4, false, 3, false)]
	public void LevelButton_ShowsItsLockStarsOrPulse (int level, int saved, bool locked, int stars, bool pulse) {
		MainMenu menu = Launch ();
		// The saved value is written after launch but before Licence opens the chapter, so the
		// buttons read it as they are built. Star count is the number of the three images whose
		// sprite is the button's star sprite.
		PlayerPrefs.SetInt ("Level" + level, saved);
		SelectLevelButtons b = Licence (menu).GetComponentsInChildren<SelectLevelButtons> ().First (x => x.myButtonNumber == level);
		Assert.Equal (locked, b.locksprite.activeSelf);
		Assert.Equal (!locked, b.GetComponent<Button> ().interactable);
		Assert.Equal (!locked, b.star1.gameObject.activeSelf);
		Assert.Equal (stars, new[] { b.star1, b.star2, b.star3 }.Count (i => i.sprite == b.star));
		// Only a saved 1 plays the pingpong state; levels 1 and 2 at 0 differ only in the lock.
		Assert.Equal (pulse, b.GetComponent<Animator> ().lastPlayedState == "pingpong");
	}

	// the scenes loaded, in order: the chapter's environment (none for the licence and level 60), then the level
	[Theory]
	[InlineData (5, "5")]
	[InlineData (25, "basement,25")]
	[InlineData (42, "license1,42")]
	[InlineData (43, "license2,43")]
	[InlineData (44, "license3,44")]
	[InlineData (60, "60")]
	[InlineData (61, "cityday,61")]
	[InlineData (62, "citynight,62")]
	public void LevelButton_LoadsTheChaptersEnvironmentAndTheLevel (int level, string scenes) {
		Launch ();
		// freeMode is set to night first, so the assertions show that starting a chapter level
		// resets it to none. The scenario is Night only for rows whose scene list contains
		// "night", e.g. level 62 loads citynight then 62.
		Constants.freeMode = FreeMode.modes.night;
		Play (level, false);
		Assert.Equal (scenes.Split (','), EngineHost.LoadedScenes);
		Assert.Equal (scenes.Contains ("night") ? GameConstants.Scenario.Night : GameConstants.Scenario.Day, Constants.currentScenario);
		Assert.Equal (FreeMode.modes.none, Constants.freeMode);
	}

	[Theory]
	[InlineData (FreeMode.modes.day, "cityday,free")]
	[InlineData (FreeMode.modes.night, "citynight,free")]
	[InlineData (FreeMode.modes.snow, "citysnowday,free")]
	[InlineData (FreeMode.modes.rain, "citydayrain,free")]
	[InlineData (FreeMode.modes.roadsignsdaymode, "roadsigns,freeRoadSigns")]
	public void FreeDrive_LoadsTheModesCityAndTheFreeLevel (FreeMode.modes mode, string scenes) {
		MainMenu menu = Launch ();
		Hands.Press (menu.titleBar, "Chapters");
		ModeselectionScript.instance.showLevelSelectPanel ();
		// The child path uses the enum's name, e.g. "Free night/Button". The test waits until a
		// GameManager exists, then expects the city environment followed by the free level, or
		// roadsigns followed by freeRoadSigns.
		Hands.Press (ModeselectionScript.instance.LevelSelectPanel, "Free " + mode + "/Button");
		Host.Until (() => GameManager.gameManager != null);
		Assert.Equal (scenes.Split (','), EngineHost.LoadedScenes);
		Assert.Equal (mode, Constants.freeMode);
	}

	[Fact]
	public void Arrows_MoveBetweenTheChaptersPages () {
		LevelSelectionAnim anim = Licence (Launch ()).LevelSelectAnimReference;
		// Right starts the slide to panel 1 and disables itself at once. A second Right on the
		// last panel leaves currentPanel at 1. The 0.4 s waits let each slide finish before the
		// next press.
		anim.right.onClick.Invoke ();
		Assert.Equal (1, anim.currentPanel);
		Assert.Equal ("slideInRight", anim.panels [1].GetComponent<Animator> ().lastPlayedState);
		Assert.False (anim.right.interactable);
		Host.Wait (0.4f);
		anim.right.onClick.Invoke ();
		Host.Wait (0.4f);
		Assert.Equal (1, anim.currentPanel);
		Assert.False (anim.panels [0].activeSelf);
		Assert.True (anim.panels [1].activeSelf);
		anim.left.onClick.Invoke ();
		Host.Wait (0.4f);
		// After the first Left reaches panel 0, the second Left changes nothing and leaves Left
		// disabled.
		anim.left.onClick.Invoke ();
		Assert.Equal (0, anim.currentPanel);
		Assert.True (anim.panels [0].activeSelf);
		Assert.False (anim.panels [1].activeSelf);
		Assert.False (anim.left.interactable);
	}

	[Fact]
	public void NextAndPrev_PageTheLevelSelection () {
		LevelSelection select = Licence (Launch ());
		Assert.False (select.prevButton.activeSelf);
		// Next shows the second page and hides Next, and Prev restores the first page, hiding Prev
		// again.
		Hands.Press (select, "Next");
		Assert.True (select.panels [1].activeSelf);
		Assert.False (select.panels [0].activeSelf);
		Assert.False (select.nextButton.activeSelf);
		Hands.Press (select, "Prev");
		Assert.True (select.panels [0].activeSelf);
		Assert.False (select.panels [1].activeSelf);
		Assert.True (select.nextButton.activeSelf);
		Assert.False (select.prevButton.activeSelf);
	}

	// a mouse drag of dx pixels from the remembered page; less than 100 px or past either end does nothing
	[Theory]
	[InlineData (0, -300, 1)]
	[InlineData (1, 300, 0)]
	[InlineData (0, -60, 0)]
	[InlineData (1, 60, 1)]
	[InlineData (0, 300, 0)]
	[InlineData (1, -300, 1)]
	public void Swipe_TurnsThePage (int page, float dx, int turnedTo) {
		MainMenu menu = Launch ();
		// The start page is saved as status before the chapter opens, and the 0.3 s wait lets
		// opening settle. For example, page 0 with dx -300 turns to 1, while dx -60 stays, being
		// under 100 px.
		PlayerPrefs.SetInt ("status", page);
		LevelSelectionAnim anim = Licence (menu).LevelSelectAnimReference;
		Host.Wait (0.3f);
		Hands.Drag (dx);
		Host.Wait (0.4f);
		Assert.Equal (turnedTo, anim.currentPanel);
		Assert.True (anim.panels [turnedTo].activeSelf);
		Assert.False (anim.panels [1 - turnedTo].activeSelf);
	}

	// each chapter reopens on the page its "status" key remembers (rain is status6, snow status5)
	[Theory]
	[InlineData (0, "status")]
	[InlineData (1, "status2")]
	[InlineData (2, "status3")]
	[InlineData (3, "status4")]
	[InlineData (4, "status6")]
	[InlineData (5, "status5")]
	[InlineData (6, "status7")]
	public void Chapter_ReopensOnItsRememberedPage (int chapter, string key) {
		// LockedBuild is cleared so every chapter opens. The chapter's key is set to 1 and its
		// open action called; index 4, for example, is rain with status6.
		Scenes.LockedBuild = false;
		MainMenu menu = Launch ();
		PlayerPrefs.SetInt (key, 1);
		Action[] open = { menu.OpenDrivingTest, menu.OpenBasementParking, menu.OpencarTest, menu.opencity, menu.openRain, menu.openSnow, menu.openRoadSigns };
		open [chapter] ();
		Assert.Equal (1, Chapters (menu) [chapter].GetComponent<LevelSelectionAnim> ().currentPanel);
	}

	// the chapters' scroller starts at the last played chapter's point, and snaps to the nearest point when let go
	[Theory]
	[InlineData (5, 0, -500, -800)]
	[InlineData (25, -800, -1300, -1600)]
	[InlineData (45, -1600, -300, 0)]
	public void Snap_ScrollsToTheLastChapterThenToTheNearestPoint (int lastPlayed, float at, float letGo, float snapsTo) {
		MainMenu menu = Launch ();
		GameConstants.lastPlayedLevel = lastPlayed;
		Hands.Press (menu.titleBar, "Chapters");
		Snap snap = menu.modeselctionscreen.GetComponent<Snap> ();
		// The scroller is placed halfway to the start point, and 2 s must carry it there. Holding
		// the mouse while moving it and running a frame makes the release a drag end, so it
		// settles on the nearest of the points 0, -800 and -1600. For example, -1300 is 300 from
		// -1600 and 500 from -800, so it snaps to -1600.
		snap.scroller.anchoredPosition = new Vector2 (at / 2, 0);
		Host.Wait (2);
		// A precision of 0 rounds both values to whole pixels before comparing.
		Assert.Equal (at, snap.scroller.anchoredPosition.x, 0);
		Input.SetMouseButton (0, true);
		snap.scroller.anchoredPosition = new Vector2 (letGo, 0);
		EngineHost.Frame ();
		Input.SetMouseButton (0, false);
		Host.Wait (2);
		Assert.Equal (snapsTo, snap.scroller.anchoredPosition.x, 0);
	}

	[Fact]
	public void LevelSelectSettings_SoundPagesAndDriveSide () {
		LevelSelection s = Licence (Launch ());
		// Each press of the sound button flips both AudioListener.volume and the saved Volume
		// between 0 and 1.
		s.SoundButton.onClick.Invoke ();
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("Volume"));
		Assert.Same (s.SoundOFF, s.SoundButton.image.sprite);
		s.SoundButton.onClick.Invoke ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("Volume"));
		s.HelpButton.onClick.Invoke ();
		Assert.True (s.Tutorial.activeSelf);
		// The same BackButton closes the tutorial here and the settings page at the end, each time
		// returning to the level panel.
		s.BackButton.GetComponent<Button> ().onClick.Invoke ();
		Assert.False (s.Tutorial.activeSelf);
		Assert.Same (s.HelpOrange, s.HelpButton.image.sprite);
		Assert.True (s.LevelSelectPanel.activeSelf);
		s.SettingsButton.onClick.Invoke ();
		Assert.True (s.SettingsPage.activeSelf);
		Assert.False (s.LevelSelectPanel.activeSelf);
		Hands.Press (s.SettingsPage, "TutorialTab");
		Assert.True (s.TutorialPage.activeSelf);
		Assert.False (s.ControlsPage.activeSelf);
		Hands.Press (s.SettingsPage, "ControlsTab");
		Assert.False (s.TutorialPage.activeSelf);
		Assert.True (s.ControlsPage.activeSelf);
		// RHC saves drive as 2 and LHC saves 1; the chosen side's button turns non-interactable,
		// so only the other side can be pressed.
		s.RHC.onClick.Invoke ();
		Assert.Equal (2, PlayerPrefs.GetInt ("drive"));
		Assert.False (s.RHC.interactable);
		s.LHC.onClick.Invoke ();
		Assert.Equal (1, PlayerPrefs.GetInt ("drive"));
		Assert.False (s.LHC.interactable);
		Assert.True (s.RHC.interactable);
		s.BackButton.GetComponent<Button> ().onClick.Invoke ();
		Assert.False (s.SettingsPage.activeSelf);
		Assert.True (s.LevelSelectPanel.activeSelf);
	}

	// the level select starts with the saved sound and drive side, and the settings page hides the title of the page shown
	[Theory]
	[InlineData (1, 1, 0)]
	[InlineData (2, 0, 1)]
	public void LevelSelect_StartsFromTheSavedSettings (int drive, int volume, int page) {
		MainMenu menu = Launch ();
		// The prefs are written after launch but before Licence opens the chapter, so
		// LevelSelection reads them on opening. drive 2 leaves LHC interactable, and Volume 1
		// shows SoundON.
		PlayerPrefs.SetInt ("drive", drive);
		PlayerPrefs.SetInt ("Volume", volume);
		PlayerPrefs.SetInt ("status", page);
		LevelSelection s = Licence (menu);
		Assert.Equal (drive == 2, s.LHC.interactable);
		Assert.Equal (drive == 1, s.RHC.interactable);
		Assert.Same (volume == 1 ? s.SoundON : s.SoundOFF, s.SoundButton.image.sprite);
		s.SettingsButton.onClick.Invoke ();
		// The settings page shows LevelSelectText only when page 1 was saved, and AlsoPlayText
		// only for page 0.
		Assert.Equal (page == 1, s.LevelSelectText.activeSelf);
		Assert.Equal (page == 0, s.AlsoPlayText.activeSelf);
	}

	// the scenes loaded after each; settings open only while no page is turning
	[Theory]
	[InlineData ("Back", "Chapters")]
	[InlineData ("GoToGarage", "Car Select Menu")]
	[InlineData ("GoToMainMenu", "0,Garage")]
	[InlineData ("OpenSettings", "0,Settings")]
	[InlineData ("OpenSettings while turning", "0")]
	public void Navigation_LoadsItsScenes (string handler, string scenes) {
		LevelSelection s = Licence (Launch ());
		// The " while turning" suffix first calls RightBtn so that a slide is in progress;
		// splitting on the space keeps only the public method name for GetMethod.
		if (handler.EndsWith (" while turning")) s.LevelSelectAnimReference.RightBtn ();
		typeof (LevelSelection).GetMethod (handler.Split (' ') [0]).Invoke (s, null);
		Host.Wait (0.1f);
		// Scenes are compared in load order after 0.1 s, e.g. "0,Settings" is scene 0 then
		// Settings. OpenSettings during a slide loads only 0 and logs no "Open settings" event.
		Assert.Equal (scenes.Split (','), EngineHost.LoadedScenes);
		Assert.Equal (handler == "OpenSettings" ? 1 : 0, FlurryAnalytics.Events.Count (e => e.name == "Open settings"));
	}
}
