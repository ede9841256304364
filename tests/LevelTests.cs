// A level: start, driving, parking, win, time limit, level end, time trial, props, free drive, loading, drive side.
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a level with Play(n), or from the menu, and drives it with trigger messages,
/// button invokes and waits. It then reads the GameManager, the UIManager, PlayerPrefs and the
/// scene list the host records.
/// </summary>
public class LevelTests : World {

	// each spot in turn feels the stopped car standing in it, as the physics would tell it
	static void ParkAll () {
		// The spots are touched in allParkings order. This matters because a later spot becomes
		// current only once the one before it has taken the car (see ParkInOrder). The wait lets
		// the level react to the last spot.
		foreach (MainParker spot in GameManager.gameManager.allParkings) Host.Touch (spot, "OnTriggerStay");
		Host.Wait (0.1f);
	}

	static void Press (string button) {
		// The end-panel buttons are found by child name and clicked through onClick, not through
		// Hands.
		UIManager.ui.levelEndPanel.transform.Find (button).GetComponent<Button> ().onClick.Invoke ();
	}

	static void AwaitLevel (string level) {
		// Polls until a GameManager exists and the level's scene is in the loaded list. The extra
		// 0.1 s lets the new level's scripts start before any checks.
		Host.Until (() => GameManager.gameManager != null && EngineHost.LoadedScenes.Contains (level));
		Host.Wait (0.1f);
	}

	[Fact]
	public void LevelStart_TakesTheGarageCarWithLivesArrowCompassAndChapterName () {
		PlayerPrefs.SetInt ("Car", 3);
		GameManager gm = Play (62, false);
		GameObject[] cars = Object.FindObjectOfType<AllCarsContainer> ().allCars;
		// With "Car" set to 3, index 3 must be the only active car of the container.
		Assert.Equal (new[] { 3 }, Enumerable.Range (0, cars.Length).Where (i => cars [i].activeSelf));
		Assert.Same (cars [3].GetComponent<VehicleControl> (), gm.myCar);
		Assert.NotNull (cars [3].GetComponentInChildren<Compass> ());
		Assert.Equal (GameManager.AllGameStates.WAITING, gm.currentGameState);
		// A fresh level has 6 damage, shown as three full lives and a fourth that is empty and
		// hidden.
		Assert.Equal (6, gm.currentDamage);
		Assert.Equal (new[] { 1f, 1f, 1f, 0f }, UIManager.ui.lives.Select (l => l.GetComponent<Image> ().fillAmount));
		Assert.False (UIManager.ui.lives [3].activeSelf);
		Assert.False (UIManager.ui.timer.gameObject.activeSelf);
		// The arrow starts 5 units above the first spot, as it does for each later spot in
		// ParkInOrder.
		Assert.Equal (new Vector3 (0, 5, 40), gm.arrow.position);
		// Level 62 is the second level of the chapter that starts at 61, so its name reads 2 after
		// the mode prefix.
		Assert.Equal ("CD - 2", GameConstants.curentmode + gm.levelname);
		Assert.Contains (FlurryAnalytics.Events, e => e.name == "Level 2 Start");
	}

	[Fact]
	public void Driving_PedalsAndWheelMoveTheCarTheSpeedShowsAndTheCameraFollows () {
		GameManager gm = Play (21);
		Transform car = gm.myCar.transform;
		UIManager.ui.Accelerator (1);
		// One second at full throttle must carry the car past z 2 and show a speed between 18 and
		// 25.
		Host.Wait (1);
		Assert.True (car.position.z > 2);
		Assert.InRange (int.Parse (UIManager.ui.speedText.text), 18, 25);
		Vector2 wheel = UIManager.ui.steering.transform.position;
		Input.mousePosition = wheel + Vector2.up * 100;
		// The press starts 100 pixels above the wheel centre, and one frame grabs the wheel.
		// Moving the pointer 100 pixels to the right then turns it a quarter turn clockwise, which
		// should yaw the car right.
		Input.SetMouseButton (0, true);
		EngineHost.Frame ();
		Input.mousePosition = wheel + Vector2.right * 100;
		Host.Wait (1);
		Assert.InRange (car.eulerAngles.y, 10, 180);
		// The camera's resting point is 13.33 behind the car and 6.5 above it. It must be within
		// 0.5 of that point after a second of turning.
		Vector3 behind = car.position - car.forward * 13.33f + Vector3.up * 6.5f;
		Assert.True (Vector3.Distance (behind, Camera.main.transform.position) < 0.5f);
	}

	[Fact]
	public void Blinkers_ToggleOneSideAtATime () {
		VehicleControl car = Play (21).myCar;
		Blinkers left = Find<Blinkers> ("LeftBlinker"), right = Find<Blinkers> ("RightBlinker");
		left.GetComponentInChildren<Button> ().onClick.Invoke ();
		Assert.True (car.leftBlinker.activeSelf && left.myChild.activeSelf);
		right.GetComponentInChildren<Button> ().onClick.Invoke ();
		Assert.True (car.rightBlinker.activeSelf && right.myChild.activeSelf);
		// Turning the right blinker on turns the left one off, on both the car and the button.
		Assert.False (car.leftBlinker.activeSelf || left.myChild.activeSelf);
		// Pressing the active side a second time turns it off.
		right.GetComponentInChildren<Button> ().onClick.Invoke ();
		Assert.False (car.rightBlinker.activeSelf || right.myChild.activeSelf);
	}

	[Fact]
	public void Camera_DucksUnderAnObstacleAndStopsAtAWall () {
		Play (21);
		CarCameras cam = Find<CarCameras> ("Main Camera");
		cam.SendMessage ("OnTriggerEnter", Thing ("Obstacle"));
		Host.Wait (1);
		// An obstacle trigger makes the camera close in to distance 6 and drop to a height between
		// 2 and 3.
		Assert.Equal (6, cam.distance);
		Assert.InRange (cam.height, 2, 3);
		cam.SendMessage ("OnTriggerEnter", Thing ("wall"));
		Assert.True (cam.stopCameraUpdate);
	}

	// leaving the obstacle before the duck has settled: the camera rises back at once, the duck's lerps stopped
	[Fact]
	public void Camera_LeavingAnObstacleMidDuckRisesBack () {
		Play (21);
		CarCameras cam = Find<CarCameras> ("Main Camera");
		Collider obstacle = Thing ("Obstacle");
		cam.SendMessage ("OnTriggerEnter", obstacle);
		Host.Wait (0.1f);
		cam.SendMessage ("OnTriggerExit", obstacle);
		// The height is taken at the moment of exit, so any rise after this shows the duck was cut
		// short.
		float height = cam.height;
		Host.Wait (0.1f);
		Assert.True (cam.height > height);
		Host.Wait (1);
		// After a second the camera is back at its resting 13.33 distance and about 6.5 high.
		Assert.Equal (13.33f, cam.distance);
		Assert.InRange (cam.height, 6.5f, 6.7f);
	}

	static Collider Thing (string tag) {
		// The object is both named and tagged by the argument, so Find and tag checks can both see
		// it. The BoxCollider is returned so it can go as the argument of trigger messages.
		GameObject go = new GameObject (tag);
		go.tag = tag;
		return go.AddComponent<BoxCollider> ();
	}

	[Fact]
	public void ParkInOrder_EachSpotTakesTheCarAndTheArrowAndCompassMoveOn () {
		GameManager gm = Play (21);
		MainParker[] spots = gm.allParkings;
		// Spot 1 stays inactive until spot 0 takes the car.
		Assert.False (spots [1].gameObject.activeSelf);
		Assert.True (Host.ParkAt (spots [0]));
		Assert.True (UIManager.ui.goodText.activeSelf);
		Assert.False (spots [0].gameObject.activeSelf);
		Assert.Same (spots [1].gameObject, gm.currentParkingspot);
		// After spot 0 takes the car, the arrow moves to 5 units above the new current spot.
		Assert.Equal (spots [1].transform.position + Vector3.up * 5, gm.arrow.position);
		Assert.True (Host.ParkAt (spots [1]));
		Assert.Same (spots [2].gameObject, gm.currentParkingspot);
		// Two parkings do not finish the level, because spot 2 is still current.
		Assert.Equal (GameManager.AllGameStates.INGAME, gm.currentGameState);
	}

	// a spot takes the car only standing still; a checkpoint takes it rolling, and counts once
	[Theory]
	[InlineData (0, 0f, true)]
	[InlineData (0, 1f, false)]
	[InlineData (1, 1f, true)]
	public void Spots_TakeTheCarStoppedCheckpointsRolling (int spot, float driven, bool taken) {
		MainParker[] spots = Play (21).allParkings;
		// For the spot 1 row, spot 0 is taken first so that spot 1 becomes current.
		if (spot > 0) Host.Touch (spots [0], "OnTriggerStay");
		UIManager.ui.Accelerator (driven);
		Host.Wait (driven);
		// The plain touch (the entering message) comes before the stay message, as a car driving
		// in would produce them.
		Host.Touch (spots [spot]);
		Host.Touch (spots [spot], "OnTriggerStay");
		// A spot shows it has taken the car by disabling its MainParker.
		Assert.Equal (taken, !spots [spot].enabled);
		// checkpointsGain counts 1 only when the spot taken is a checkpoint.
		Assert.Equal (taken && spots [spot].isCheckpoint ? 1 : 0, GameConstants.checkpointsGain);
	}

	[Fact]
	public void ReversePointer_ShowsForTheSpotThatWantsIt () {
		GameManager gm = Play (21);
		Host.ParkAt (gm.allParkings [0]);
		// After spot 0, the next spot asks for the reverse pointer, so the car's pointing arrows
		// show.
		Assert.True (gm.myCar.GetComponentInChildren<DisplayPointer> ().pointingArrows.activeSelf);
	}

	[Fact]
	public void Win_SavesStarsOpensTheNextLevelAndChapterAndShowsTheStars () {
		// Levels 61 to 69 are pre-set with 4, that is 3 stars each, before the chapter's last
		// level is won.
		for (int n = 61; n < 70; n++) PlayerPrefs.SetInt ("Level" + n, 4);
		GameManager gm = Play (70);
		// Three restricted-area touches cost 3 lives, so the win below earns 2 stars, saved as 3.
		for (int i = 0; i < 3; i++) Host.Touch (Find<RestrictedArea> ("RestrictedArea"));
		Win ();
		Assert.Equal (GameManager.AllGameStates.OTHER, gm.currentGameState);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level70"));
		// The next level is opened with 1, meaning no stars yet.
		Assert.Equal (1, PlayerPrefs.GetInt ("Level71"));
		Assert.Equal (1, PlayerPrefs.GetInt ("status4"));
		Assert.Contains (GameConstants.SUPER_BUS, PlayGameServices.UnlockedAchievements);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockbase"));
		// The win also opens the basement chapter: unlockbase is set and its first level, 21, is
		// opened.
		Assert.Equal (1, PlayerPrefs.GetInt ("Level21"));
		Assert.True (UIManager.ui.levelEndPanel.activeSelf);
		// Two of the three star images show, matching the 2 stars earned.
		Assert.Equal (new[] { true, true, false }, UIManager.ui.stars.Select (s => s.activeSelf));
		Assert.True (UIManager.ui.GetComponent<LevelEnd> ().winScreen.activeInHierarchy);
	}

	// 0-1 lives lost: 3 stars, 2-3: 2, 4-5: 1 ("Level"+n holds stars + 1); a better score stays
	[Theory]
	[InlineData (0, 0, 4)]
	[InlineData (1, 0, 4)]
	[InlineData (2, 0, 3)]
	[InlineData (3, 0, 3)]
	[InlineData (4, 0, 2)]
	[InlineData (5, 0, 2)]
	[InlineData (5, 4, 4)]
	public void Stars_FromLivesLost (int lost, int before, int saved) {
		PlayerPrefs.SetInt ("Level21", before);
		Play (21);
		for (int i = 0; i < lost; i++) Host.Touch (Find<RestrictedArea> ("RestrictedArea"));
		ParkAll ();
		// For example, 5 lives lost earns 1 star (saved as 2), but a stored 4 is kept. With
		// nothing stored, the new value is written.
		Assert.Equal (saved, PlayerPrefs.GetInt ("Level21"));
	}

	// each chapter saves its last level (nextLevelName 0) under its own key
	[Theory]
	[InlineData (20)]
	[InlineData (40)]
	[InlineData (60)]
	[InlineData (80)]
	[InlineData (100)]
	[InlineData (120)]
	[InlineData (140)]
	public void Stars_SavedUnderTheLastLevelOfEachChapter (int n) {
		Play (n);
		ParkAll ();
		// A level with no lives lost saves 3 stars, stored as 4.
		Assert.Equal (4, PlayerPrefs.GetInt ("Level" + n));
	}

	// the bus chapter's last level (nextLevelName 0) saves its stars under level 20
	[Fact]
	public void Stars_BusChaptersLastLevelSavedUnderLevel20 () {
		Play (20);
		// The mode is switched after Play, before parking, so the bus mode decides where the stars
		// are stored.
		GameConstants.constants.currentMode = GameConstants.Modes.Best_Bus;
		ParkAll ();
		Assert.Equal (4, PlayerPrefs.GetInt ("Level20"));
		// The Level10 key must stay untouched.
		Assert.Equal (0, PlayerPrefs.GetInt ("Level10"));
	}

	// a win that reaches the rain or the snow chapter's stars (thresholds as the settings document sets them)
	// opens that chapter's first level
	[Theory]
	[InlineData ("unlockRain", 81)]
	[InlineData ("unlockSnow", 101)]
	public void Win_OpensRainOrSnowAtItsStars (string key, int firstLevel) {
		// The basement and car test chapters are marked open, so this test is only about rain and
		// snow.
		PlayerPrefs.SetInt ("unlockbase", 1);
		PlayerPrefs.SetInt ("unlockCarTest", 1);
		Play (61);
		// In the rain row both thresholds are 3 and only the rain results are checked. In the snow
		// row revive_5_stars is raised to 100, so only revive_4_stars (3) can be met and the snow
		// chapter must open from it.
		GameConstants.revive_5_stars = key == "unlockRain" ? 3 : 100;
		GameConstants.revive_4_stars = 3;
		ParkAll ();
		Assert.Equal (1, PlayerPrefs.GetInt (key));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level" + firstLevel));
		// Level 41 stays closed: this win opens only the chapter under test.
		Assert.Equal (0, PlayerPrefs.GetInt ("Level41"));
	}

	[Fact]
	public void TimeLimit_CountsDownAndEndsWithTimeUp () {
		GameManager gm = Play (1);
		Host.Wait (2);
		Assert.False (UIManager.ui.levelEndPanel.activeSelf);
		// The timer shows the whole seconds left. For example, a 60 s limit 2 s after load reads
		// "58".
		Assert.Equal ((gm.maxTimeInSeconds - (int)Time.timeSinceLevelLoad).ToString (), UIManager.ui.timer.text);
		// Waiting the whole limit again is sure to pass it and end the level.
		Host.Wait (gm.maxTimeInSeconds);
		Assert.True (GameManager.levelEnd && UIManager.ui.levelEndPanel.activeSelf);
		Assert.Equal ("Time Up", GameData.reasonToLose);
	}

	// Next after a win loads the next level with its chapter's environment, or the menu after a chapter's last level
	[Theory]
	[InlineData (1, "2")]
	[InlineData (21, "basement,22")]
	[InlineData (41, "license1,42")]
	[InlineData (59, "60")]
	[InlineData (61, "citynight,62")]
	[InlineData (81, "citynightrain,82")]
	[InlineData (101, "citysnownight,102")]
	[InlineData (121, "roadsigns,122")]
	[InlineData (100, "0")]
	public void Next_LoadsTheNextLevelWithItsEnvironment (int n, string scenes) {
		Play (n);
		ParkAll ();
		UIManager.ui.nextButton.onClick.Invoke ();
		Host.Wait (0.5f);
		Assert.Equal (scenes, string.Join (",", EngineHost.LoadedScenes));
	}

	// a licence or a chapter-complete panel instead of Next
	[Theory]
	[InlineData (21, true, true, "")]
	[InlineData (140, false, true, "")]
	[InlineData (60, false, false, "YOU HAVE COMPLETED CAR CONTROL. COMPLETE ALL CHAPTERS TO GET YOUR LICENSE!")]
	[InlineData (80, false, false, "STAY TUNED TO EXPLORE MORE OF CITY WITH YOUR FRIENDS!")]
	public void ChapterEnd_ShowsItsPanel (int n, bool licenceEarned, bool licence, string text) {
		// Levels 20, 40 and 60 at 2 (1 star each) count as the licence earned.
		if (licenceEarned) foreach (int last in new[] { 20, 40, 60 }) PlayerPrefs.SetInt ("Level" + last, 2);
		Play (n);
		ParkAll ();
		UIManager.ui.nextButton.onClick.Invoke ();
		Host.Wait (0.5f);
		Assert.Equal (licence, UIManager.ui.licensePanel.activeSelf);
		Assert.Equal (!licence, UIManager.ui.noLicense.activeSelf);
		Assert.Equal (text, UIManager.ui.Licence_condition.text);
		// The panel appears in place of loading the next level, so the played level is still
		// loaded.
		Assert.Contains (n.ToString (), EngineHost.LoadedScenes);
	}

	[Fact]
	public void RetryReloadsTheLevelAndHomeGoesToTheMenu () {
		int n = 11;
		GameManager first = Play (n);
		ParkAll ();
		Press ("Retry");
		// Waits for a GameManager other than the first, because the old one may still exist during
		// the reload.
		Host.Until (() => GameManager.gameManager != first && GameManager.gameManager != null);
		Assert.Contains (n.ToString (), EngineHost.LoadedScenes);
		Assert.Equal (GameManager.AllGameStates.WAITING, GameManager.gameManager.currentGameState);
		Press ("Home");
		Host.Wait (0.1f);
		// Home leaves only the menu scene loaded.
		Assert.Equal (new[] { "0" }, EngineHost.LoadedScenes);
		Assert.True (MainMenu.menu.mainMenu.activeSelf);
	}

	[Fact]
	public void TimeTrial_HandsControlToTheNextCarAfterAParking () {
		GameManager gm = Play (60);
		TimeTrail trial = Find<TimeTrail> ("TimeTrail");
		Assert.Same (trial.cars [0].GetComponent<VehicleControl> (), gm.myCar);
		// Parking the first car hands control to cars[1].
		Assert.True (Host.ParkAt (gm.allParkings [0]));
		Assert.Same (trial.cars [1].GetComponent<VehicleControl> (), gm.myCar);
		// The parked car is made kinematic so it no longer moves.
		Assert.True (trial.cars [0].GetComponent<Rigidbody> ().isKinematic);
		Host.Wait (3);
		// After 3 s the parked car is deactivated and the trial camera follows the new car.
		Assert.False (trial.cars [0].activeSelf);
		Assert.Same (trial.cars [1].transform, trial.cam.target);
	}

	// gates and barriers open as the car comes, the checkpoint ring spins, the camera animation stops after 5 s
	[Theory]
	[InlineData ("GateToggle", 0, "Gate", "closeleft", "openleft")]
	[InlineData ("GatePass", 0, "Barrier", "idel", "Exit_Stoper_Animation")]
	[InlineData (null, 0, "CheckpointRing", "CheckPoint_Rotation", "CheckPoint_Rotation")]
	[InlineData (null, 5, "CameraAnimation", null, "Empty")]
	public void Props_Animate (string touched, float wait, string animated, string before, string after) {
		Play (21);
		Animator anim = Find<Animator> (animated);
		Assert.Equal (before, anim.lastPlayedState);
		if (touched != null) Host.Touch (Find<Transform> (touched));
		Host.Wait (wait);
		Assert.Equal (after, anim.lastPlayedState);
	}

	[Fact]
	public void AiTraffic_StartsOnItsTriggerAndWaitsForTheCar () {
		Play (21);
		SWS.minimalMove ai = Find<SWS.minimalMove> ("AICar");
		// The trigger starts the AI car along its path, so after a second it is past z 4.
		Host.Touch (Find<SWS.TriggerVehicle> ("AITrigger"));
		Host.Wait (1);
		Assert.True (ai.transform.position.z > 4);
		// The player car touching the AI car makes it wait, so its z must not change for 0.5 s.
		Host.Touch (ai);
		float z = ai.transform.position.z;
		Host.Wait (0.5f);
		Assert.Equal (z, ai.transform.position.z);
		// a waiting car held upright keeps its heading
		ai.GetComponent<SWS.AiBehave> ().fixedRotation = true;
		// The car is tilted 10 degrees on z. One frame with fixedRotation must remove the tilt and
		// keep the 90 degree heading, to 2 decimal places.
		ai.transform.localRotation = Quaternion.Euler (0, 90, 10);
		EngineHost.Frame ();
		Assert.Equal (90, ai.transform.localEulerAngles.y, 2);
		Assert.Equal (0, ai.transform.localEulerAngles.z, 2);
		// The player leaving its trigger lets the car drive on past where it waited.
		Host.Touch (ai, "OnTriggerExit");
		Host.Wait (1.5f);
		Assert.True (ai.transform.position.z > z);
	}

	// the tick mark, hidden until it is asked for, shows for 2 s
	[Fact]
	public void TickMark_ShowsFromHiddenForTwoSeconds () {
		Play (21);
		TickmarkScript tick = Find<TickmarkScript> ("Tickmark");
		// Hiding it first checks that showTickMark activates the object itself.
		tick.gameObject.SetActive (false);
		tick.showTickMark ();
		Assert.True (tick.gameObject.activeSelf);
		// 2.1 s leaves a margin over the 2 s it shows.
		Host.Wait (2.1f);
		Assert.False (tick.gameObject.activeSelf);
	}

	[Fact]
	public void ConeHidesWhenTouchedAndTheSignSitsOnTheRoad () {
		Play (21);
		DisableOnTOuch cone = Find<DisableOnTOuch> ("Cone");
		Host.Touch (cone);
		// Only the cone's renderer is switched off.
		Assert.False (cone.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (0.15f, Find<AdjustPosition> ("Sign").transform.position.y, 3);
	}

	[Fact]
	public void SeamlessCity_SwapsCityAndRoadSignsAndCarriesTheCarThroughTheTunnel () {
		ModeselectionScript modes = Launch ().modeselctionscreen.GetComponent<ModeselectionScript> ();
		// The stars are raised to revive_6_stars so the free drive card can open. The card sits on
		// the second page, reached with Right.
		Hands.Stars (GameConstants.revive_6_stars);
		modes.gameObject.SetActive (true);
		Hands.Press (modes, "Right");
		Hands.Press (modes, "Page 1/Card unlockFree/Open");
		Find<FreeMode> ("Free day").GetComponentInChildren<Button> ().onClick.Invoke ();
		AwaitLevel ("free");
		// Free day loads the city environment, the level and the tunnel piece, in that order.
		Assert.Equal ("cityday,free,HS_TunnelPart", string.Join (",", EngineHost.LoadedScenes));
		Host.Touch (Find<SeamlessLevelManager> ("ToRoadSigns"));
		Host.Wait (2.1f);
		// After 2.1 s the city scene has been unloaded and road signs loaded at the end, while the
		// level and tunnel stay loaded. ToCity below reverses the swap.
		Assert.Equal ("free,HS_TunnelPart,roadsigns", string.Join (",", EngineHost.LoadedScenes));
		Host.Touch (Find<SeamlessLevelManager> ("ToCity"));
		Host.Wait (2.1f);
		Assert.Equal ("free,HS_TunnelPart,cityday", string.Join (",", EngineHost.LoadedScenes));
		GameManager.gameManager.myCar.transform.position = new Vector3 (5, 0, 7);
		// The tunnel fade reloads the level, which shows as a new GameManager. The car placed at
		// (5, 0, 7) must keep that position through the reload.
		Host.Touch (Find<SeamlessLevelManager> ("TunnelFade"));
		GameManager before = GameManager.gameManager;
		Host.Until (() => GameManager.gameManager != before);
		Host.Wait (0.1f);
		Assert.Equal (new Vector3 (5, 0, 7), GameManager.gameManager.myCar.transform.position);
	}

	// the loading screen goes 2 s after the level loads, or at once before the first level ever finished
	[Theory]
	[InlineData (1, 1.7f, true)]
	[InlineData (1, 2f, false)]
	[InlineData (0, 0f, false)]
	public void LoadingScreen_RemovesItself (int firstTime, float wait, bool shown) {
		PlayerPrefs.SetInt ("First Time", firstTime);
		Play (21, false);
		Host.Wait (wait);
		Assert.Equal (shown, Object.FindObjectOfType<LoadingScene> () != null);
	}

	[Fact]
	public void LoadLevelWithPercentage_ShowsTheScreenUntilTheLevelLoads () {
		Play (21);
		Loading.load.LoadLevelWithPercentage ("1");
		// The percentage shows as soon as the load starts and hides once scene "1" has loaded.
		Assert.True (Loading.load.loadingPercent.gameObject.activeSelf);
		AwaitLevel ("1");
		Assert.False (Loading.load.loadingPercent.gameObject.activeSelf);
	}

	[Fact]
	public void DriveSide_TheSettingsInALevelSwitchTheWheelAndPedals () {
		// A "drive" value of 2 means right-hand drive: the wheel on the right (x > 0) and the
		// pedals on the left.
		PlayerPrefs.SetInt ("drive", 2);
		GameManager gm = Play (21);
		Assert.Equal (GameManager.allDrives.RIGHT_HAND, gm.currentDrive);
		Assert.True (UIManager.ui.steeringWheel.anchoredPosition.x > 0 && UIManager.ui.pedals.anchoredPosition.x < 0);
		Hands.Press (UIManager.ui, "Settings");
		LevelSelection settings = UIManager.ui.transform.Find ("Pause").GetComponent<LevelSelection> ();
		Assert.True (settings.gameObject.activeSelf);
		// One frame passes between opening the pause panel and pressing its settings button.
		EngineHost.Frame ();
		settings.SettingsButton.onClick.Invoke ();
		Assert.True (settings.SettingsPage.activeSelf);
		settings.LHC.onClick.Invoke ();
		Assert.Equal (GameManager.allDrives.LEFT_HAND, gm.currentDrive);
		Assert.True (UIManager.ui.steeringWheel.anchoredPosition.x < 0 && UIManager.ui.pedals.anchoredPosition.x > 0);
		// Switching to left-hand drive swaps both controls to the other side and saves 1 under
		// "drive".
		Assert.Equal (1, PlayerPrefs.GetInt ("drive"));
	}
}
