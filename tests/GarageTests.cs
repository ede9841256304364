using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : World {

	// the garage opened from the menu's title bar, past the 3 s in which it ignores the car page buttons
	static CarSelect Garage () {
		Hands.Press (Launch ().titleBar, "Garage");
		// Tests that tap car page buttons straight after Garage() rely on this wait having carried
		// the screen past its guard.
		Host.Wait (2);
		return CarSelect.carSelect;
	}

	[Fact]
	public void Browse_ShowsTheNextCarWithItsDotPaintAndLock () {
		CarSelect g = Garage ();
		// Right moves from car 0 to car 1, so every check below is about index 1.
		Hands.Press (g, "Right");
		Host.Wait (0.1f);
		Assert.Equal ("CarModel 1(Clone)", g.currentCar.name);
		// Only one Cars object may exist, so the car 0 model must be gone once car 1 is shown.
		Assert.Single (Object.FindObjectsOfType<Cars> ());
		Assert.Same (g.selectedDot, g.dots [1].GetComponent<Image> ().sprite);
		Assert.True (g.colorPanels [1].activeSelf);
		Assert.False (g.colorPanels [0].activeSelf);
		// With no stars earned, car 1 is locked and shows its unlock button.
		Assert.True (g.carUnlockButton.activeSelf);
		// A 200-pixel drag goes back one car (counter 1 to 0), the swipe path giving the same
		// result as Left. Car 0 is never locked, so its unlock button hides.
		Hands.Drag (200);
		Assert.Equal (0, g.counter);
		Assert.Equal ("CarModel 0(Clone)", g.currentCar.name);
		Assert.False (g.carUnlockButton.activeSelf);
	}

	// a car page button shows that car and its bars; at either end of the list its arrow is disabled and does nothing
	[Theory]
	[InlineData (0, false, true)]
	[InlineData (9, true, true)]
	[InlineData (10, true, false)]
	public void EndsOfTheList_DisableTheirArrow (int car, bool left, bool right) {
		// Rows: car 0 has no car before it (Left off), car 9 has neighbours on both sides, and car
		// 10 is last of the 11 (Right off).
		CarSelect g = Garage ();
		g.carPageButtons [car].onClick.Invoke ();
		Host.Wait (0.1f);
		Assert.Equal (car, g.counter);
		Assert.Equal (left, g.leftButton.interactable);
		Assert.Equal (right, g.rightButton.interactable);
		// The page button of the car being shown is itself made non-interactable.
		Assert.False (g.carPageButtons [car].interactable);
		// The lit bars match the constants for that car. For example, car 9 lights speeds[9] speed
		// bars and healths[9] health bars.
		Assert.Equal (GameConstants.constants.speeds [car], g.speedBars.Count (b => b.GetComponent<Image> ().sprite == g.barON));
		Assert.Equal (GameConstants.constants.healths [car], g.healthBars.Count (b => b.GetComponent<Image> ().sprite == g.barON));
		// Pressing a disabled arrow must leave the counter alone. Car 0 presses Left and car 10
		// presses Right, and both stay where they were.
		if (!left) Hands.Press (g, "Left");
		if (!right) Hands.Press (g, "Right");
		Assert.Equal (car, g.counter);
	}

	[Fact]
	public void Select_SavesTheCarAndReturnsToTheChapters () {
		CarSelect g = Garage ();
		MainMenu menu = MainMenu.menu;
		Assert.True (menu.carSelect.enabled);
		// Two Right presses go from car 0 to car 2, which is the value Select must save under
		// "Car".
		Hands.Press (g, "Right");
		Hands.Press (g, "Right");
		Hands.Press (g, "Select");
		Assert.Equal (2, PlayerPrefs.GetInt ("Car"));
		Assert.False (menu.carSelect.enabled);
		Assert.True (menu.modeselctionscreen.activeSelf);
		Assert.Equal (GameConstants.Scenes.MODE_SELECT, GameConstants.constants.currentScene);
		// After Select the button is left non-interactable.
		Assert.False (g.selectButton.interactable);
		// The analytics event name depends on the selected car; this one belongs to car 2.
		Assert.Contains (FlurryAnalytics.Events, e => e.name == "Select SUV");
	}

	// MainMenu.Garage(from) then Select (CarSelect.NextButton) or Back (MainMenu.NextOnCarSelect): the screen shown
	// ("levels" returns to the level select of GameConstants.themeNumber)
	[Theory]
	[InlineData ("Select", "parking", 0, "LicenceLevels")]
	[InlineData ("Select", "basement", 0, "BasementLevels")]
	[InlineData ("Select", "city", 0, "CarTestLevels")]
	[InlineData ("Select", "citytest", 0, "CityLevels")]
	[InlineData ("Select", "cityrain", 0, "RainLevels")]
	[InlineData ("Select", "citysnow", 0, "SnowLevels")]
	[InlineData ("Select", "roadsigns", 0, "RoadSignsLevels")]
	[InlineData ("Select", "free", 0, "ModeSelection/FreeDrive")]
	[InlineData ("Select", "levels", 5, "SnowLevels")]
	[InlineData ("Select", "levels", 6, "RoadSignsLevels")]
	[InlineData ("Back", "levels", 5, "SnowLevels")]
	[InlineData ("Back", "basement", 0, "BasementLevels")]
	[InlineData ("Back", "free", 0, "ModeSelection/FreeDrive")]
	public void GarageExit_ReturnsToTheScreenItCameFrom (string button, string from, int theme, string screen) {
		MainMenu menu = Launch ();
		// themeNumber is set before Garage so that the "levels" rows can choose their screen from
		// it. For example, theme 5 leads to SnowLevels and theme 6 to RoadSignsLevels.
		GameConstants.themeNumber = theme;
		menu.Garage (from);
		Host.Wait (0.1f);
		Hands.Press (CarSelect.carSelect, button);
		// The screen is looked up beside the menu under their shared parent. The from names and
		// screen names do not pair up by name: "city" leads to CarTestLevels and "citytest" to
		// CityLevels.
		Assert.True (menu.transform.parent.Find (screen).gameObject.activeInHierarchy);
		Assert.False (menu.carSelect.enabled);
		Assert.False (menu.mainMenu.activeSelf);
	}

	[Fact]
	public void Paint_RecoloursTheShownCar () {
		CarSelect g = Garage ();
		Cars car = g.currentCar.GetComponent<Cars> ();
		// The first paint button of car 0's colour panel sets red and colour index 1.
		Hands.Press (g.colorPanels [0], "Paint 1/Button");
		Assert.Equal (Color.red, car.myBodyMaterial.color);
		Assert.Equal (1, car.currentColor);
		// Calling SelectColorFromPalette directly has the same effect as the button: index 2 gives
		// blue and currentColor 2.
		g.SelectColorFromPalette (2);
		Assert.Equal (Color.blue, car.myBodyMaterial.color);
		Assert.Equal (2, car.currentColor);
	}

	// car n (0-based) needs GameConstants.unlock_car_(n+1) stars; its StarsRequired shows the need until then, and the
	// cars sold in the store are unlocked outright
	[Theory]
	[InlineData (1, 0)] [InlineData (1, -1)] [InlineData (2, 0)] [InlineData (2, -1)]
	[InlineData (3, 0)] [InlineData (3, -1)] [InlineData (4, 0)] [InlineData (4, -1)]
	[InlineData (5, 0)] [InlineData (5, -1)] [InlineData (6, 0)] [InlineData (6, -1)]
	[InlineData (7, 0)] [InlineData (7, -1)] [InlineData (8, 0)] [InlineData (8, -1)]
	[InlineData (9, 0)] [InlineData (9, -1)] [InlineData (10, 0)] [InlineData (10, -1)]
	public void Car_UnlocksAtItsStarsAndNotBelow (int car, int more) {
		MainMenu menu = Launch ();
		// Reads the car's threshold by reflection from the field one past its index. For example,
		// car 3 reads unlock_car_4.
		int need = (int)typeof (GameConstants).GetField ("unlock_car_" + (car + 1)).GetValue (null);
		// A more of 0 gives exactly enough stars and -1 gives one short.
		Hands.Stars (need + more);
		Hands.Press (menu.titleBar, "Garage");
		Host.Wait (0.1f);
		Transform stars = CarSelect.carSelect.transform.Find ("StarsRequired " + car);
		// StarsRequired shows only while the player is short, but its text always shows the full
		// need.
		Assert.Equal (more < 0, stars.gameObject.activeSelf);
		Assert.Equal (need.ToString (), stars.GetChild (0).GetComponent<Text> ().text);
		// For the store cars (4, 6, 8, 9, 10) isCarUnlocked is checked as well, and it too follows
		// the star count. For the other cars only the panel is checked.
		if (new[] { 4, 6, 8, 9, 10 }.Contains (car)) Assert.Equal (more >= 0, CarSelect.carSelect.isCarUnlocked [car]);
	}

	// a car owned (PlayerPrefs "car"+n) or the combo bought hides its store button, and only that one
	[Theory]
	[InlineData ("car4", "pinkLambo")]
	[InlineData ("car6", "porsche")]
	[InlineData ("car8", "miniTruck")]
	[InlineData ("car9", "cadillac")]
	[InlineData ("car10", "merc")]
	[InlineData ("combo", "combo")]
	public void StoreButtons_HideWhatIsOwned (string owned, string hidden) {
		MainMenu menu = Launch ();
		PlayerPrefs.SetInt (owned, 1);
		// The combo also needs its GameConstants flag. The flag is set to false on the other rows
		// so that a value left by an earlier test in the shared world cannot hide the combo
		// button.
		GameConstants.ComboPurchased = owned == "combo";
		Hands.Press (menu.titleBar, "Garage");
		Host.Wait (0.1f);
		// The true argument includes inactive children, so hidden buttons are found and checked as
		// well. Each button is matched by its myType name.
		foreach (PurchaseButtons b in CarSelect.carSelect.GetComponentsInChildren<PurchaseButtons> (true))
			Assert.Equal (b.myType.ToString () != hidden, b.gameObject.activeSelf);
	}

	[Fact]
	public void Notifications_ShowANewChapterAndANewCarOnce () {
		// Level 1 is played without the default start. The stars are then raised to
		// revive_1_stars, which the test expects to open the parking garage chapter.
		Play (1, false);
		Hands.Stars (GameConstants.revive_1_stars);
		CarAndLevelUnlockManager.instance.CheckIfLevelIsAlreadyUnlocked ();
		Assert.True (UIManager.ui.notificationPanel.activeSelf);
		Assert.Equal (GameConstants.newChapterAvailabel, UIManager.ui.notificationTitle.text);
		Assert.Equal ("PARKING GARAGE", UIManager.ui.notificationSubHeader.text);
		// The panel is hidden by hand so the repeat check below can show that it does not reopen.
		UIManager.ui.notificationPanel.SetActive (false);
		CarAndLevelUnlockManager.instance.CheckIfLevelIsAlreadyUnlocked ();
		Assert.False (UIManager.ui.notificationPanel.activeSelf);
		CarAndLevelUnlockManager.instance.CheckIfCarIsAlreadyUnlocked ();
		Assert.Equal (GameConstants.newCarAvailable, UIManager.ui.notificationTitle.text);
		UIManager.ui.notificationPanel.SetActive (false);
		CarAndLevelUnlockManager.instance.CheckIfCarIsAlreadyUnlocked ();
		Assert.False (UIManager.ui.notificationPanel.activeSelf);
	}

	// signed in, a store button asks the billing stand-in; only a paid answer unlocks
	[Theory]
	[InlineData ("porsche", false)]
	[InlineData ("porsche", true)]
	[InlineData ("combo", false)]
	[InlineData ("combo", true)]
	public void Buy_UnlocksOnlyWhenPaid (string buy, bool paid) {
		CarSelect g = Garage ();
		PlayGameServices.SignInForTest ();
		// Car 6's page is shown before buying. Its price sits at index 1 of cost_cars_text.
		g.carPageButtons [6].onClick.Invoke ();
		Assert.Equal ("$1.49", g.cost_cars_text [1].text); // the store's price for the Porsche
		// Index 2 of purchaseIds is car 6 and index 4 is the combo, as in the restore test's
		// table.
		string product = buy == "combo" ? GameConstants.purchaseIds [4] : GameConstants.purchaseIds [2];
		if (paid) IAP.MarkPaidForTest (product);
		Hands.Press (g, "Buy " + buy);
		// Exactly one purchase is attempted whether or not it is paid. Only the paid flag decides
		// the unlock.
		Assert.Equal (new[] { product }, IAP.PurchaseAttempts);
		Assert.Equal (paid, buy == "combo" ? GameConstants.ComboPurchased : g.isCarUnlocked [6]);
		// The combo sets only its flag and leaves the car6 key at 0.
		Assert.Equal (paid && buy != "combo" ? 1 : 0, PlayerPrefs.GetInt ("car6"));
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void Buy_SignedOutAlertsAndOfflineDoesNothing (bool signedIn, bool online) {
		CarSelect g = Garage ();
		PlayGameServices.SignInForTest (signedIn);
		// Reachability is cut after the garage opens, so only the Buy press sees it offline.
		if (!online) Application.internetReachability = NetworkReachability.NotReachable;
		g.carPageButtons [6].onClick.Invoke ();
		Hands.Press (g, "Buy porsche");
		Assert.Empty (IAP.PurchaseAttempts);
		Assert.Equal (online ? 1 : 0, EtceteraAndroid.Alerts.Count (a => a.title == "NO ACCOUNT CONFIGURED"));
		Assert.False (g.isCarUnlocked [6]);
	}

	// the product the store reports owned (GameConstants.purchaseIds index) and the car it unlocks (-1: the combo)
	[Theory]
	[InlineData (1, 4)]
	[InlineData (2, 6)]
	[InlineData (3, 8)]
	[InlineData (4, -1)]
	[InlineData (5, 9)]
	[InlineData (6, 10)]
	public void RestorePurchases_RestoresWhatTheStoreReportsOwned (int product, int car) {
		CarSelect g = Garage ();
		IAP.MarkOwnedForTest (GameConstants.purchaseIds [product]);
		Hands.Press (g, "Restore");
		Assert.Equal (car < 0, GameConstants.ComboPurchased);
		// Only car 0 and the restored car end up unlocked. For example, product 3 gives true at
		// indices 0 and 8 and false at the rest. The combo row (car -1) leaves only car 0
		// unlocked.
		Assert.Equal (Enumerable.Range (0, 11).Select (n => n == 0 || n == car), g.isCarUnlocked);
		// The combo row has no car key, so it is skipped.
		if (car > 0) Assert.Equal (1, PlayerPrefs.GetInt ("car" + car));
	}

	[Fact]
	public void Lamborghini_OpensTheStorePageAndUnlocks () {
		CarSelect g = Garage ();
		PlayGameServices.SignInForTest ();
		g.carPageButtons [4].onClick.Invoke ();
		// Buying car 4 opens the store URL instead of going through billing, and the car is
		// unlocked at once. The car4 key and the purchased flag are set along with isCarUnlocked.
		Hands.Press (g, "Buy pinkLambo");
		Assert.Equal (new[] { UIManager.Android_URL }, EngineHost.OpenedUrls);
		Assert.Equal (1, PlayerPrefs.GetInt ("car4"));
		Assert.True (g.isCarUnlocked [4]);
		Assert.True (GameConstants.isPinkLamborghiniPurchased);
	}
}
