/*
 * Drives the front-end menu scene of a driving game by switching which panel GameObjects are
 * active: the main menu, mode selection, the per-mode level-select panels and the car-select
 * canvas. Navigation state lives in shared statics on GameConstants (currentScene, currentMode,
 * themeNumber, fromScreen), so other screens can record where the player came from. Start reads
 * that state to reopen the right panel after returning from gameplay, and NextOnCarSelect reads
 * fromScreen to leave the garage. Mode unlocks and level progress are stored in PlayerPrefs as
 * "unlock..." flags and "Level<n>" integers, and the Update and Download handlers also drive
 * banner ads, the back key and analytics events.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	
	public GameObject mainMenu;	
	public GameObject levelSelect;
	public Canvas carSelect;
	public GameObject modeselctionscreen;
	public GameObject titleBar;

    /// <summary>
    /// Static handle set by every Awake, so it refers to the most recently awakened MainMenu;
    /// NextOnCarSelect reaches panels through it.
    /// </summary>
    public static MainMenu menu;


    public GameObject howdyPopUp;
	public Transform cam;
	
	public GameObject drivingTest;
	public GameObject basementParking;
	public GameObject carTest;
	public GameObject cityTest;
    public GameObject snowLevel;
    public GameObject rainLevel;
    public GameObject roadSignsLevel;


	/// <summary>
	/// When set in the Inspector, Awake wipes every PlayerPrefs key before anything else reads
	/// them.
	/// </summary>
	public bool clearPlayerPrefs;
    /// <summary>
    /// When false, Start unlocks every mode and sets levels 1 to 10 to 3 on each launch.
    /// </summary>
    public bool lockedBuild;

	public bool isInvinsible;
	public GameObject PlayButton;
    public GameObject carselectcanvas;
    /// <summary>
    /// Holds the first MainMenu only; any later instance with a different object is destroyed in
    /// Awake.
    /// </summary>
    public static MainMenu instance;
    public GameObject PermissionPopup;
    /// <summary>
    /// Per-instance and not saved, so the permission popup can reappear after the scene reloads.
    /// </summary>
    private bool PermissionPopupShown = false;

    public GameObject SettingsPanel;
    public LevelSelection LevelSelectionReference;

    /// <summary>
    /// Enables the four-finger touch in Update that unlocks all modes and levels 1 to 140.
    /// </summary>
    public bool unlockable;

    /// <summary>
    /// Set by Garage so that the back key in Update returns from car select through
    /// NextOnCarSelect.
    /// </summary>
    public static bool from_menu_to_garage;

	public void Awake()
	{
        // Assigned before the duplicate check, so a duplicate that is about to be destroyed still
        // becomes the static menu reference.
        menu = this;
        if (clearPlayerPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        if(isInvinsible){
			GameConstants.ComboPurchased = true;
		}
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
	}

    bool tapped;

    public GameObject AssetBunlde_DownloadPanel;
    public GameObject AssetBundle_PopUp;
    public Slider loadingSlider;
    public Text CompletedPercentage;
    public bool CanDownload;
    /// <summary>
    /// Source of the download popup: openSnow sets 1 and openRain sets 2, and the Download handlers
    /// log 1 as Snow, 2 as Rain and 3 as Free Drive, with no event for any other value.
    /// </summary>
    public int _fromwhere;

	// Use this for initialization
	void Start () {

        // Sign-in is attempted only when a network is reachable and the player is not already
        // signed in.
        if ((Application.internetReachability != NetworkReachability.NotReachable) && !PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }


		 tapped = false;
        // Rebuilds the star total from scratch: a saved level value of 2, 3 or 4 is worth 1, 2 or
        // 3 stars, and any other value is worth none; for example Level1=4 and Level2=2 give 3 + 1
        // = 4.
        GameConstants.totalStars = 0;
		for(int level = 1; level <= 40; level++){
            if(PlayerPrefs.GetInt("Level"+level)==2){
				GameConstants.totalStars+=1;
			}
			else if(PlayerPrefs.GetInt("Level"+level)==3){
				GameConstants.totalStars+=2;
			}
            else if(PlayerPrefs.GetInt("Level"+level)==4){
				GameConstants.totalStars+=3;
			}
		}

        if (!lockedBuild)
        {
            // The unlockbase key is only written once, so Level21 is set to 1 only on the first
            // launch that finds the key missing.
            if (!PlayerPrefs.HasKey("unlockbase"))
            {
                PlayerPrefs.SetInt("unlockbase", 1);
                PlayerPrefs.SetInt("Level21", 1);
            }

            PlayerPrefs.SetInt("unlockroadsigns", 1);
            PlayerPrefs.SetInt("unlockCarTest", 1);
            PlayerPrefs.SetInt("unlockCity", 1);
            PlayerPrefs.SetInt("unlockSnow", 1);
            PlayerPrefs.SetInt("unlockRain", 1);
            PlayerPrefs.SetInt("Level41", 1);
            // Writes 3 to levels 1 through 10 on every launch, overwriting whatever progress those
            // levels held.
            for (int level = 1; level < 11; level++)
            {
                PlayerPrefs.SetInt("Level" + (level), 3);
            }
        }
		
			
		// Init runs one second later; it turns the main menu on only if the scene is still
		// MAIN_MENU by then.
		Invoke("Init",1);

        // Restores the screen the player left when the scene reloads, based on the statics written
        // before leaving.
        if (GameConstants.constants.currentScene == GameConstants.Scenes.LEVEL_SELECT)
        {
            titleBar.SetActive(true);
            print(GameConstants.fromScreen);

            mainMenu.SetActive(false);


            // Coming home from a level's end screen shows the main menu and hides every mode
            // panel, then clears the flag so later loads take the normal path.
            if (GameConstants.homeFromLevelEnd)
            {
                // for Title Dropdown - checking if from end level screen, set main menu as true
                BackFromLevelselection();

                if (drivingTest.activeSelf)
                    drivingTest.SetActive(false);
                if (basementParking.activeSelf)
                    basementParking.SetActive(false);
                if (carTest.activeSelf)
                    carTest.SetActive(false);
                if (snowLevel.activeSelf)
                    snowLevel.SetActive(false);
                if (rainLevel.activeSelf)
                    rainLevel.SetActive(false);
                if (roadSignsLevel.activeSelf)
                    roadSignsLevel.SetActive(false);
                GameConstants.homeFromLevelEnd = false;
            }
            else
            {
                if (GameConstants.fromScreen == "free")
                {
                    BackFromLevelselection();
                }

                // The current mode chooses which level panel to reopen; Car_test and any other
                // mode not listed fall through to the fromScreen checks below.
                if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                {
                    roadSignsLevel.SetActive(true);
                }
                else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
                {
                    cityTest.SetActive(true);
                }
                else if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
                {
                    basementParking.SetActive(true);
                }
                else if (GameConstants.constants.currentMode == GameConstants.Modes.Licence_test)
                {
                    levelSelect.SetActive(true);
                }
                else if (GameConstants.constants.currentMode == GameConstants.Modes.Rain)
                {
                    rainLevel.SetActive(true);
                    // The rain panel is reached from the second page of mode selection, so the
                    // page is advanced and its left button shown.
                    modeselctionscreen.GetComponent<ModeselectionScript>().NextPage();
                    print("from rain scene to here");
                    modeselctionscreen.GetComponent<ModeselectionScript>().leftButton.gameObject.SetActive(true);
                }
                else if (GameConstants.constants.currentMode == GameConstants.Modes.Snow)
                {
                    snowLevel.SetActive(true);
                }
                else
                {
                    if (GameConstants.fromScreen == "city")
                    {
                        carTest.SetActive(true);
                    }
                    else if (GameConstants.fromScreen == "parking")
                    {
                        levelSelect.SetActive(true);
                        mainMenu.SetActive(false);

                    }
                    else if (GameConstants.fromScreen == "free")
                    {
                        basementParking.SetActive(false);
                        rainLevel.SetActive(false);
                        // title dropdown
                        modeselctionscreen.GetComponent<ModeselectionScript>().NextPage();
                        modeselctionscreen.GetComponent<ModeselectionScript>().showLevelSelectPanel();
                    }
                    else
                    {
                        basementParking.SetActive(true);
                    }

                    // This check runs after the chain above, so "modeSelection" hides every level
                    // panel that branch may have just shown.
                    if (GameConstants.fromScreen == "modeSelection")
                    {
                        levelSelect.SetActive(false);
                        basementParking.SetActive(false);
                        carTest.SetActive(false);
                        cityTest.SetActive(false);
                        snowLevel.SetActive(false);
                        rainLevel.SetActive(false);
                        roadSignsLevel.SetActive(false);
                        modeselctionscreen.SetActive(true);
                    }
                }
            }

            // Resets the origin marker so a later reload does not repeat this routing.
            GameConstants.fromScreen = "levels";
        }
        else if (GameConstants.constants.currentScene == GameConstants.Scenes.CAR_SELECT)
        {
            titleBar.SetActive(true);

            carselectcanvas.SetActive(true);

            carSelect.enabled = true;
            // The camera is moved to this fixed spot whenever the scene reopens on car select.
            cam.localPosition = new Vector3(1.84f,1.39f,-3.69f);
            mainMenu.SetActive(false);
        }
        else if (GameConstants.constants.currentScene == GameConstants.Scenes.MODE_SELECT)
        {
            titleBar.SetActive(true);
            BackFromLevelselection();
        }

    }

    void Here()
    {   
        // Shows the main menu and hides every mode panel.
        BackFromLevelselection();
        CancelInvoke("Home");
    }

    public void ClosePermissionPopup()
    {
        // Marks the popup as seen so RequestPermissionPopup goes straight to TapToContinue next
        // time.
        PermissionPopupShown = true;
        PermissionPopup.SetActive(false);
    }

	
	void Init(){
		// Stops the pending one-second Invoke scheduled by Start.
		CancelInvoke("Init");
            if(GameConstants.constants.currentScene == GameConstants.Scenes.MAIN_MENU){
			mainMenu.SetActive(true);
		}
        // Volume is stored as an integer with a default of 1, so the listener gets a whole-number
        // volume, full when nothing is saved.
        AudioListener.volume = PlayerPrefs.GetInt("Volume", 1);
	}
	
	private void _adViewDidLoadAdEvent(float hieght)
	{
	}
	
	public void Update () {

		// A touch with four or more fingers unlocks all modes and sets levels 1 to 140 to 3, but
		// only when unlockable is set.
		if(Input.touchCount>=4)
		{   
            if (unlockable)
            {
                if (!PlayerPrefs.HasKey("unlockbase"))
                {
                    PlayerPrefs.SetInt("unlockbase", 1);
                    PlayerPrefs.SetInt("Level21", 1);
                }
                PlayerPrefs.SetInt("unlockroadsigns", 1);
                PlayerPrefs.SetInt("unlockCarTest", 1);
                PlayerPrefs.SetInt("unlockCity", 1);
                PlayerPrefs.SetInt("unlockSnow", 1);
                PlayerPrefs.SetInt("unlockRain", 1);
                PlayerPrefs.SetInt("Level41", 1);
                for (int level = 1; level < 141; level++)
                {
                    PlayerPrefs.SetInt("Level" + (level), 3);
                }
            }
		}
        // Runs every frame: the second banner shows while any LevelSelection object exists,
        // otherwise all banners are hidden.
        if ((FindObjectOfType<LevelSelection>()!=null))
        {
            AdsCustom.ads.ShowBanner2();
        }

        else
        {
            AdsCustom.ads.HideAllBanners();
        }

        // title dropdown - back button for mode selection
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            print("back");

            // On mode selection, back closes its level panel if one is open; otherwise it returns
            // to the main menu and hides the howdy popup.
            if (modeselctionscreen.activeInHierarchy && !mainMenu.activeInHierarchy)                
            {
  
                
                if (ModeselectionScript.instance.LevelSelectPanel.activeInHierarchy)
                {
                    ModeselectionScript.instance.backButton();
                }
                else
                {
                    mainMenu.SetActive(true);
                    modeselctionscreen.SetActive(false);
                    howdyPopUp.SetActive(false);
                }
            }
        }
        // Checks the same key press again: while any level panel is active, back closes an open
        // settings panel first, and otherwise returns to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
		{   
            if (levelSelect.activeInHierarchy || basementParking.activeInHierarchy || carTest.activeInHierarchy || roadSignsLevel.activeInHierarchy || cityTest.activeInHierarchy || snowLevel.activeInHierarchy)
            {
                print("hello");
                if(SettingsPanel.activeSelf)
                {
                    LevelSelectionReference.SettingsScreenDeactive();
                }
                else
                    BackFromLevelselection();

            }		
		}
        // A back press while in the garage from the menu leaves car select through NextOnCarSelect
        // and clears the flag.
        if (Input.GetKeyDown(KeyCode.Escape) && from_menu_to_garage) {
            NextOnCarSelect ();
            from_menu_to_garage = false;
        }
    }


    public void quit(string S)
    {
        Debug.Log("Quitting: " + S);
        // Alert callback argument; the game exits only when the pressed button's text contains
        // "Yes".
        if (S.Contains("Yes"))
            Application.Quit();
    }
    public void NOquit()
    {
        // Detaches both alert handlers so a later alert does not call quit or NOquit again.
        EtceteraAndroidManager.alertButtonClickedEvent -= quit;
        EtceteraAndroidManager.alertCancelledEvent -= NOquit;
        Debug.Log("Not Quitting");
    }

    public void TapToContinue(){
       FlurryHelper.LogEvent("Game Start");

        // Both branches open level selection, so the First Time value does not change where the
        // player goes.
        if(PlayerPrefs.GetInt("First Time")!=1)
        {
            GotoLevelSelect();
        }
        else
			GotoLevelSelect();
		
		print("exit ad destroyed");
		
		// The current banner is destroyed and a new one is created each time the player taps to
		// continue.
		MoPub.destroyBanner(GameConstants.constants.BannerID);
		AdsCustom.ads.createbanner();
		if(!tapped){
			tapped = true;
		}
		
	}

    public void RequestPermissionPopup()
    {
        // The popup is shown once per MainMenu instance while coarse location permission is not
        // granted; every other call continues straight into the game.
        if (!EtceteraAndroid.checkSelfPermission("android.permission.ACCESS_COARSE_LOCATION") && !PermissionPopupShown)
        {
            PermissionPopup.SetActive(true);
            PermissionPopupShown = true;
        }
        else
        {
            TapToContinue();
        }

    }

    public void RequestPermission()
    {
        // Asks the OS for coarse location and closes the popup without waiting for the answer.
        EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
        PermissionPopup.SetActive(false);
    }

    public void GotoLevelSelect()
    {
        // Taps during the first three seconds after the scene loads are ignored.
        if (Time.timeSinceLevelLoad > 3)
        {
            titleBar.SetActive(true);
            CancelInvoke("GotoLevelSelect");
            carSelect.enabled = false;
            mainMenu.SetActive(false);
            // OpenDrivingTest sets the scene to LEVEL_SELECT, and the next line then overrides it
            // with MODE_SELECT, so this order sets the final value.
            OpenDrivingTest();
            GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
        }
    }
	
	public void ExitGame(){
		Application.Quit();
	}
	
	
	
	/// <summary>
	/// Opens car select only while LevelSelectionAnim.canSwitch allows it, hiding every other panel
	/// and recording the origin in fromScreen.
	/// </summary>
	public void Garage(string from){
        if(LevelSelectionAnim.canSwitch){
            //to keep track whether user goes to garage from Menu
            from_menu_to_garage = true;
			titleBar.SetActive(true);
			Dictionary<string,string> parameters = new Dictionary<string,string>();
			parameters.Add("Property","level select screen");
			FlurryHelper.LogEvent("Open Cars", parameters);
			carSelect.enabled = true;
			
			mainMenu.SetActive(false);
        // These values are replaced by the from argument a few lines below, so the return route
        // comes from the caller.
        if (GameConstants.constants.currentScene == GameConstants.Scenes.LEVEL_SELECT) {
            GameConstants.fromScreen = "levels";
        } else if (GameConstants.constants.currentScene == GameConstants.Scenes.MODE_SELECT) {
            GameConstants.fromScreen = "modes";
        }
        
			levelSelect.SetActive(false);
			modeselctionscreen.SetActive(false);
			basementParking.SetActive(false);
			carTest.SetActive(false);
			cityTest.SetActive(false);
            rainLevel.SetActive(false);
            snowLevel.SetActive(false);
            roadSignsLevel.SetActive(false);
			
			carselectcanvas.SetActive(true);
			GameConstants.fromScreen = from;
			GameConstants.constants.currentScene = GameConstants.Scenes.CAR_SELECT;
		}
	}

    /// <summary>
    /// Leaves car select by reopening the panel named in fromScreen; a value matching no case
    /// leaves car select shown.
    /// </summary>
    public void NextOnCarSelect()
    {
        
        Debug.Log("modes selection");
        print("here " + GameConstants.fromScreen);
        switch (GameConstants.fromScreen)
        {
            case "modes":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                modeselctionscreen.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
                break;
            case "basement":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                basementParking.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "city":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                carTest.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "parking":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                levelSelect.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "roadsigns":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                roadSignsLevel.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "free":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                levelSelect.SetActive(false);
                
                menu.modeselctionscreen.GetComponent<ModeselectionScript>().NextPage();
                menu.modeselctionscreen.GetComponent<ModeselectionScript>().showLevelSelectPanel();

                // title dropdown
                menu.modeselctionscreen.gameObject.SetActive(true);
                menu.rainLevel.SetActive(false);
                // Theme 100 matches none of the "levels" branches below, so a later return through
                // "levels" reopens no level panel.
                GameConstants.themeNumber = 100;
                break;
            case "levels":
                carSelect.enabled = false;
                // Theme numbers map as 0 licence, 1 parking garage, 2 car test, 3 city, 4 rain, 5
                // snow and 6 road signs, as set by the open methods; any other value only turns
                // off car select.
                if (GameConstants.themeNumber == 0)
                {
                    menu.levelSelect.SetActive(true);
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 1)
                {
                    menu.basementParking.SetActive(true);  
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 2)
                {
                    menu.carTest.SetActive(true);
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 3)
                {
                    menu.cityTest.SetActive(true); 
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 4)
                {
                    menu.rainLevel.SetActive(true); 
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 5)
                {
                    menu.snowLevel.SetActive(true);
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                else if (GameConstants.themeNumber == 6)
                {
                    menu.roadSignsLevel.SetActive(true);
                    GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                }
                break;
            case "citytest":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                cityTest.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "cityrain":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                rainLevel.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            case "citysnow":
                carSelect.enabled = false;
                mainMenu.SetActive(false);
                snowLevel.SetActive(true);
                GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
                break;
            
        }
        
    }

	/// <summary>
	/// Returns from level selection to the main menu and sets the scene to MAIN_MENU.
	/// </summary>
	public void BackOnLevelSelect(){
        carSelect.enabled = false;
        mainMenu.SetActive(true);
        levelSelect.SetActive(false);
        modeselctionscreen.SetActive(false);
        GameConstants.constants.currentScene = GameConstants.Scenes.MAIN_MENU;
	}
	
	public void MoreGames(){
		// With no network, shows an alert and returns without opening the browser.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return;
		}
		Application.OpenURL("http://www.ralnovan.com/?utm_source=game&utm_medium=best_bus_parking_android&utm_campaign=android_more_games");
	}
	
	public void ResetData(){
			PlayerPrefs.DeleteAll();
			// After every saved key is deleted, the loaded scene is reloaded so Start rebuilds
			// state from empty preferences.
			Application.LoadLevel(Application.loadedLevel);
	}
	
	public void OpenDrivingTest(){
        // The licence test has no unlock check and always opens.
        GameConstants.lastPlayedLevel = 0;
		drivingTest.SetActive(true);
		GameConstants.themeNumber = 0;
        modeselctionscreen.SetActive(false);
		GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
        GameConstants.constants.currentMode = GameConstants.Modes.Licence_test;
	}
	
	public void OpenBasementParking(){
		// Does nothing unless the unlockbase flag is exactly 1.
		if(PlayerPrefs.GetInt("unlockbase")==1){
			basementParking.SetActive(true);  
			GameConstants.themeNumber = 1;

            modeselctionscreen.SetActive(false);
			FlurryHelper.LogEvent("Select Parking Garage");
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
           GameConstants.constants.currentMode = GameConstants.Modes.Parking_garage;
            GameConstants.lastPlayedLevel = 21;


        }
	}
	
	public void OpencarTest(){
		
		// Does nothing unless the unlockCarTest flag is exactly 1.
		if(PlayerPrefs.GetInt("unlockCarTest")==1){
			carTest.SetActive(true);
			GameConstants.themeNumber = 2;

            modeselctionscreen.SetActive(false);
            FlurryHelper.LogEvent("Select Car Test");
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
            GameConstants.constants.currentMode = GameConstants.Modes.Car_test;
            GameConstants.lastPlayedLevel = 41;

        }
	}
	
	/// <summary>
	/// Turns on the main menu and turns off every mode panel; levelSelect and modeselctionscreen
	/// are left as they are.
	/// </summary>
	public void BackFromLevelselection(){
		
        mainMenu.SetActive(true);
		
		basementParking.SetActive(false);
		carTest.SetActive(false);
        drivingTest.SetActive(false);
		cityTest.SetActive(false);
        rainLevel.SetActive(false);
        snowLevel.SetActive(false);
        roadSignsLevel.SetActive(false);
		
		GameConstants.constants.currentScene = GameConstants.Scenes.MAIN_MENU;
		
	}
	
	public void opencity()
	{
		if(PlayerPrefs.GetInt("unlockCity")==1)
		{
			cityTest.SetActive(true);
			GameConstants.themeNumber = 3;
            modeselctionscreen.SetActive(false);
			// The mode's first level, Level61, is raised to 1 only if it is below 1, so saved
			// progress is never lowered.
			if(PlayerPrefs.GetInt("Level61")<1){
				
				PlayerPrefs.SetInt("Level61",1);
			}
			FlurryHelper.LogEvent("Select City Driving");
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
            GameConstants.constants.currentMode = GameConstants.Modes.City_test;
		}
	}

    public void Download()
    {
        
            // With a network, the popup is replaced by the download panel and CanDownload is
            // raised; without one, an alert is shown and the popup closed.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                AssetBundle_PopUp.SetActive(false);
                AssetBunlde_DownloadPanel.SetActive(true);
                CanDownload = true;
                GameConstants.constants.freeMode = FreeMode.modes.none;
            }
            else
            {
                EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
                AssetBundle_PopUp.SetActive(false);
            }

            // The analytics event is logged whether or not the download started.
            switch (_fromwhere)
            {
                case 1:
                
                        FlurryHelper.LogEvent("Download Now", new string[] { "Source", "Snow" });
                 
                    break;
                case 2:

                    FlurryHelper.LogEvent("Download Now", new string[] { "Source", "Rain" });
                    break;
                case 3:

                    FlurryHelper.LogEvent("Download Now", new string[] { "Source", "Free Drive" });
                    break;
        }

    }

    /// <summary>
    /// Closes the download popup and logs the deferral for the source in _fromwhere.
    /// </summary>
    public void later_download()
    {
        AssetBundle_PopUp.SetActive(false);

      
             switch (_fromwhere)
            {
                case 1:

                    FlurryHelper.LogEvent("Download Later", new string[] { "Source", "Snow" });

                    break;
                case 2:

                    FlurryHelper.LogEvent("Download Later", new string[] { "Source", "Rain" });
                    break;
                case 3:

                    FlurryHelper.LogEvent("Download Later", new string[] { "Source", "Free Drive" });
                    break;
            }

    }

    public void Cancel_download()
    {
        // Lowers CanDownload and hides the download panel, then logs the abort for the source in
        // _fromwhere.
        CanDownload = false;
        AssetBunlde_DownloadPanel.SetActive(false);

      
          switch (_fromwhere)
            {
                case 1:
             
                        FlurryHelper.LogEvent("Abort Download", new string[] { "Source", "Snow" });
                  
                    break;
                case 2:

                    FlurryHelper.LogEvent("Abort Download", new string[] { "Source", "Rain" });
                    break;
                case 3:

                    FlurryHelper.LogEvent("Abort Download", new string[] { "Source", "Free Drive" });
                    break;
            }
        
        

    }

	public void openSnow()
	{
		// The source is recorded before the unlock check, so a later download popup is tagged Snow
		// even if the mode stays locked.
		_fromwhere =1;
		if(PlayerPrefs.GetInt("unlockSnow")==1)
		{
			snowLevel.SetActive(true);
			GameConstants.themeNumber = 5;
			modeselctionscreen.SetActive(false);
			if(PlayerPrefs.GetInt("Level101")<1){
				
				PlayerPrefs.SetInt("Level101",1);
			}
			FlurryHelper.LogEvent("Select Snow");
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
            GameConstants.constants.currentMode = GameConstants.Modes.Snow;
		}
	}

	public void openRain()
	{
		// The source is recorded before the unlock check, so a later download popup is tagged Rain
		// even if the mode stays locked.
		_fromwhere = 2;
		if(PlayerPrefs.GetInt("unlockRain")==1)
		{
			rainLevel.SetActive(true);
			GameConstants.themeNumber = 4;
			modeselctionscreen.SetActive(false);
			if(PlayerPrefs.GetInt("Level81")<1){
				
				PlayerPrefs.SetInt("Level81",1);
			}
			FlurryHelper.LogEvent("Select Rain");
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
            GameConstants.constants.currentMode = GameConstants.Modes.Rain;
		}
	}

	public void  openRoadSigns()
	{
		// Reaching the star threshold saves the unlock permanently, so the mode stays open even if
		// the star total later drops.
		if(GameConstants.allStarsInTotal()>= GameConstants.revive_7_stars)
		{
			PlayerPrefs.SetInt("unlockroadsigns",1);
		}
		if(PlayerPrefs.GetInt("unlockroadsigns")==1)
		{
            FlurryHelper.LogEvent("Select Road Signs");
			roadSignsLevel.SetActive(true);
			GameConstants.themeNumber = 6;
			modeselctionscreen.SetActive(false);
			if(PlayerPrefs.GetInt("Level121")<1){
				PlayerPrefs.SetInt("Level121",1);
			}
			
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
            GameConstants.constants.currentMode = GameConstants.Modes.Road_Signs;
		}
	}



    public void GameCenter()
    {
        // Hands off to GameConstants to open the game services screen.
        GameConstants.constants.OnGameCenter();
    }
}
