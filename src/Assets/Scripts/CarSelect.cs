/*
 * Drives a car selection screen that shows one car prefab instance at a time at carOrigin, picked
 * by counter, and keeps the arrows, page buttons, dots, color panels, stat bars and unlock
 * controls in step with that index. Start and OnEnable load ownership flags from PlayerPrefs keys
 * "car0", "car1" and so on, and the chosen index is stored under "Car". Navigation comes through
 * OnLeftDown, OnRightDown, GetCar or a horizontal swipe read in Update. Each of these destroys the
 * shown instance, spawns the new prefab and refreshes the UI through RefreshDots and
 * UpdateAllStats. NextButton saves the choice and opens the screen named by
 * GameConstants.fromScreen, while UnlockCar, purchase, the restore callback and the combo methods
 * turn store results into unlocked cars and analytics events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class CarSelect : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the latest instance so other scripts can reach this screen; nothing here
	/// clears it.
	/// </summary>
	public static CarSelect carSelect;
	/// <summary>
	/// Car prefabs in display order; speed, handling, dots, colorPalletes, colorPanels,
	/// carPageButtons and isCarUnlocked are all indexed by the same counter, so they need at least
	/// as many entries.
	/// </summary>
	public GameObject[] cars;
	[HideInInspector]
	public GameObject currentCar;
	public Transform carOrigin;
	public Button leftButton;
	public Button rightButton;
		
	public int[] carUnlockCost;
	/// <summary>
	/// Per-car ownership flags, filled from PlayerPrefs in Start and checkIfPurchsed and set by
	/// purchase and the restore callback; UpdateAllStats reads them to choose between the unlock
	/// and next buttons.
	/// </summary>
	public bool[] isCarUnlocked;

	public Text moneytext;
	public Text costToUnlockText;
	public Button unlockButton;
	public Button nextButton;
	public Transform[] dots;

	public GameObject firstCube;
	public GameObject secondCube;

	/// <summary>
	/// Holds the instance GetCar just replaced; while it still compares non-null, OnLeftDown,
	/// OnRightDown and GetCar return without doing anything.
	/// </summary>
	public GameObject oldCar;
	public Button selectButton;

	public int[] speed;
	public int[] handling;
	public Slider speedBar;
	public Slider handlingBar;
	
	public Button[] carPageButtons;
	public GameObject carUnlockButton;
	public GameObject[] colorPanels;
	public GameObject beetleUnlockButton;
	public Sprite selectedDot;
	public Sprite unselectedDot;
	public GameObject[] colorPalletes;

	/// <summary>
	/// Pointer position at press, compared with the release position in Update to detect a swipe.
	/// </summary>
	private Vector2 startPos;

	public Text starsText;

	[HideInInspector]
	public int counter = 0;

	/// <summary>
	/// UpdateAllStats always touches indices 0 to 4, so each of these arrays needs five bar images.
	/// </summary>
	public GameObject[] healthBars;
	public GameObject[] speedBars;
	
	public Sprite barON;
	public Sprite barOFF;

	void Awake(){
		carSelect = this;
	}

	/// <summary>
	/// Counts cars confirmed through NextButton for the first time while this component exists; it
	/// is not persisted, only the per-car "used" flags are.
	/// </summary>
	int carUsedCount = 0;

	/// <summary>
	/// Price labels for the purchasable cars, filled by UpdateAllStats from
	/// QueryPRoducts.DynamicPrices slots 0 to 4.
	/// </summary>
	public Text[] cost_cars_text;

	
	/// <summary>
	/// Builds the screen from saved state; it is public and may run more than once, so it first
	/// destroys any car already shown to keep two instances from overlapping.
	/// </summary>
	public void Start(){

		if (currentCar != null) {
			Destroy (currentCar);
		}

		// Falls back to the first car when nothing was saved.
		counter = PlayerPrefs.GetInt ("Car", 0);


		// The prefab is cloned at carOrigin and scaled before it is activated.
		currentCar = Instantiate (cars [counter], carOrigin.position, carOrigin.rotation)as GameObject;
		ScaleCar();
		currentCar.SetActive (true);

		moneytext.text = "$" +GameConstants.money.ToString();
		dots [counter].GetComponent<Image> ().sprite = selectedDot;
		dots [counter].GetComponent<Image> ().SetNativeSize ();
		colorPalletes [counter].SetActive (true);

		// The right arrow is off on the last car and the left arrow off on the first.
		if (counter >= (cars.Length - 1)) {
			rightButton.interactable = false;
		} else {
			rightButton.interactable = true;
		}
		
		if (counter <= 0) {
			leftButton.interactable = false;
		} else {
			leftButton.interactable = true;
		}

		// counter was just read from this same key, so here the test holds and the select button
		// starts disabled; the same test in the navigation methods enables it once a different car
		// is shown.
		if (PlayerPrefs.GetInt ("Car") == counter) {
			selectButton.interactable = false;
		} else {
			selectButton.interactable = true;
		}

		speedBar.value = speed [counter];
		handlingBar.value = handling [counter];

		// The page button of the shown car is disabled so it cannot reselect itself.
		carPageButtons[counter].interactable = false;
		
		// Here the check reads the flag on the spawned Cars component, not isCarUnlocked, which is
		// loaded only in the loop below.
		if (currentCar.GetComponent<Cars> ().carUnlockCost == 0 || currentCar.GetComponent<Cars> ().isCarUnlocked) {
			carUnlockButton.SetActive (false);
		} else {
			carUnlockButton.SetActive (true);
		}
		
		for (int i = 0; i < colorPanels.Length; i++) {
			if (i == counter) {
				colorPanels [i].SetActive (true);
			} else {
				colorPanels [i].SetActive (false);
			}
		}
		
		// A stored value of 1 under "car" plus the index marks a car as owned; for example "car6"
		// = 1 sets isCarUnlocked[6].
		for (int i = 0; i < cars.Length; i++) {
			if (PlayerPrefs.GetInt ("car" + i) == 1) {
				isCarUnlocked [i] = true;
				UpdateAllStats ();
			}
		}

		// Pads a single-digit total with a leading zero, so 7 shows as "07/420" and 42 as
		// "42/420".
		if (GameConstants.allStarsInTotal () < 10) {
			starsText.text = "0"+GameConstants.allStarsInTotal().ToString () + "/420" ;
		} else {
			starsText.text = GameConstants.allStarsInTotal().ToString () + "/420" ;
		}

		// Both refreshes run after the ownership flags are loaded so the bars and unlock button
		// reflect them.
		RefreshDots ();
		UpdateAllStats ();
		AdsCustom.ads.HideAllBanners ();
		AdsCustom.ads.hideIadBanner();
	}

	
	/// <summary>
	/// Runs each time the component is enabled, so ownership written to PlayerPrefs since the last
	/// visit and the current star total are shown again.
	/// </summary>
	void OnEnable(){
		checkIfPurchsed();


		if (GameConstants.allStarsInTotal () < 10) {
			starsText.text = "0"+GameConstants.allStarsInTotal().ToString () + "/420" ;
		} else {
			starsText.text = GameConstants.allStarsInTotal().ToString () + "/420" ;
		}
		
	}

	/// <summary>
	/// Same loop as in Start; it only ever sets flags to true and never clears one.
	/// </summary>
	public void checkIfPurchsed(){
		for (int i = 0; i < cars.Length; i++) {
			if (PlayerPrefs.GetInt ("car" + i) == 1) {
				isCarUnlocked [i] = true;
				UpdateAllStats ();
			}
		}
	}


	void Update(){
		// Debug keys: P logs the index, and T in the macOS editor wipes all saved preferences and
		// reloads the scene.
		if(Input.GetKeyDown(KeyCode.P))
			print(counter);

		if (Application.platform == RuntimePlatform.OSXEditor && Input.GetKeyDown (KeyCode.T)) {
			PlayerPrefs.DeleteAll();
			Application.LoadLevel (Application.loadedLevel);
		}

		// A swipe is measured in screen pixels from the press of the primary button or touch to
		// its release.
		if (Input.GetMouseButtonDown (0)) {
			startPos = Input.mousePosition;
		}
		
		// Counts only while the car select scene is current. A move of more than 100 pixels left,
		// such as from x 400 to 250, shows the next car, and more than 100 right shows the
		// previous one; the bound checks skip the call at either end.
		if (Input.GetMouseButtonUp (0) && GameConstants.constants.currentScene == GameConstants.Scenes.CAR_SELECT) {
			if (Input.mousePosition.x - startPos.x < -100) {
			if(counter< cars.Length-1){
				OnRightDown ();
				}
			} else if (Input.mousePosition.x - startPos.x > 100) {
				if (counter > 0) {
					OnLeftDown ();
				}
			}
		}
	}

	/// <summary>
	/// Marks only the dot and color palette at counter as selected; SetNativeSize lets each sprite
	/// keep its own size. colorPalletes needs at least as many entries as dots.
	/// </summary>
	public void RefreshDots(){
		for (int j = 0; j < dots.Length; j++) {
			if (j == counter) {
				dots [j].GetComponent<Image> ().sprite = selectedDot;
				colorPalletes[j].SetActive(true);
			}
			else{
				dots [j].GetComponent<Image> ().sprite = unselectedDot;
				colorPalletes[j].SetActive(false);
			}
			dots [j].GetComponent<Image> ().SetNativeSize ();
		}
	}

	/// <summary>
	/// Shrinks the car to 86% unless GameConstants.isAndroidPhone is set; since it multiplies the
	/// current scale, it must run exactly once per new instance.
	/// </summary>
	private void ScaleCar(){

		if(!GameConstants.isAndroidPhone){
			currentCar.transform.localScale *= 0.86f;
		}
	}

	/// <summary>
	/// Shows the previous car. Moving left always leaves a car to the right, so the right arrow is
	/// enabled unconditionally, and the index is clamped at 0 with the left arrow disabled there.
	/// </summary>
	public void OnLeftDown(){
		

		// Ignores input while a car replaced by GetCar is still pending destruction.
		if(oldCar!=null)
			return;


		counter--;
		rightButton.interactable = true;
		
		if (counter <= 0) {
			counter = 0;
			leftButton.interactable = false;
		} else {
			leftButton.interactable = true;
		}

		speedBar.value = speed [counter];
		handlingBar.value = handling [counter];

		if (PlayerPrefs.GetInt ("Car") == counter) {
			selectButton.interactable = false;
		} else {
			selectButton.interactable = true;
		}

		// The shown instance is destroyed before the new one is cloned from its prefab, so only
		// one car sits at carOrigin.
		Destroy (currentCar);
		currentCar = Instantiate (cars [counter], carOrigin.position, carOrigin.rotation)as GameObject;
		currentCar.gameObject.SetActive (true);
		ScaleCar ();

		// The unlock button appears only for a paid car that is not owned. Its second child's Text
		// turns green when GameConstants.Coins covers the cost, for example 500 coins against a
		// cost of 300, and red otherwise.
		if (currentCar.GetComponent<Cars> ().carUnlockCost == 0 || isCarUnlocked[counter]) {
			carUnlockButton.SetActive (false);
		} else {
			carUnlockButton.SetActive (true);
			if (GameConstants.Coins >= currentCar.GetComponent<Cars> ().carUnlockCost) {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.green;
			} else {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.red;
			}
		}
		
		// Only the color panel matching counter stays active.
		for (int i = 0; i < colorPanels.Length; i++) {
			if (i == counter) {
				colorPanels [i].SetActive (true);
			} else {
				colorPanels [i].SetActive (false);
			}
		}

		RefreshDots ();
		UpdateAllStats ();
	}

	/// <summary>
	/// Mirror of OnLeftDown: advances the index, clamps it at the last car and disables the right
	/// arrow there.
	/// </summary>
	public void OnRightDown(){

		if(oldCar!=null)
			return;


		counter++;
		leftButton.interactable = true;
		
		if (counter >= (cars.Length - 1)) {
			counter = cars.Length - 1;
			rightButton.interactable = false;
		} else {
			rightButton.interactable = true;
		}

		speedBar.value = speed [counter];
		handlingBar.value = handling [counter];

		if (PlayerPrefs.GetInt ("Car") == counter) {
			selectButton.interactable = false;
		} else {
			selectButton.interactable = true;
		}

		Destroy (currentCar);
		currentCar = Instantiate (cars [counter], carOrigin.position, carOrigin.rotation)as GameObject;
		currentCar.gameObject.SetActive (true);
		ScaleCar ();

		if (currentCar.GetComponent<Cars> ().carUnlockCost == 0 || isCarUnlocked[counter]) {
			carUnlockButton.SetActive (false);
		} else {
			carUnlockButton.SetActive (true);
			if (GameConstants.Coins >= currentCar.GetComponent<Cars> ().carUnlockCost) {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.green;
			} else {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.red;
			}
		}
		
		for (int i = 0; i < colorPanels.Length; i++) {
			if (i == counter) {
				colorPanels [i].SetActive (true);
			} else {
				colorPanels [i].SetActive (false);
			}
		}

		RefreshDots ();
		UpdateAllStats ();
	}

	/// <summary>
	/// Scheduled by GetCar two seconds after a switch; it destroys the replaced car and cancels any
	/// further pending calls to itself.
	/// </summary>
	void ChangeCar(){
			Destroy (oldCar);
		CancelInvoke ("ChangeCar");
	}

	/// <summary>
	/// Confirms the choice: stores counter under "Car", disables this component, hides the main
	/// menu and opens the screen named by GameConstants.fromScreen.
	/// </summary>
	public void NextButton(){
		PlayerPrefs.SetInt ("Car", counter);
		PlayerPrefs.Save();

		MainMenu.menu.carSelect.enabled = false;
		
		MainMenu.menu.mainMenu.SetActive(false);
		// Set before the switch, so branches that set no scene, and fromScreen values that match
		// no case, leave it at LEVEL_SELECT.
		GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;


		Debug.Log ("from screen:" + GameConstants.fromScreen);


		// A value with no matching case activates no panel, leaving the main menu hidden.
		switch (GameConstants.fromScreen) {
			case "parking":
				MainMenu.menu.levelSelect.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			case "modes":
				MainMenu.menu.modeselctionscreen.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
				break;
			case "basement":
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.basementParking.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			case "city":
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.carTest.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			case "citytest":	
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.cityTest.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			case "cityrain":	
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.rainLevel.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			case "citysnow":
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.snowLevel.SetActive (true);
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			// This case also hides the snow level panel and moves the mode selection screen one
			// page forward.
			case "roadsigns":
				
				MainMenu.menu.carSelect.enabled = false;
				MainMenu.menu.roadSignsLevel.SetActive (true);
				MainMenu.menu.snowLevel.SetActive(false);
				MainMenu.menu.modeselctionscreen.GetComponent<ModeselectionScript>().NextPage();
				GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				break;
			// Leaves the mode selection screen active on its level select panel after advancing
			// its page; currentScene keeps the LEVEL_SELECT value set above.
			case "free":
				
				MainMenu.menu.carSelect.enabled = false;
				
				MainMenu.menu.mainMenu.SetActive(false);
				MainMenu.menu.rainLevel.SetActive(false);
				
				MainMenu.menu.modeselctionscreen.GetComponent<ModeselectionScript>().NextPage();
				MainMenu.menu.modeselctionscreen.GetComponent<ModeselectionScript>().showLevelSelectPanel();
				MainMenu.menu.modeselctionscreen.gameObject.SetActive(true);
				
				break;
			// Picks the level screen by GameConstants.themeNumber from 0 to 6; any other theme
			// activates nothing.
			case "levels":
				if (GameConstants.themeNumber == 0) {
					MainMenu.menu.levelSelect.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if (GameConstants.themeNumber == 1) {
					MainMenu.menu.basementParking.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if (GameConstants.themeNumber == 2) {
					MainMenu.menu.carTest.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if(GameConstants.themeNumber == 3){
					MainMenu.menu.cityTest.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if(GameConstants.themeNumber == 4){
					MainMenu.menu.rainLevel.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if(GameConstants.themeNumber == 5){
					MainMenu.menu.snowLevel.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				} else if(GameConstants.themeNumber == 6){
					MainMenu.menu.roadSignsLevel.SetActive (true);
					GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
				}

				break;
		}

		// The confirmed car is now the saved one, so selecting it again is disabled.
		selectButton.interactable = false;

		////Code For Flurry Analytics
		if (counter == 0) {
			// Car index n uses the key "car(n+1)used". The first time that flag is set,
			// carUsedCount grows by one; for example, confirming index 0 for the first time turns
			// "car1used" from 0 to 1 and counts it.
			if (PlayerPrefs.GetInt ("car1used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car1used", 1);
			PlayerPrefs.Save ();
				FlurryHelper.LogEvent ("Select Mini Cooper");
		} else if (counter == 1) {
			if (PlayerPrefs.GetInt ("car2used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car2used", 1);
			PlayerPrefs.Save ();
				FlurryHelper.LogEvent ("Select Red Sedan");
		} else if (counter == 2) {
			if (PlayerPrefs.GetInt ("car3used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car3used", 1);
			PlayerPrefs.Save ();
				FlurryHelper.LogEvent ("Select SUV");
		} else if (counter == 3) {
			if (PlayerPrefs.GetInt ("car4used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car4used", 1);
			PlayerPrefs.Save ();
				FlurryHelper.LogEvent ("Select Police car");
		} else if (counter == 4) {
			if (PlayerPrefs.GetInt ("car5used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car5used", 1);
			PlayerPrefs.Save ();
				FlurryHelper.LogEvent ("Select Lamborghini");
		} else if (counter == 5) {
			if (PlayerPrefs.GetInt ("car6used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car6used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("select beetle");
				FlurryHelper.LogEvent ("Select Beetle");
		} else if (counter == 6) {
			if (PlayerPrefs.GetInt ("car7used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car7used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("select Porsche");
				FlurryHelper.LogEvent ("Select Porsche");
		} else if (counter == 7) {
			if (PlayerPrefs.GetInt ("car8used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car8used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("select Mustang");
				FlurryHelper.LogEvent ("Select Mustang");
		} else if (counter == 8) {
			if (PlayerPrefs.GetInt ("car9used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car9used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("select Pickup truck");
				FlurryHelper.LogEvent ("Select Pickup truck");
		} else if (counter == 9) {
			if (PlayerPrefs.GetInt ("car10used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car10used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("Select Cadillac");
				FlurryHelper.LogEvent ("Select Cadillac");
		} else if (counter == 10) {
			if (PlayerPrefs.GetInt ("car11used",0) != 1) {
					carUsedCount++;
			}
			PlayerPrefs.SetInt ("car11used", 1);
			PlayerPrefs.Save ();
			Debug.Log ("Select Mercedes");
				FlurryHelper.LogEvent ("Select Mercedes");
		}
		
		
		// Sends the count of first-time selections made during this instance, as a string.
		Dictionary<string,string> value1 =  new Dictionary<string,string>();
		value1.Add("Properties",carUsedCount.ToString());
		FlurryHelper.LogEvent("Car used", value1);


	}

	/// <summary>
	/// Refreshes the stat bars and purchase controls for the car at counter; it runs after every
	/// car change and every unlock.
	/// </summary>
	public void UpdateAllStats(){

		// Lights the first N of five bars, where N is the car's health value: a value of 3 turns
		// bars 0 to 2 on and bars 3 and 4 off. A value of 5 or more lights all five, and 0 or less
		// lights none.
		for(int j=0;j<5;j++){
			if(j<GameConstants.constants.healths[counter])
				healthBars[j].GetComponent<Image>().sprite = barON;
			else
				healthBars[j].GetComponent<Image>().sprite = barOFF;
		}

		for(int j=0;j<5;j++){
			if(j<GameConstants.constants.speeds[counter])
				speedBars[j].GetComponent<Image>().sprite = barON;
			else
				speedBars[j].GetComponent<Image>().sprite = barOFF;
		}

		// A locked car shows the unlock button with the first dynamic price; an owned car hides
		// it, clears the price and shows the next button.
		if (isCarUnlocked [counter] == false) {
			unlockButton.gameObject.SetActive (true);
			costToUnlockText.text = GameConstants.DynamicPrices[0];
		} else {
			costToUnlockText.text = string.Empty;
			unlockButton.gameObject.SetActive (false);
			nextButton.gameObject.SetActive (true);
			// A PurchaseButtons object is optional here; the update runs only when one is found.
			if (FindObjectOfType<PurchaseButtons> () != null) {
				FindObjectOfType<PurchaseButtons> ().UpdateThisButton ();
			}
		}
		// Only the paid cars at indices 4, 6, 8, 9 and 10 have price labels, mapped in order to
		// slots 0 to 4 of both arrays.
		switch (counter) {
				case 4:
					cost_cars_text [0].text = QueryPRoducts.DynamicPrices [0];
					break;
				case 6:
					cost_cars_text [1].text = QueryPRoducts.DynamicPrices [1];
					break;
				case 8:
					cost_cars_text [2].text = QueryPRoducts.DynamicPrices [2];
					break;
				case 9:
				cost_cars_text [3].text = QueryPRoducts.DynamicPrices [3];
					break;
				case 10:
				cost_cars_text [4].text = QueryPRoducts.DynamicPrices [4];
					break;
			}
	}

	/// <summary>
	/// Starts unlocking the car at counter, and does nothing without a network connection. Indices
	/// 6, 8, 9 and 10 go through a store purchase that needs a signed-in game services account,
	/// while index 4 opens UIManager.Android_URL and is granted at once.
	/// </summary>
	public void UnlockCar()
	{
		print(counter);

		if(GameConstants.isNetConnected())
		{
			// Analytics for the attempt are sent before any purchase starts, with the car's price
			// where one is mapped.
			Dictionary<string,string> value1 =  new Dictionary<string,string>();
			if(counter==5)
				FlurryHelper.LogEvent("Get Beetle",value1);
			
			if(counter==4)
			{
				value1.Add("Properties",GameConstants.DynamicPrices[1].ToString());
				FlurryHelper.LogEvent("Get Pink",value1);
			}
			if(counter==6)
			{
				value1.Add("Properties",GameConstants.DynamicPrices[2].ToString());
				FlurryHelper.LogEvent("Get Porsche",value1);
			}
				
			if(counter==8)
			{
				value1.Add("Properties",GameConstants.DynamicPrices[3].ToString());
				FlurryHelper.LogEvent("Get Pickup truck",value1);
			}
				
			if(counter==9)
			{
				value1.Add("Properties",GameConstants.DynamicPrices[5].ToString());
				FlurryHelper.LogEvent("Get cadillac",value1);
			}
			if(counter==10)
			{
				value1.Add("Properties",GameConstants.DynamicPrices[6].ToString());
				FlurryHelper.LogEvent("Get Mercedes",value1);
			}
	


			// Each purchase reports back through a callback; on success it calls purchase, which
			// unlocks whichever car counter points to when the callback runs.
			if (Prime31.PlayGameServices.isSignedIn ()) {

				if (counter == 8) { //Pickup truck
					IAP.purchaseNonconsumableProduct (GameConstants.purchaseIds [3], (didSucceed, error) => {
						if (!didSucceed) {
							Debug.Log ("purchase error: " + error);
						} else {
							purchase ();
						}
					});
				}


				if (counter == 6) { //Porsche
					IAP.purchaseNonconsumableProduct (GameConstants.purchaseIds [2], (didSucceed, error) => {
						if (!didSucceed) {
							Debug.Log ("purchase error: " + error);
						} else {
							purchase ();
						}
					});
				}


				if (counter == 9) { //cadillac
					IAP.purchaseNonconsumableProduct (GameConstants.purchaseIds [5], (didSucceed, error) => {
						if (!didSucceed) {
							Debug.Log ("purchase error: " + error);
						} else {
							purchase ();
						}
					});
				}
				
				if (counter == 10) { //mercedes
					IAP.purchaseNonconsumableProduct (GameConstants.purchaseIds [6], (didSucceed, error) => {
						if (!didSucceed) {
							Debug.Log ("purchase error: " + error);
						} else {
							purchase ();
						}
					});
				}

			} else {
				// Shown when no account is signed in; the store branches are skipped, but the
				// index 4 path below still runs.
				EtceteraAndroid.showAlert("NO ACCOUNT CONFIGURED", "PLEASE LOGIN INTO YOUR GOOGLE ACCOUNT AND TRY AGAIN LATER.","OK");
			}

			// This path does not depend on sign-in; it stores "carAlreadyUnlocked5" and grants the
			// car through purchase without a store transaction.
			if (counter == 4 && Application.internetReachability != NetworkReachability.NotReachable) {

				Application.OpenURL(UIManager.Android_URL);
				PlayerPrefs.SetInt("carAlreadyUnlocked5",1);
				purchase ();
			}

		}
	}

	/// <summary>
	/// Grants the car at counter: records the achievement once, writes the "car" plus index key,
	/// sets the in-memory flag, shows the next button, saves and refreshes the UI.
	/// </summary>
	public void purchase(){

		Dictionary<string,string> value1 =  new Dictionary<string,string>();
		value1.Add("Properties",GameConstants.constants._gamePlayCount.ToString());
		// The "hsdt_car_magnate" key makes the achievement unlock and its event happen only on the
		// first grant.
		if( !PlayerPrefs.HasKey("hsdt_car_magnate"))
		{		
			Prime31.PlayGameServices.unlockAchievement(GameConstants.CAR_MAGNATE, true);
			
			Dictionary<string, string> value3 = new Dictionary<string,string>();
			value3.Add("Achievement","hsdt_car_magnate");
			// achievementcount also increments the stored achievement total as a side effect.
			FlurryHelper.LogEvent("Achievment Unlocked",achievementcount());

			PlayerPrefs.SetInt( "hsdt_car_magnate", 1 ); 
		}
		PlayerPrefs.SetInt ("car" + counter, 1);
		isCarUnlocked [counter] = true;
		
		nextButton.gameObject.SetActive (true);

		if (counter == 4) {
			GameConstants.isPinkLamborghiniPurchased = true;
		}

		// Unlike UpdateAllStats, this line needs a PurchaseButtons object in the scene.
		FindObjectOfType<PurchaseButtons> ().UpdateThisButton();
		
		// Saves after all the preference writes above, so the ownership flag and the achievement
		// key persist together.
		PlayerPrefs.Save ();
		
		// The Properties value, first set to the gameplay count, is replaced by the car's price
		// for the mapped indices; other indices send no purchase event.
		if(counter==5)
		{
			value1["Properties"] = GameConstants.DynamicPrices[0].ToString();
			FlurryHelper.LogEvent("Buy Beetle",value1);
		}
		
		if(counter==4)
		{
			value1["Properties"] = GameConstants.DynamicPrices[1].ToString();
			FlurryHelper.LogEvent("Buy Pink",value1);
		}
		if(counter==6)
		{
			value1["Properties"] = GameConstants.DynamicPrices[2].ToString();
			FlurryHelper.LogEvent("Buy Porsche",value1);
		}
		
		if(counter==8)
		{
			value1["Properties"] = GameConstants.DynamicPrices[3].ToString();
			FlurryHelper.LogEvent("Buy Pickup truck",value1);
		}
		
		if(counter==9)
		{
			value1["Properties"] = GameConstants.DynamicPrices[5].ToString();
			FlurryHelper.LogEvent("Buy Cadillac",value1);
		}
		if(counter==10)
		{
			value1["Properties"] = GameConstants.DynamicPrices[6].ToString();
			FlurryHelper.LogEvent("Buy Merc",value1);
		}

		UpdateAllStats ();
	}

	/// <summary>
	/// Entry point for the restore button; it starts the restore directly.
	/// </summary>
	public void RestorePurchases(){
		OnRestorePurchasesComplete();
	}

	void OnRestorePurchasesFailed( string errMessage ){

	}
	/// <summary>
	/// Asks the store to replay owned transactions. The callback maps purchaseIds slots 1, 2, 3, 5
	/// and 6 to cars 4, 6, 8, 9 and 10 and treats slot 4 as the combo.
	/// </summary>
	void OnRestorePurchasesComplete(){
		Prime31.IAP.restoreCompletedTransactions((string productId) =>{
			
			if(productId==GameConstants.purchaseIds[1]) {
				print("item name here "+productId);
				PlayerPrefs.SetInt( "car4", 1 );
				isCarUnlocked [4] = true;
				PlayerPrefs.Save();
				GameConstants.isPinkLamborghiniPurchased = true;
			}
			if(productId==GameConstants.purchaseIds[2]) {
				print("item name here "+productId);
				PlayerPrefs.SetInt( "car6", 1 );
				isCarUnlocked [6] = true;
				PlayerPrefs.Save();
			}
			if(productId==GameConstants.purchaseIds[3]) {
				print("item name here "+productId);
				PlayerPrefs.SetInt( "car8", 1 );
				isCarUnlocked [8] = true;
				PlayerPrefs.Save();
			}
			if(productId==GameConstants.purchaseIds[4]) {
				print("item name here "+productId);
				GameConstants.ComboPurchased = true; 
				ComboPurchaseSuccess();
			}
			if(productId==GameConstants.purchaseIds[5]) {
				print("item name here "+productId);
				PlayerPrefs.SetInt( "car9", 1 );
				isCarUnlocked [9] = true;
				PlayerPrefs.Save();
			}
			if(productId==GameConstants.purchaseIds[6]) {
				print("item name here "+productId);
				PlayerPrefs.SetInt( "car10", 1 );
				isCarUnlocked [10] = true;
				PlayerPrefs.Save();
			}
			// For every restored product, purchase also runs for the car at counter, and
			// StarsRequired.Start runs again.
			print("item name there "+productId);
			purchase();
			FindObjectOfType<StarsRequired>().Start();
		});
		
		Debug.Log( "Store Kit : Restoring complete1" );
	}

	/// <summary>
	/// Increments the stored achievement total and returns a one-entry dictionary holding the new
	/// value as a string; for example, a stored 2 becomes 3 and is returned as "3".
	/// </summary>
	public Dictionary<string,string> achievementcount()
	{
		
		int achievementcount = PlayerPrefs.GetInt("achievementcount");
		PlayerPrefs.SetInt("achievementcount",achievementcount+1);
		
		Dictionary<string,string> value1 =  new Dictionary<string,string>();
		value1.Add("Properties:",PlayerPrefs.GetInt("achievementcount").ToString());
		
		
		return value1;
		
		
	}
	
	/// <summary>
	/// Jumps straight to carNumber from a page button. Calls within three seconds of scene load, or
	/// while a replaced car is still held, are ignored.
	/// </summary>
	public void GetCar(int carNumber){

		if(Time.timeSinceLevelLoad<3)
			return;

		if(oldCar!=null)
			return;

		// Disables only the page button for the requested car, using carNumber before it is
		// clamped below.
		for(int i=0;i<carPageButtons.Length;i++){
			if(i==carNumber){
				carPageButtons[i].interactable = false;
			}
			else{
				carPageButtons[i].interactable = true;
			}
		}
		counter = carNumber;

	
		leftButton.interactable = true;
		
		// Clamps the index to 0 through cars.Length - 1 and sets the arrows; for example, with 11
		// cars a request for 12 shows car 10 with the right arrow disabled.
		if (counter >= (cars.Length - 1)) {
			counter = cars.Length - 1;
			rightButton.interactable = false;
		} else {
			rightButton.interactable = true;
		}
		
		if (counter <= 0) {
			counter = 0;
			leftButton.interactable = false;
		} else {
			leftButton.interactable = true;
		}

		speedBar.value = speed [counter];
		handlingBar.value = handling [counter];
		
		if (PlayerPrefs.GetInt ("Car") == counter) {
			selectButton.interactable = false;
		} else {
			selectButton.interactable = true;
		}

		// The outgoing car moves to oldCar, which the navigation guards check, and is destroyed
		// right away; ChangeCar is also scheduled for two seconds later.
		oldCar = currentCar;
		currentCar = null;

		Destroy (oldCar);

			Invoke ("ChangeCar",2f);

		currentCar = Instantiate (cars [counter], carOrigin.position, carOrigin.rotation)as GameObject;
		
		currentCar.SetActive (true);
		ScaleCar ();

		// Like Start, this reads the unlock flag from the spawned Cars component rather than from
		// isCarUnlocked.
		if (currentCar.GetComponent<Cars> ().carUnlockCost == 0 || currentCar.GetComponent<Cars> ().isCarUnlocked) {
			carUnlockButton.SetActive (false);
		} else {
			carUnlockButton.SetActive (true);
			if (GameConstants.Coins >= currentCar.GetComponent<Cars> ().carUnlockCost) {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.green;
			} else {
				carUnlockButton.transform.GetChild(1).GetComponent<Text>().color = Color.red;
			}
		}
		
		for (int i = 0; i < colorPanels.Length; i++) {
			if (i == counter) {
				colorPanels [i].SetActive (true);
			} else {
				colorPanels [i].SetActive (false);
			}
		}
		UpdateAllStats ();
	}

	/// <summary>
	/// Uses the button's ColorButtons.myColorNumber to pick from the car's myColorOptions, applies
	/// that color to the body material and records the number as currentColor; the number must be a
	/// valid index into myColorOptions.
	/// </summary>
	public void SelectColor(GameObject colorButton){

		currentCar.GetComponent<Cars> ().myBodyMaterial.color = currentCar.GetComponent<Cars> ().myColorOptions [colorButton.GetComponent<ColorButtons>().myColorNumber];
		currentCar.GetComponent<Cars> ().currentColor = colorButton.GetComponent<ColorButtons>().myColorNumber;



	}

	/// <summary>
	/// Passes the number to whichever Cars object FindObjectOfType returns, which is the shown car
	/// when it is the only one in the scene.
	/// </summary>
	public void SelectColorFromPalette(int colorNumber){
		Cars car = FindObjectOfType<Cars>();
		car.SwitchColor(colorNumber);
	}

	//////////////////////////////////////////////////PURCHASE COMBO//////////////////////////////////
	public void BuyCombo(){
		// Logs the configured combo id, while the purchase below uses a fixed product id string;
		// ComboPurchaseSuccess runs only when the store reports success.
		print (GameConstants.purchaseIds [4]);
		IAP.purchaseNonconsumableProduct ("com.ralnovan.hsdt.combo",(didSucceed, error) => {
			if (!didSucceed) {
				Debug.Log ("purchase error: " + error);
			}
			else{
				ComboPurchaseSuccess();
			}
		});
	}

	/// <summary>
	/// Applies the combo: refreshes the purchase buttons, logs the price at DynamicPrices slot 4,
	/// hides banners when an ads manager exists and sets GameConstants.ComboPurchased, the same
	/// flag the restore path sets.
	/// </summary>
	public void ComboPurchaseSuccess(){

		Dictionary<string,string> value1 =  new Dictionary<string,string>();
		FindObjectOfType<PurchaseButtons> ().UpdateThisButton();
		value1.Add("Properties",GameConstants.DynamicPrices[4].ToString());
		FlurryHelper.LogEvent("Buy Combo",value1);
		
		if(AdsCustom.ads!=null)
		{

			AdsCustom.ads.hideIadBanner();
			AdsCustom.ads.HideAllBanners();
			MoPub.showBanner(GameConstants.constants.BannerID,false);
		}
		
		GameConstants.ComboPurchased = true; 
	}
}
