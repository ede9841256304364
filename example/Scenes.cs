// The host's part: every scene the game loads, built in code (engine scenes are not written) with the plainest
// objects and serialized values its jobs need; sprites, materials and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register ties each scene name and build index to a builder, and EngineHost runs that builder to
/// create the scene's objects when the scene loads. Levels 1 to 140 use their own number as both
/// name and index, Loading takes 141, the seventeen environments take 142 to 158, and the two
/// free-drive scenes take 159 and 160.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Read when the menu is built, not when Register runs, so a new value takes effect the next
	/// time scene 0 is loaded.
	/// </summary>
	public static string SettingsUrl = "http://127.0.0.1:8642/games/init";
	public static bool LockedBuild = true;
	/// <summary>
	/// Sizes the car arrays in the garage, in every level's AllCarsContainer and in the garage's
	/// StarsRequired loop, so all of them index cars 0 to 10.
	/// </summary>
	public const int CarCount = 11;
	/// <summary>
	/// Three spots in one lane along the z axis, 30 apart; the one at index 1 becomes the
	/// checkpoint, and only the one at index 0 starts active.
	/// </summary>
	public static readonly Vector3[] ParkingSpots = { new Vector3 (0, 0, 40), new Vector3 (0, 0, 70), new Vector3 (0, 0, 100) };

	/// <summary>
	/// Each name is registered as a scene of its own; the chapter mode strings made in LevelButton,
	/// such as citynightrain, match these names.
	/// </summary>
	static readonly string[] environments = { "Best_Bus_Env", "basement", "license1", "license2", "license3", "cityday",
		"citynight", "citydayrain", "citynightrain", "citysnowday", "citysnownight", "roadsigns", "HS_TunnelPart",
		"Chapters", "Car Select Menu", "Garage", "Settings" };

	/// <summary>
	/// The level number is copied into a local inside the loop because a for-loop variable is
	/// shared across iterations, and without the copy every lambda would build level 141.
	/// </summary>
	public static void Register () {
		EngineHost.RegisterScene ("0", 0, BuildMenu);
		for (int n = 1; n <= 140; n++) {
			int level = n;
			EngineHost.RegisterScene (n.ToString (), n, () => BuildLevel (level));
		}
		int index = 141;
		EngineHost.RegisterScene ("Loading", index++, BuildLoading);
		foreach (string name in environments) {
			string scene = name;
			EngineHost.RegisterScene (scene, index++, () => BuildEnvironment (scene));
		}
		EngineHost.RegisterScene ("free", index++, () => BuildLevel (0, "free"));
		EngineHost.RegisterScene ("freeRoadSigns", index++, () => BuildLevel (0, "free"));
	}

	// the per-level table shared by the level buttons and GameConstants
	public static int Pattern (int level) { return level > 41 && level < 60 ? (level - 41) % 4 : 0; }
	/// <summary>
	/// Levels 61 to 120 are night on even numbers: 62 is night, 61 is day, and 122 is day because
	/// it is out of range. Pattern only varies from 42 to 59, cycling 1, 2, 3, 0 (42 gives 1, 45
	/// gives 0).
	/// </summary>
	public static bool IsNight (int level) { return level > 60 && level <= 120 && level % 2 == 0; }
	/// <summary>
	/// Rounds up to the next multiple of 20, the last level of a chapter: 1 and 20 give 20, 21
	/// gives 40, 0 gives 0.
	/// </summary>
	public static int LastLevelOfChapter (int level) { return (level + 19) / 20 * 20; }

	// ---------------------------------------------------------------- building blocks
	public static GameObject Obj (string name, Transform parent, bool active = true) {
		GameObject go = new GameObject (name);
		// worldPositionStays is false, so the child keeps its local values; a null parent leaves
		// the object at the scene root.
		if (parent != null) go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}

	public static T Add<T> (string name, Transform parent, bool active = true) where T : Component {
		// The component is added after SetActive, so objects asked for as inactive already are
		// inactive when it is added.
		return Obj (name, parent, active).AddComponent<T> ();
	}

	static Text Label (string name, Transform parent, bool active = true) { return Add<Text> (name, parent, active); }
	static Image Picture (string name, Transform parent, bool active = true) { return Add<Image> (name, parent, active); }
	/// <summary>
	/// A 1×1 texture with its pivot at the corner; the name is all that tells the placeholders
	/// apart.
	/// </summary>
	static Sprite Blank (string name) { Sprite s = Sprite.Create (new Texture2D (1, 1), new Rect (0, 0, 1, 1), Vector2.zero); s.name = name; return s; }

	static Button Btn (string name, Transform parent, Action onClick, bool active = true) {
		Button b = Add<Button> (name, parent, active);
		// The Image becomes the button's target graphic; with a null onClick no listener is added,
		// and the caller wires its own (as the garage button in Hud does).
		b.image = b.gameObject.AddComponent<Image> ();
		if (onClick != null) b.onClick.AddListener (() => onClick ());
		return b;
	}

	/// <summary>
	/// The RectTransform is requested at creation, which is what makes the cast valid and lets
	/// anchoredPosition be set.
	/// </summary>
	static RectTransform Rect (string name, Transform parent, Vector2 anchoredPosition) {
		GameObject go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent, false);
		RectTransform rect = (RectTransform)go.transform;
		rect.anchoredPosition = anchoredPosition;
		return rect;
	}

	static GameObject[] Objs (string name, Transform parent, int count, bool active = false) {
		GameObject[] all = new GameObject[count];
		// Names run "name 0" to "name count-1"; the objects start inactive unless asked otherwise.
		for (int i = 0; i < count; i++) all [i] = Obj (name + " " + i, parent, active);
		return all;
	}

	// ---------------------------------------------------------------- main menu (build index 0)
	static void BuildMenu () {
		GameConstants constants = Add<GameConstants> ("GameConstants", null);
		// Fills indices 1 to 140 from the same Pattern and IsNight that LevelButton uses, so the
		// tables and the buttons agree; the arrays need at least 141 entries.
		for (int n = 1; n <= 140; n++) {
			constants.levelPatterns [n] = Pattern (n);
			constants.nightLevels [n] = IsNight (n);
		}
		CarAndLevelUnlockManager unlocks = Add<CarAndLevelUnlockManager> ("CarAndLevelUnlockManager", null);
		unlocks.allLevelSprites = new Sprite[8];
		for (int i = 0; i < 8; i++) unlocks.allLevelSprites [i] = Blank ("chapter " + i);
		// The car sprite array is created at CarCount length with every entry null.
		unlocks.allCarSprites = new Sprite[CarCount];
		Add<YoyoImageCache> ("YoyoImageCache", null).url = SettingsUrl;
		Add<AdsCustom> ("AdsCustom", null);
		Add<QueryPRoducts> ("QueryPRoducts", null);
		Add<AudioManager> ("AudioManager", null).BGAudio = new[] { new AudioClip (), new AudioClip () };
		Add<IT_Gesture> ("IT_Gesture", null);

		Transform canvas = Add<Canvas> ("Canvas", null).transform;
		MainMenu menu = Add<MainMenu> ("MainMenu", canvas);
		menu.lockedBuild = LockedBuild;
		menu.cam = Add<Camera> ("Main Camera", null).transform;
		menu.titleBar = Obj ("TitleBar", canvas, false);
		menu.mainMenu = Obj ("MainMenuPanel", canvas, false);
		// Play opens the permission popup first; Program depends on this when it presses Play
		// twice.
		menu.PlayButton = Btn ("Play", menu.mainMenu.transform, menu.RequestPermissionPopup).gameObject;
		Btn ("MoreGames", menu.mainMenu.transform, menu.MoreGames);
		Btn ("Exit", menu.mainMenu.transform, menu.ExitGame);
		Btn ("GameCenter", menu.mainMenu.transform, menu.GameCenter);
		menu.howdyPopUp = Obj ("HowdyPopUp", canvas, false);
		menu.PermissionPopup = Obj ("PermissionPopup", canvas, false);
		Btn ("Allow", menu.PermissionPopup.transform, menu.RequestPermission);
		Btn ("Close", menu.PermissionPopup.transform, menu.ClosePermissionPopup);
		menu.AssetBundle_PopUp = Obj ("DownloadPopUp", canvas, false);
		menu.AssetBunlde_DownloadPanel = Obj ("DownloadPanel", canvas, false);
		menu.loadingSlider = Add<Slider> ("DownloadSlider", menu.AssetBunlde_DownloadPanel.transform);
		menu.CompletedPercentage = Label ("DownloadPercent", menu.AssetBunlde_DownloadPanel.transform);

		// Each chapter starts at 1, 21, 41 and so on up to 121, and its lambda sets one chapter
		// flag on its LevelSelectionAnim; the licence chapter is also levelSelect.
		menu.drivingTest = menu.levelSelect = Chapter ("LicenceLevels", canvas, LevelSelection.chapter_select.Licence, 1, a => { });
		menu.basementParking = Chapter ("BasementLevels", canvas, LevelSelection.chapter_select.Basement, 21, a => a.isBasement = true);
		menu.carTest = Chapter ("CarTestLevels", canvas, LevelSelection.chapter_select.Cartest, 41, a => a.isCartest = true);
		menu.cityTest = Chapter ("CityLevels", canvas, LevelSelection.chapter_select.City, 61, a => a.isCity = true);
		menu.rainLevel = Chapter ("RainLevels", canvas, LevelSelection.chapter_select.Rain, 81, a => a.isRain = true);
		menu.snowLevel = Chapter ("SnowLevels", canvas, LevelSelection.chapter_select.Snow, 101, a => a.isSnow = true);
		menu.roadSignsLevel = Chapter ("RoadSignsLevels", canvas, LevelSelection.chapter_select.RoadSigns, 121, a => a.isRoadSigns = true);
		// This must follow the chapter lines: the reference and SettingsPanel are taken from the
		// licence chapter's LevelSelection.
		menu.LevelSelectionReference = menu.levelSelect.GetComponent<LevelSelection> ();
		menu.SettingsPanel = menu.LevelSelectionReference.SettingsPage;

		// Stored before the title bar's Chapters button, whose lambda reads
		// menu.modeselctionscreen when clicked.
		menu.modeselctionscreen = ModeSelection (canvas, menu);
		Btn ("Chapters", menu.titleBar.transform, () => menu.modeselctionscreen.SetActive (true));
		Btn ("Garage", menu.titleBar.transform, () => menu.Garage ("modes"));
		menu.carselectcanvas = Garage (canvas, menu);
		menu.carSelect = menu.carselectcanvas.GetComponent<Canvas> ();
	}

	/// <summary>
	/// The root stays active while it is filled and is switched off at the end. Twenty buttons go
	/// on two pages of ten: with firstLevel 21, page 0 gets 21 to 30 and page 1 gets 31 to 40.
	/// </summary>
	static GameObject Chapter (string name, Transform parent, LevelSelection.chapter_select chapter, int firstLevel, Action<LevelSelectionAnim> flag) {
		GameObject root = Obj (name, parent);
		LevelSelection select = LevelSelectionPanel (root);
		select.Chapters = chapter;
		flag (select.LevelSelectAnimReference);
		for (int p = 0; p < 2; p++)
			for (int n = firstLevel + 10 * p; n < firstLevel + 10 * (p + 1); n++) LevelButton (select.panels [p].transform, select, chapter, n);
		root.SetActive (false);
		return root;
	}

	static void LevelButton (Transform page, LevelSelection select, LevelSelection.chapter_select chapter, int n) {
		// The object name "Level n" is what the button paths in Program look up.
		GameObject go = Obj ("Level " + n, page);
		Button button = go.AddComponent<Button> ();
		button.image = go.AddComponent<Image> ();
		go.AddComponent<Animator> ();
		SelectLevelButtons level = go.AddComponent<SelectLevelButtons> ();
		level.myButtonNumber = n;
		level.licensePattern = Pattern (n);
		level.isNight = IsNight (n);
		level.star = Blank ("star");
		level.noStar = Blank ("no star");
		level.lockIcon = Blank ("lock");
		level.star1 = Picture ("Star1", go.transform);
		level.star2 = Picture ("Star2", go.transform);
		level.star3 = Picture ("Star3", go.transform);
		level.locksprite = Obj ("Lock", go.transform);
		level.text = Obj ("Number", go.transform);
		string day = level.isNight ? "night" : "day";
		// Licence buttons call StartLicense, basement and car-test buttons call StartCarControl,
		// and the rest call startCity with a mode string: City level 62 gives citynight, Rain 81
		// gives citydayrain, Snow 102 gives citysnownight, and road signs give roadsigns.
		switch (chapter) {
		case LevelSelection.chapter_select.Licence: button.onClick.AddListener (() => select.StartLicense (go)); break;
		case LevelSelection.chapter_select.Basement:
		case LevelSelection.chapter_select.Cartest: button.onClick.AddListener (() => select.StartCarControl (go)); break;
		default:
			level.mode = chapter == LevelSelection.chapter_select.City ? "city" + day : chapter == LevelSelection.chapter_select.Rain
				? "city" + day + "rain" : chapter == LevelSelection.chapter_select.Snow ? "citysnow" + day : "roadsigns";
			button.onClick.AddListener (() => select.startCity (go));
			break;
		}
	}

	// a LevelSelection with its two pages, their LevelSelectionAnim, and its settings, help and controls pages (the
	// chapters' level selects and the in-level pause)
	public static LevelSelection LevelSelectionPanel (GameObject root) {
		// Shared by the seven chapter level selects and the in-level pause panel, so both get the
		// same buttons, pages and settings tabs.
		Transform t = root.transform;
		LevelSelection s = root.AddComponent<LevelSelection> ();
		LevelSelectionAnim anim = root.AddComponent<LevelSelectionAnim> ();
		anim.IntroScreen = Obj ("Intro", t);
		anim.AlsoPlay_blackPatch = Obj ("AlsoPlayPatch", t);
		anim.LevelSelect_blackPatch = Obj ("LevelSelectPatch", t);
		anim.left = Btn ("Left", t, anim.Leftbutton);
		anim.right = Btn ("Right", t, anim.RightBtn);
		s.LevelSelectAnimReference = anim;
		s.nextButton = Btn ("Next", t, s.NextPanel).gameObject;
		s.prevButton = Btn ("Prev", t, s.PrevPanel).gameObject;
		s.nextButtonNew = Obj ("NextNew", t);
		s.prevButtonNew = Obj ("PrevNew", t);
		s.starsCount = Label ("Stars", t);
		s.SoundButton = Btn ("Sound", t, s.SoundButtonFunction);
		s.HelpButton = Btn ("Help", t, s.HelpScreenActive);
		s.SettingsButton = Btn ("SettingsButton", t, s.SettingsScreenActive);
		s.SoundON = Blank ("sound on");
		s.SoundOFF = Blank ("sound off");
		s.HelpOrange = Blank ("help orange");
		s.HelpGreen = Blank ("help green");
		s.SettingsOrange = Blank ("settings orange");
		s.SettingsGreen = Blank ("settings green");
		s.LevelSelectPanel = Obj ("Levels", t);
		// One array serves both components, so pages stored through s.panels are also the
		// animation's pages.
		s.panels = anim.panels = new GameObject[2];
		for (int p = 0; p < 2; p++) {
			// Only page 0 starts visible; each page gets an Animator.
			s.panels [p] = Obj ("Page " + p, s.LevelSelectPanel.transform, p == 0);
			s.panels [p].AddComponent<Animator> ();
		}
		s.LevelSelectText = Obj ("LevelSelectText", t);
		s.AlsoPlayText = Obj ("AlsoPlayText", t);
		s.Tutorial = Obj ("Tutorial", t, false);
		s.SettingsPage = Obj ("SettingsPage", t, false);
		// the one Back button, shown by Help and by Settings, closes both
		s.BackButton = Btn ("Back", t, s.HelpScreenDeactive, false).gameObject;
		s.BackButton.GetComponent<Button> ().onClick.AddListener (s.SettingsScreenDeactive);
		// Inside the settings page, Controls starts visible and TutorialPage hidden; the two tab
		// buttons switch between them.
		s.ControlsPage = Obj ("Controls", s.SettingsPage.transform);
		s.TutorialPage = Obj ("TutorialPage", s.SettingsPage.transform, false);
		Btn ("TutorialTab", s.SettingsPage.transform, s.OpenTutorial);
		Btn ("ControlsTab", s.SettingsPage.transform, s.OpenControls);
		s.LHC = Btn ("LeftHandControls", s.SettingsPage.transform, s.SelectLHC);
		s.RHC = Btn ("RightHandControls", s.SettingsPage.transform, s.SelectRHC);
		return s;
	}

	/// <summary>
	/// Two pages of four chapter cards with Left and Right buttons, a snapping scroller and a
	/// hidden free-drive panel; the whole root is returned inactive.
	/// </summary>
	static GameObject ModeSelection (Transform canvas, MainMenu menu) {
		GameObject root = Obj ("ModeSelection", canvas);
		ModeselectionScript modes = root.AddComponent<ModeselectionScript> ();
		modes.pages = new[] { Obj ("Page 0", root.transform), Obj ("Page 1", root.transform, false) };
		// Left starts hidden, since the first page has nothing before it.
		modes.leftButton = Btn ("Left", root.transform, modes.PrevPage, false);
		// the Right button also shows the Left one, as MainMenu.Start does after NextPage
		Btn ("Right", root.transform, () => { modes.NextPage (); modes.leftButton.gameObject.SetActive (true); });
		Snap snap = root.AddComponent<Snap> ();
		snap.scroller = Rect ("Scroller", root.transform, Vector2.zero);
		// Three snap points 800 apart for the scroller.
		snap.snapPoints = new float[] { 0, -800, -1600 };
		ChapterCard (modes.pages [0].transform, "licence", menu.OpenDrivingTest);
		ChapterCard (modes.pages [0].transform, "unlockbase", menu.OpenBasementParking);
		ChapterCard (modes.pages [0].transform, "unlockCarTest", menu.OpencarTest);
		ChapterCard (modes.pages [0].transform, "unlockCity", menu.opencity);
		ChapterCard (modes.pages [1].transform, "unlockRain", menu.openRain);
		ChapterCard (modes.pages [1].transform, "unlockSnow", menu.openSnow);
		ChapterCard (modes.pages [1].transform, "unlockroadsigns", menu.openRoadSigns);
		ChapterCard (modes.pages [1].transform, "unlockFree", null);
		// The free-drive panel holds five FreeMode entries, one per mode, each with a button that
		// calls SelectMode, plus a Back button.
		modes.LevelSelectPanel = Obj ("FreeDrive", root.transform, false);
		foreach (FreeMode.modes mode in new[] { FreeMode.modes.day, FreeMode.modes.night, FreeMode.modes.snow, FreeMode.modes.rain, FreeMode.modes.roadsignsdaymode }) {
			FreeMode free = Add<FreeMode> ("Free " + mode, modes.LevelSelectPanel.transform);
			free.Modes = mode;
			Btn ("Button", free.transform, free.SelectMode);
		}
		Btn ("Back", modes.LevelSelectPanel.transform, modes.backButton);
		root.SetActive (false);
		return root;
	}

	static void ChapterCard (Transform page, string unlockKey, Action open) {
		ChapterStatus card = Add<ChapterStatus> ("Card " + unlockKey, page);
		// The unlock key is stored as the card's playerprefs_name and also names the card object.
		card.playerprefs_name = unlockKey;
		card.lockImage = Obj ("Lock", card.transform);
		card.starImage = Obj ("Stars", card.transform);
		card.toast = Obj ("Toast", card.transform, false);
		card.lockcondition = new[] { Label ("Condition", card.transform), Label ("Need", card.transform) };
		// the licence chapter is always open; a locked card toasts its condition, the free-drive card opens its panel
		Btn ("Open", card.transform, () => {
			if (open != null) open ();
			// A card with an action opens its chapter first; every card except licence then calls
			// toastedMsg.
			if (unlockKey != "licence") card.toastedMsg ();
		});
	}

	static GameObject Garage (Transform canvas, MainMenu menu) {
		GameObject root = Obj ("CarSelect", canvas);
		// The garage starts with its Canvas disabled; MainMenu reaches that Canvas through
		// carSelect.
		root.AddComponent<Canvas> ().enabled = false;
		CarSelect g = root.AddComponent<CarSelect> ();
		Transform t = root.transform;
		g.cars = new GameObject[CarCount];
		g.isCarUnlocked = new bool[CarCount];
		// Car 0 is the only car unlocked from the start, and its Cars cost is 0 while the others
		// cost 100; the garage's own carUnlockCost array keeps its default zeros.
		g.isCarUnlocked [0] = true;
		g.carUnlockCost = new int[CarCount];
		for (int i = 0; i < CarCount; i++) {
			Cars car = Add<Cars> ("CarModel " + i, t, false);
			car.carUnlockCost = i == 0 ? 0 : 100;
			car.myBodyMaterial = new Material (Shader.Find ("Standard"));
			car.gameObject.AddComponent<MeshRenderer> ().material = car.myBodyMaterial;
			// Four colours per car, indexed by each paint button's myColorNumber (0 to 3).
			car.myColorOptions = new[] { Color.white, Color.red, Color.blue, Color.black };
			g.cars [i] = car.gameObject;
		}
		g.carOrigin = Obj ("CarOrigin", t).transform;
		g.leftButton = Btn ("Left", t, g.OnLeftDown);
		g.rightButton = Btn ("Right", t, g.OnRightDown);
		g.moneytext = Label ("Money", t);
		g.costToUnlockText = Label ("Cost", t);
		g.unlockButton = Btn ("Unlock", t, g.UnlockCar);
		g.nextButton = Btn ("Next", t, g.NextButton);
		g.selectButton = Btn ("Select", t, g.NextButton);
		g.firstCube = Obj ("FirstCube", t);
		g.secondCube = Obj ("SecondCube", t);
		// One rating per car, eleven each, on the 0 to 5 scale the two bars are given.
		g.speed = new[] { 2, 3, 3, 3, 5, 2, 5, 4, 3, 4, 5 };
		g.handling = new[] { 3, 3, 4, 3, 5, 2, 5, 3, 2, 4, 5 };
		g.speedBar = Add<Slider> ("SpeedBar", t);
		g.handlingBar = Add<Slider> ("HandlingBar", t);
		g.speedBar.maxValue = g.handlingBar.maxValue = 5;
		g.dots = new Transform[CarCount];
		g.carPageButtons = new Button[CarCount];
		for (int i = 0; i < CarCount; i++) {
			// The index is copied so that each page button's lambda gets its own car number.
			int car = i;
			g.dots [i] = Picture ("Dot " + i, t).transform;
			g.carPageButtons [i] = Btn ("CarPage " + i, t, () => g.GetCar (car));
		}
		g.carUnlockButton = Obj ("CarUnlock", t);
		Obj ("Icon", g.carUnlockButton.transform);
		Label ("Price", g.carUnlockButton.transform);
		g.colorPanels = Objs ("ColorPanel", t, CarCount);
		g.colorPalletes = Objs ("ColorPalette", t, CarCount);
		for (int i = 0; i < 4; i++) {
			// The four paint buttons exist only under the first colour panel; the other ten panels
			// and all palettes are empty and inactive.
			ColorButtons paint = Add<ColorButtons> ("Paint " + i, g.colorPanels [0].transform);
			paint.myColorNumber = i;
			Btn ("Button", paint.transform, () => g.SelectColor (paint.gameObject));
		}
		g.beetleUnlockButton = Obj ("BeetleUnlock", t);
		g.selectedDot = Blank ("dot on");
		g.unselectedDot = Blank ("dot off");
		g.starsText = Label ("AllStars", t);
		g.healthBars = new GameObject[5];
		g.speedBars = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			g.healthBars [i] = Picture ("Health " + i, t).gameObject;
			g.speedBars [i] = Picture ("Speed " + i, t).gameObject;
		}
		g.barON = Blank ("bar on");
		g.barOFF = Blank ("bar off");
		g.cost_cars_text = new Text[5];
		for (int i = 0; i < 5; i++) g.cost_cars_text [i] = Label ("CarPrice " + i, t);
		Btn ("Restore", t, g.RestorePurchases);
		Btn ("Back", t, menu.NextOnCarSelect);
		// StarsRequired for cars 1 to 10, car 0 needing none; the flags mark cars 4, 6, 8, 9 and
		// 10.
		for (int car = 1; car < CarCount; car++) {
			StarsRequired stars = Add<StarsRequired> ("StarsRequired " + car, t);
			stars.myCarNumber = car;
			stars.isLamboStars = car == 4;
			stars.isPorscheStars = car == 6;
			stars.isMiniTruckStars = car == 8;
			stars.isCadillacStars = car == 9;
			stars.isMercStars = car == 10;
			Label ("Stars", stars.transform);
		}
		// One buy button per enum value, built with a RectTransform; the combo value calls
		// BuyCombo and every other value calls UnlockCar.
		foreach (PurchaseButtons.allPurchasableCars type in Enum.GetValues (typeof (PurchaseButtons.allPurchasableCars))) {
			GameObject go = new GameObject ("Buy " + type, typeof (RectTransform));
			go.transform.SetParent (t, false);
			go.AddComponent<PurchaseButtons> ().myType = type;
			Label ("Price", go.transform);
			// The cast gives the conditional a delegate type; method groups have none of their
			// own.
			Action buy = type == PurchaseButtons.allPurchasableCars.combo ? (Action)g.BuyCombo : g.UnlockCar;
			go.AddComponent<Button> ().onClick.AddListener (() => buy ());
		}
		root.SetActive (false);
		return root;
	}

	// ---------------------------------------------------------------- loading and environments
	static void BuildLoading () {
		Add<LoadingScene> ("LoadingScene", null);
		Loading loading = Add<Loading> ("LoadingScreen", null);
		// The percent label starts hidden.
		loading.loadingPercent = Label ("Percent", loading.transform, false);
	}

	static void BuildEnvironment (string scene) {
		// Three scenes get a different root name (cityday becomes City, roadsigns RoadSigns,
		// HS_TunnelPart HS_Tunnel_Part); the others use the scene name.
		string root = scene == "cityday" ? "City" : scene == "roadsigns" ? "RoadSigns" : scene == "HS_TunnelPart" ? "HS_Tunnel_Part" : scene;
		GameObject env = Obj (root, null);
		if (scene == "roadsigns") env.AddComponent<RoadSigns> ();
		// Each scene with rain in its name, such as citynightrain, gets a Rain child; the road
		// signs scene gets a RoadSigns component.
		if (scene.Contains ("rain")) Obj ("Rain", env.transform);
	}

	// ---------------------------------------------------------------- a level: 1..140, or free drive (level 0)
	public static void BuildLevel (int n) { BuildLevel (n, null); }

	static void BuildLevel (int n, string free) {
		// Free-drive scenes get a marker object named by the string, then the same level as any
		// other with n 0.
		if (free != null) Obj (free, null);
		GameManager gm = Add<GameManager> ("GameManager", null);
		gm.gameObject.AddComponent<AudioSource> ();
		// Level 0 and each chapter's last level have no next level: 1 leads to 2, 20 to 0, 21 to
		// 22, 140 to 0.
		gm.nextLevelName = n == 0 || n == LastLevelOfChapter (n) ? 0 : n + 1;
		// Only levels 1 to 10 have a timer; levels 81 to 100 are rainy, the rain chapter's range.
		gm.hasTimer = n >= 1 && n <= 10;
		gm.isRaining = n > 80 && n <= 100;
		gm.CompanionSelect = new GameManager.characterSlect ();
		// Matches the single checkpoint among ParkingSpots.
		gm.NoOfcheckpoints = 1;

		AllCarsContainer container = Add<AllCarsContainer> ("AllCars", null);
		container.allCars = new GameObject[CarCount];
		// All eleven cars start inactive inside the container.
		for (int i = 0; i < CarCount; i++) container.allCars [i] = Car ("Car " + i, container.transform, false);

		GameObject pointer = Obj ("Pointer", null);
		pointer.AddComponent<DisplayPointer> ().pointingArrows = Obj ("Arrows", pointer.transform);
		pointer.AddComponent<Compass> ();
		gm.pointercompass = pointer;
		gm.arrow = Obj ("Arrow", null).transform;

		gm.allParkings = new MainParker[ParkingSpots.Length];
		for (int i = 0; i < ParkingSpots.Length; i++) {
			// Spots are named Parking 0, Checkpoint and Parking 2; only Parking 0 starts active.
			MainParker spot = Add<MainParker> (i == 1 ? "Checkpoint" : "Parking " + i, null, i == 0);
			spot.transform.position = ParkingSpots [i];
			spot.isCheckpoint = i == 1;
			spot.showReversePointer = i == 1;
			// A trigger box, so the spot receives trigger messages rather than collisions.
			spot.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
			gm.allParkings [i] = spot;
		}

		CarCameras cam = Add<CarCameras> ("Main Camera", null);
		// The tag is what makes this camera the scene's main camera.
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<Camera> ();
		cam.gameObject.AddComponent<Chaser> ();
		cam.gameObject.AddComponent<CameraDuck> ();

		Hud (gm);
		RoadRules ();
		Props ();
		// Only the free scenes get the seamless managers, and only level 60 gets the time trial.
		if (free != null) Seamless ();
		if (n == 60) TimeTrial (gm, cam);
	}

	// the player's car; its trigger collider (tag "Car") sits two levels below it
	static GameObject Car (string name, Transform parent, bool active) {
		GameObject car = Obj (name, parent);
		car.AddComponent<Rigidbody> ();
		car.AddComponent<AudioSource> ();
		VehicleControl control = car.AddComponent<VehicleControl> ();
		control.leftBlinker = Obj ("LeftBlinker", car.transform, false);
		control.rightBlinker = Obj ("RightBlinker", car.transform, false);
		// The collider object sits under a Body child, which is why callers look for it among the
		// children.
		GameObject collider = Obj ("Collider", Obj ("Body", car.transform).transform);
		collider.tag = "Car";
		collider.AddComponent<BoxCollider> ().isTrigger = true;
		// Activation is set only after every component is in place.
		car.SetActive (active);
		return car;
	}

	static void Hud (GameManager gm) {
		Transform hud = Add<Canvas> ("HUD", null).transform;
		UIManager ui = hud.gameObject.AddComponent<UIManager> ();
		ui.lives = new GameObject[4];
		for (int i = 0; i < 4; i++) ui.lives [i] = Picture ("Life " + i, hud).gameObject;
		ui.timer = Label ("Timer", hud);
		ui.Timer_Text_bestbus = Label ("BestBusTimer", hud);
		ui.distanceText = Label ("Distance", hud);
		ui.speedText = Label ("Speed", hud);
		ui.onScreenControls = Obj ("OnScreenControls", hud);
		// The later position assignment overrides the anchored one; Host reads this position as
		// the centre of the wheel it drags around.
		ui.steeringWheel = Rect ("SteeringWheel", ui.onScreenControls.transform, new Vector2 (-300, 150));
		ui.steeringWheel.position = new Vector3 (200, 200, 0);
		ui.steering = ui.steeringWheel.gameObject.AddComponent<Steering> ();
		ui.pedals = Rect ("Pedals", ui.onScreenControls.transform, new Vector2 (300, 150));
		Blinkers left = Add<Blinkers> ("LeftBlinker", ui.onScreenControls.transform);
		Blinkers right = Add<Blinkers> ("RightBlinker", ui.onScreenControls.transform);
		// Left keeps the default type; each blinker points at the other through otherBlinker.
		right.myType = Blinkers.BlinkerType.Right;
		left.myChild = Picture ("Light", left.transform, false).gameObject;
		right.myChild = Picture ("Light", right.transform, false).gameObject;
		left.otherBlinker = right;
		right.otherBlinker = left;
		Btn ("Button", left.transform, left.StartBlinker);
		Btn ("Button", right.transform, right.StartBlinker);

		// the LevelEnd is on the HUD, active while the level plays; its panel shows as the level ends
		LevelEnd levelEnd = hud.gameObject.AddComponent<LevelEnd> ();
		hud.gameObject.AddComponent<ResetLevel> ();
		GameObject end = Obj ("LevelEnd", hud);
		ui.levelEndPanel = end;
		levelEnd.winScreen = Obj ("Win", end.transform);
		// Three stars under the Win screen, all starting inactive.
		ui.stars = Objs ("Star", levelEnd.winScreen.transform, 3);
		levelEnd.loseScreen = Obj ("Lose", end.transform);
		for (int i = 0; i < 4; i++) Label ("Text " + i, levelEnd.loseScreen.transform);
		// Next calls GameManager.gamecomplete, the listener Program invokes after a level is won.
		ui.nextButton = Btn ("Next", end.transform, gm.gamecomplete);
		Btn ("Home", end.transform, levelEnd.Home);
		Btn ("Retry", end.transform, levelEnd.Retry);
		Transform garage = Obj ("GarageButtons", end.transform).transform;
		// Made with no action because GarageButtons must exist before its OpenGarage can be added
		// as the listener.
		GarageButtons toGarage = Btn ("Garage", garage, null).gameObject.AddComponent<GarageButtons> ();
		toGarage.GetComponent<Button> ().onClick.AddListener (toGarage.OpenGarage);
		end.SetActive (false);
		Obj ("PromoHead", hud).AddComponent<PromoImageHead> ();

		// Every panel in this block that is passed false starts hidden.
		ui.fixingUpPanel = Obj ("FixingUp", hud, false);
		ui.revivePanel = Obj ("Revive", hud, false);
		ui.licensePanel = Obj ("License", hud, false);
		ui.noLicense = Obj ("NoLicense", hud, false);
		ui.Licence_condition = Label ("Condition", ui.noLicense.transform);
		ui.Licence_condition.gameObject.AddComponent<TextLocalize> ();
		ui.Yoyo = Obj ("Yoyo", hud);
		ui.Yoyo.AddComponent<RawImage> ();
		ui.Yoyo.AddComponent<YoYocaching> ();
		ui.goodText = Obj ("GoodText", hud, false);
		ui.notificationPanel = Obj ("Notification", hud, false);
		ui.notificationTitle = Label ("Title", ui.notificationPanel.transform);
		ui.notificationSubHeader = Label ("SubHeader", ui.notificationPanel.transform);
		ui.notificationImage = Picture ("Image", ui.notificationPanel.transform);
		GameObject pause = Obj ("Pause", hud, false);
		// The pause panel reuses the chapter level select layout and gets its own Home button.
		LevelSelectionPanel (pause);
		Btn ("Home", pause.transform, levelEnd.Home);
		Btn ("Settings", hud, () => pause.SetActive (!pause.activeSelf)); // opens and closes the in-level settings
	}

	// each road rule, away from the parking lane (the host delivers its trigger messages)
	static void RoadRules () {
		TrafficDetector light = Add<TrafficDetector> ("TrafficLight", null);
		// The detector is a child of the light and points back to it through detector.
		TrafficDetector detector = Add<TrafficDetector> ("Detector", light.transform);
		detector.detect = true;
		detector.detector = light.gameObject;
		Add<RestrictedArea> ("RestrictedArea", null).signalDodge = true;
		OneWay oneWay = Add<OneWay> ("OneWay", null);
		// The one-way rule is a parent with an entry child marked isTrigger.
		Add<OneWay> ("OneWayEntry", oneWay.transform).isTrigger = true;
		Add<UTurn> ("UTurn", null);
		Add<SpeedLimits> ("SpeedLimit", null).speedLimit = 30;
		StopSign stop = Add<StopSign> ("StopSign", null);
		// The stop line is a child of the sign, marked isStopper, and also carries a
		// RestrictedArea; the sign reaches it through myChild.
		StopSign line = Add<StopSign> ("StopLine", stop.transform);
		line.isStopper = true;
		line.gameObject.AddComponent<RestrictedArea> ().signalDodge = true;
		stop.myChild = line.transform;
		StopSign1 stop1 = Add<StopSign1> ("StopSign1", null);
		// StopSign1 repeats the pattern with a stopper child but no restricted area.
		Add<StopSign1> ("StopLine1", stop1.transform).isStopper = true;
		Add<WrongSide> ("WrongSide", null);
	}

	static void Props () {
		Gateentry gate = Add<Gateentry> ("Gate", null);
		gate.gameObject.AddComponent<Animator> ();
		// The toggle controls the single gate created above.
		Add<ToggleGates> ("GateToggle", null).gates = new[] { gate };
		GatePassScript pass = Add<GatePassScript> ("GatePass", null);
		// The barrier's Animator object is the pass's exitpass; autoOpen is set on.
		pass.exitpass = Add<Animator> ("Barrier", null).gameObject;
		pass.autoOpen = true;
		PlayAnim ring = Add<PlayAnim> ("CheckpointRing", null);
		ring.isCheckpoint = true;
		ring.gameObject.AddComponent<Animator> ();
		Add<DisableOnTOuch> ("Cone", null).gameObject.AddComponent<MeshRenderer> ();
		Add<AdjustPosition> ("Sign", null);
		Add<CamAutoStop> ("CameraAnimation", null).gameObject.AddComponent<Animator> ();
		Add<TickmarkScript> ("Tickmark", null);
		Add<Caltime> ("Caltime", null).maxTimeInSeconds = 120;
		SWS.minimalMove ai = Add<SWS.minimalMove> ("AICar", null);
		// The AI car starts on its first waypoint, 30 to the side of the parking lane, and runs
		// 100 along z.
		ai.transform.position = new Vector3 (30, 0, 0);
		ai.waypoints = new[] { new Vector3 (30, 0, 0), new Vector3 (30, 0, 100) };
		ai.gameObject.AddComponent<SWS.AiBehave> ();
		ai.gameObject.AddComponent<BoxCollider> ();
		// The trigger holds a reference to the AI car.
		Add<SWS.TriggerVehicle> ("AITrigger", null).aicar = ai;
	}

	static void Seamless () {
		// Two opposing managers: one creates the city and destroys road signs, the other the
		// reverse; the third only fades.
		SeamlessLevelManager toCity = Add<SeamlessLevelManager> ("ToCity", null);
		toCity.createCity = toCity.destroyRoadSigns = true;
		SeamlessLevelManager toRoadSigns = Add<SeamlessLevelManager> ("ToRoadSigns", null);
		toRoadSigns.createRoadSigns = toRoadSigns.destroyCity = true;
		Add<SeamlessLevelManager> ("TunnelFade", null).isFade = true;
	}

	// level 60: three cars, each taking over after a parking
	static void TimeTrial (GameManager gm, CarCameras cam) {
		// Three trial cars start active, 4 apart on x; the camera follows the first, and each has
		// a 30 second timer.
		TimeTrail trial = Add<TimeTrail> ("TimeTrail", null);
		trial.cars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			trial.cars [i] = Car ("TrialCar " + i, null, true);
			trial.cars [i].transform.position = new Vector3 (4 * i, 0, 0);
		}
		trial.cam = cam;
		cam.target = trial.cars [0].transform;
		trial.timers = new[] { 30, 30, 30 };
		trial.tag = Add<Tag> ("CameraTag", null);
		trial.tag.cam = cam;
		// The flag and tt link the GameManager to this trial.
		gm.isTimetrial = true;
		gm.tt = trial;
	}
}
