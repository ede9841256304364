/*
 * Runs one level of a driving game as a per-frame state machine on currentGameState. Awake picks
 * the saved car, attaches the compass pointer and builds the mode prefix and level label that
 * later analytics calls use; Start sets the time limit, resets per-level counters, logs the start
 * and prepares ads. Update moves from WAITING to INGAME on the first touch, steers the car and
 * updates the clock while playing, and handles GAMELOSE or GAMEWIN for one frame before settling
 * in OTHER; REVIVE holds the car for two seconds and then falls back to GAMELOSE. Parked is called
 * for each spot in allParkings and sets GAMEWIN once every spot is disabled. Progress is kept in
 * PlayerPrefs under keys such as "Car", "Level" plus a number and one guard key per achievement,
 * and the static gameManager field exposes the running instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Update switches on these values. GAMELOSE and GAMEWIN do their work in a single frame and
    /// then move to OTHER, or from GAMELOSE to REVIVE; REVIVE later returns to GAMELOSE.
    /// </summary>
    public enum AllGameStates
    {
        WAITING, INGAME, PAUSED, GAMEWIN, GAMELOSE, REVIVE, OTHER
    }

    /// <summary>
    /// Starts at whatever the scene sets; WAITING becomes INGAME on the first touch or left click,
    /// and Parked only scores spots while the state is INGAME.
    /// </summary>
    public AllGameStates currentGameState;

    /// <summary>
    /// Seconds left, rewritten on every INGAME frame. With a limit of 120, 30.7 s since level load
    /// and no start offset it is 120 - 30 = 90. GAMEWIN takes maxTimeInSeconds minus this value as
    /// the elapsed time.
    /// </summary>
    [HideInInspector]
    public int timeRemaining;

    /// <summary>
    /// Added back into the fixed-limit countdown in INGAME, so time before play can be left out of
    /// the limit.
    /// </summary>
    [HideInInspector]
    public int timeToStartGame;

	public GameObject[] allCars;

	/// <summary>
	/// ACCELEROMETER steers from the device's tilt; any other value steers from the on-screen wheel
	/// angle.
	/// </summary>
	public enum allDrives{LEFT_HAND, RIGHT_HAND, ACCELEROMETER, BUTTONS}
	public allDrives currentDrive;
    public bool isFirstLevel;

    /// <summary>
    /// Rigidbody of the driven car. Parked reads its speed, INGAME clears its drag each frame, and
    /// the revive and end states raise its drag to hold the car still.
    /// </summary>
    [HideInInspector]
    public Rigidbody myCarRigidbody;
	/// <summary>
	/// Spots in the order they must be completed. A spot whose MainParker component is disabled
	/// counts as done, and the level is won once none is still enabled.
	/// </summary>
	public MainParker[] allParkings;
	/// <summary>
	/// Optional marker placed 5 units above the current target spot.
	/// </summary>
	public Transform arrow;
	/// <summary>
	/// Number of the level after this one. 0 marks the last level of a chapter: its stars go under
	/// a fixed chapter key and Next returns to the mode menu.
	/// </summary>
	public int nextLevelName;
	public string startupText;
    public float bestTime;
    public float idleTime;
    /// <summary>
    /// Static, so it survives scene loads; set true when an end panel opens, and OTHER shows the
    /// end banner while it is true.
    /// </summary>
    public static bool levelEnd;
    /// <summary>
    /// When set, Awake writes carCounter into the saved "Car" index so that car is used, and
    /// _displayPointer messages that car directly instead of the compass instance.
    /// </summary>
    public bool manualSelect;
    public int carCounter;
    /// <summary>
    /// Prefab instantiated in Awake and parented to the chosen car as the direction pointer.
    /// </summary>
    public GameObject pointercompass;
    /// <summary>
    /// Instance of pointercompass created in Awake; _displayPointer sends it the target.
    /// </summary>
    private GameObject tempObject;

    /// <summary>
    /// GameObject of the spot currently being driven to; Parked moves it to the next spot.
    /// </summary>
    [HideInInspector]
    public GameObject currentParkingspot;
    /// <summary>
    /// VehicleControl of the driven car; receives steering from Update and pedal input from
    /// Accelerate and Brake.
    /// </summary>
    [HideInInspector]
    public VehicleControl myCar;

    /// <summary>
    /// UI steering wheel cached in Start; INGAME fetches it again from UIManager while it is null.
    /// </summary>
    [HideInInspector]
    public Steering steer;

    private int currentCarNumber;

    /// <summary>
    /// When set, Awake reparents the scene object named "Rain" under the car so the rain follows
    /// it.
    /// </summary>
    public bool isRaining;
    /// <summary>
    /// Without it Awake hides the "Timer" object, and INGAME computes timeRemaining through
    /// settimer instead of from the level load time.
    /// </summary>
    public bool hasTimer;

    /// <summary>
    /// Time-trial levels skip the saved-car activation in Awake and get their car through
    /// chagecarfortimetrial; each completed parking spot advances tt with a running success count.
    /// </summary>
    public bool isTimetrial;
    public TimeTrail tt;
    /// <summary>
    /// Incremented before it is passed on, so the first completed spot sends 1 to tt.
    /// </summary>
    private int successCount;

    public Sprite character;
    public UnityEngine.UI.Image AssignCharater;

    /// <summary>
    /// Scene's car container found in Awake; its cars are indexed by the saved "Car" value.
    /// </summary>
    private AllCarsContainer carsContainer;



    /// <summary>
    /// Saved car index copied in Awake; Accelerate adds an extra boosted call for car 6.
    /// </summary>
    [HideInInspector]
    public int carNumber;
    /// <summary>
    /// One flag and one sprite array per selectable companion; only the first flag starts true.
    /// </summary>
    [System.Serializable]
    public class characterSlect
    {
        public bool justin = true;
        public bool olivia;
        public bool micheal;
        public bool Mia;

        public Sprite[] sp_justin;
        public Sprite[] sp_olivia;
        public Sprite[] sp_micheal;
        public Sprite[] sp_mia;
    }
    public characterSlect CompanionSelect;

	/// <summary>
	/// Also forced on in Awake when a scene object named "free" exists. Free mode logs under the
	/// mode prefix with an empty level label and adds play duration to its end events.
	/// </summary>
	public bool isFreeMode;


    /// <summary>
    /// Level time at which the revive panel opened; REVIVE ends two seconds after it.
    /// </summary>
    private float reviveStartTimer;

    /// <summary>
    /// Picks the lose-screen wording: in Road_Signs mode a rule message, otherwise the crash
    /// message.
    /// </summary>
    [HideInInspector]
    public bool ignoredRule;

    [HideInInspector]
    public bool IsBestBusTimerRunning;

    /// <summary>
    /// Static win flag: set true when GAMEWIN runs and false when GAMELOSE gets past the editor
    /// revive branch.
    /// </summary>
    public static bool GameStatus = false;

    /// <summary>
    /// Compass target named by the next spot, held while Parked decides where to point.
    /// </summary>
    GameObject temp_ref_obj;

    /// <summary>
    /// Seconds accumulated by settimer from frame deltas; only advances on INGAME frames that do
    /// not use the fixed-limit countdown.
    /// </summary>
    [HideInInspector]
    public float timer;

    /// <summary>
    /// Stars saved by the last win, 2 to 4, or 0 when Start reset it or damage was outside the
    /// mapped range; _achievements checks it for 4 or for above 0.
    /// </summary>
    private int starsCount;

    /// <summary>
    /// Cleared in Start; some achievements require it to still be false when the level is won.
    /// </summary>
    [HideInInspector]
    public bool gotHitwithAi;

    /// <summary>
    /// Checkpoint target compared with GameConstants.checkpointsGain for one achievement on scene
    /// "29".
    /// </summary>
    public int NoOfcheckpoints;
    public int useCar = 10;

	/// <summary>
	/// Sets gameManager, myCar and myCarRigidbody, which Start, Update and Parked read, and fixes
	/// the analytics prefix and level label that every later log call uses.
	/// </summary>
	private void Awake()
	{
        // A random background clip is chosen only when more than one exists; with one clip or none
        // the AudioSource keeps its assigned clip. Random.Range with int bounds excludes the upper
        // bound, so every index it returns is valid.
        if (AudioManager.aud != null && AudioManager.aud.BGAudio.Length > 1)
        {
            this.gameObject.GetComponent<AudioSource>().clip = AudioManager.aud.BGAudio[Random.Range(0, AudioManager.aud.BGAudio.Length)];
        }

        // spatialBlend 0 makes the music fully 2D, so its loudness does not depend on the listener
        // position.
        GetComponent<AudioSource>().spatialBlend = 0;
        // Damage starts full: currentDamage equals maxDamage, meaning nothing taken yet.
        this.maxDamage = 6;
        currentDamage = maxDamage;
		gameManager = this;


        // Writing the pref here means every following read of "Car", in this method and in Start,
        // picks carCounter.
        if (manualSelect)
        {
            PlayerPrefs.SetInt("Car", carCounter);
        }

        carsContainer = FindObjectOfType<AllCarsContainer>();

        // All lookups use the saved "Car" index with default 0 into the container's allCars, so
        // that index must be in range. Time-trial levels skip this and get their car later.
        if (!isTimetrial)
        {
            carsContainer.allCars[PlayerPrefs.GetInt("Car", 0)].SetActive(true);
            myCar = carsContainer.allCars[PlayerPrefs.GetInt("Car", 0)].GetComponent<VehicleControl>();
            carNumber = PlayerPrefs.GetInt("Car", 0);
            myCarRigidbody = carsContainer.allCars[PlayerPrefs.GetInt("Car")].GetComponent<Rigidbody>();
        }


            // Local offset (0, 1.3, -1.87) puts the pointer above and behind the car's origin;
            // tempObject keeps the instance for _displayPointer.
            if (pointercompass != null)
            {
                tempObject = Instantiate(pointercompass);
                tempObject.transform.parent = carsContainer.allCars[PlayerPrefs.GetInt("Car", 0)].transform;
                tempObject.transform.localPosition = new Vector3(0, 1.3f, -1.87f);
            }




        this.maxDamage = 6;
             
        // GameObject.Find only returns active objects, so an active object named "free" switches
        // the level to free mode.
        if (GameObject.Find("free")!=null)
        {
            isFreeMode = true;
           

        }
		// First spot is the initial target; Start assigns it again.
		currentParkingspot = allParkings [0].gameObject;


        // Free mode only takes the prefix from the chosen environment and leaves levelname empty,
        // so its logs use the prefix alone.
        if (isFreeMode == true)
        {
            if (GameConstants.constants.freeMode == FreeMode.modes.day)
            {
                GameConstants.curentmode="Day - ";
            }
            else if (GameConstants.constants.freeMode == FreeMode.modes.night)
            {
               GameConstants.curentmode="Night - ";
            }
            else if (GameConstants.constants.freeMode == FreeMode.modes.snow)
            {
               GameConstants.curentmode="Snow - ";
            }
            else if (GameConstants.constants.freeMode == FreeMode.modes.rain)
            {
               GameConstants.curentmode="Rain - ";
            }
            else if(GameConstants.constants.freeMode == FreeMode.modes.roadsignsdaymode)
            {
                GameConstants.curentmode = "Roadsign FD - ";
            }
            levelname=string.Empty;
            
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
        {

            // Outside free mode each branch pairs a mode prefix with a chapter-relative label:
            // nextLevelName 0 gives a fixed last-level label, otherwise the next level number
            // minus one minus the chapter offset. For example nextLevelName 65 in City_test gives
            // 65 - 1 - 60 = "4".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="CD - ";
                levelname="20";
            }
            else
            {
                GameConstants.curentmode="CD - ";
                levelname = (nextLevelName - 1 - 60 ).ToString();
            }
        

        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Rain)
        {
        
            // Same rule with an offset of 80: nextLevelName 85 gives "4".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="RN - ";
                levelname="20";
            }
            else
            {
               GameConstants.curentmode="RN - ";
                levelname = (nextLevelName - 1 - 80).ToString();
            }
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Snow)
        {
        
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="SN - ";
                levelname="20";
            }
            else
            {
                GameConstants.curentmode="SN - ";
                levelname = (nextLevelName - 1 - 100).ToString();
            }
        }
        else if(GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
        {
            // Road_Signs uses "140" for its last level and an offset of 120: nextLevelName 125
            // gives "4".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode = "RS - ";
                levelname = "140";
            }
            else
            {
                GameConstants.curentmode = "RS - ";
                levelname = (nextLevelName - 1 - 120).ToString();
            }
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Best_Bus)
        {
        
            // No offset here: nextLevelName 7 labels this level "6".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="LT - ";
                levelname="20";

            }
            else
            {
                GameConstants.curentmode="LT - ";
                levelname = (nextLevelName - 1).ToString();
            }
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
        {
        
            // Offset of 20: nextLevelName 25 gives "4".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="PG - ";
                levelname="40";
            }
            else
            {
                GameConstants.curentmode="PG - ";
                levelname = (nextLevelName - 1 - 20 ).ToString();
            }


        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
        {
        
            // Offset of 40: nextLevelName 45 gives "4".
            if (nextLevelName == 0)
            {
                GameConstants.curentmode="CT - ";
                levelname="60";

            }
            else
            {
                GameConstants.curentmode="CT - ";
                levelname = (nextLevelName - 1 - 40 ).ToString();
            }
        }
        else
        {
                                
            // With no mode matched, the label comes from the build index: index 45 gives the CT
            // prefix and "5", index 25 the PG prefix and "5", and anything else uses the scene
            // name itself.
            if (Application.loadedLevel > 40 && Application.loadedLevel <= 60)
            {
                GameConstants.curentmode="CT - ";
                levelname = (Application.loadedLevel - 40).ToString();
            }
            else if (Application.loadedLevel > 20 && Application.loadedLevel <= 40)
            {
                GameConstants.curentmode="PG - ";
                levelname = (Application.loadedLevel - 20).ToString();
            }
            else
            {
                GameConstants.curentmode="LT - ";
                levelname = Application.loadedLevelName;
            }
      
        }
		




        // Marks LEVEL_SELECT as the current scene while this level runs.
        if (GameConstants.constants != null)
        {
                  GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;

        }
        // GameObject.Find only finds active objects, so "Timer" must be active in the scene when
        // this runs.
        if (!hasTimer)
        {
            GameObject.Find("Timer").SetActive(false);
        }

        // Parenting keeps the rain effect moving with the car.
        if (isRaining)
        {
            GameObject.Find("Rain").transform.parent = myCar.transform;
        }

        // The car's engine sound is switched on at full volume here; GAMELOSE and GAMEWIN turn it
        // off again.
        myCar.GetComponent<AudioSource>().enabled = true;
        myCar.GetComponent<AudioSource>().volume = 1.0f;
	}


    /// <summary>
    /// Damage budget; damage taken is maxDamage minus currentDamage. Awake sets it to 6, and Start
    /// hides the fourth lives icon when it is 6.
    /// </summary>
    public int maxDamage = 6;
    /// <summary>
    /// Time limit in seconds. Start replaces it with a per-level constant when nextLevelName is 2
    /// to 11, and GAMEWIN divides elapsed time by it.
    /// </summary>
    public int maxTimeInSeconds = 120;
    /// <summary>
    /// Remaining damage allowance, equal to maxDamage at the start; GAMEWIN turns the difference
    /// into stars.
    /// </summary>
    [HideInInspector]
    public int currentDamage = 5;

	/// <summary>
	/// Static handle to the running instance, assigned in Awake; StartLevelDelayed reads
	/// nextLevelName through it.
	/// </summary>
	public static GameManager gameManager = null;

    /// <summary>
    /// Label placed after "Level " in analytics event names, built in Awake.
    /// </summary>
    [HideInInspector]
    public string levelname=string.Empty;

    public float timeForGold = 1f;
    public float timeForSilver = 0.5f;
    public float timeForBronze = 0.25f;
    public int notificationTime = 5;

    public float skidValue = 3f;

    /// <summary>
    /// Allows the editor revive; REVIVE clears it after two seconds so the next GAMELOSE frame goes
    /// on to the lose flow.
    /// </summary>
    [HideInInspector]
    public bool isReviveOn = true;

    /// <summary>
    /// Sets the level's time limit, starts the once-per-second timer display, resets damage and
    /// per-level counters, logs the start event with the car name, and prepares banners,
    /// interstitials and rewarded videos.
    /// </summary>
    private void Start()
    {
        // Switches on the number of the level being played: nextLevelName 4 selects case 3 and
        // timer_level_3. Any other value keeps the inspector limit.
        switch (nextLevelName-1)
        {
            case 1:
                maxTimeInSeconds = GameConstants.timer_level_1;
                break;
            case 2:
                maxTimeInSeconds = GameConstants.timer_level_2;
                break;
            case 3:
                maxTimeInSeconds = GameConstants.timer_level_3;
                break;
            case 4:
                maxTimeInSeconds = GameConstants.timer_level_4;
                break;
            case 5:
                maxTimeInSeconds = GameConstants.timer_level_5;
                break;
            case 6:
                maxTimeInSeconds = GameConstants.timer_level_6;
                break;
            case 7:
                maxTimeInSeconds = GameConstants.timer_level_7;
                break;
            case 8:
                maxTimeInSeconds = GameConstants.timer_level_8;
                break;
            case 9:
                maxTimeInSeconds = GameConstants.timer_level_9;
                break;
            case 10:
                maxTimeInSeconds = GameConstants.timer_level_10;
                break;

        }
        // DecreaseTimer first runs after 1 s and then every second.
        InvokeRepeating("DecreaseTimer", 1.0f, 1.0f);
        IsBestBusTimerRunning = true;
        // With the six-point budget the fourth lives icon is hidden before the damage display
        // refreshes.
        if (maxDamage==6)
        {
            currentDamage = maxDamage;
            if (UIManager.ui.lives[3] != null)
            {
                UIManager.ui.lives[3].SetActive(false);
            }
            UIManager.ui.UpdateDamage();
        }
        // levelEnd is static, so it is cleared here or a previous level's end would carry into
        // this one.
        levelEnd = false;
        if (isFirstLevel)
        {
            
                        // Both branches run play at normal speed, undoing any pause left from an
                        // earlier scene.
                        Time.timeScale = 1;
        }
        else
        {
        Time.timeScale = 1;
        
        }
        
		// Points the marker at the first spot before play begins.
		if (arrow != null)
		{
			arrow.position = new Vector3(allParkings[0].transform.position.x, allParkings[0].transform.position.y + 5f, allParkings[0].transform.position.z);
		}

        Prime31.FlurryAnalytics.logEvent("Start Screen", false);

        // Play count persists across sessions and rises by one for each level start.
        int gameplaycount = PlayerPrefs.GetInt("playcount", 0);

        PlayerPrefs.SetInt("playcount", gameplaycount + 1);

        // Build index of this scene, kept for code that returns to the last played level.
        GameConstants.lastPlayedLevel = Application.loadedLevel;

        Dictionary<string, string> param1 = new Dictionary<string, string>();

        // Maps the saved car index 0 to 10 to a display name for the start event; any other index
        // leaves param1 empty.
        int carnumber = PlayerPrefs.GetInt("Car", 0);
        currentCarNumber = PlayerPrefs.GetInt("Car");

        if (carnumber == 0)
        {
            param1.Add("Vehicle ", "Mini Cooper");
        }
        else if(carnumber==3)
        {
            param1.Add("Vehicle ", "Red Sedan");
        }
        else if (carnumber == 2)
        {
            param1.Add("Vehicle ", "SUV");
        }
        else if (carnumber == 1)
        {
            param1.Add("Vehicle ", "Police car");
        }
        else if (carnumber == 4)
        {
            param1.Add("Vehicle ", "Lamborghini");
        }
        else if (carnumber == 5)
        {
            param1.Add("Vehicle ", "Beetle");
        }
        else if (carnumber == 6)
        {
            param1.Add("Vehicle ", "Porsche");
        }
        else if (carnumber == 7)
        {
            param1.Add("Vehicle ", "Mustang");
        }
        else if (carnumber == 8)
        {
            param1.Add("Vehicle ", "Pickup");
        }
        else if (carnumber == 9)
        {
            param1.Add("Vehicle ", "Cadillac");
        }
        else if (carnumber == 10)
        {
            param1.Add("Vehicle ", "Mercedese");
        }

        // Free mode logs the prefix plus "Start" with the car; other modes log "Level <label>
        // Start" without parameters.
        if(isFreeMode == true)
        {
            FlurryHelper.LogEvent(GameConstants.curentmode + "Start", param1);
        }
        else
        {
            FlurryHelper.LogEvent("Level " + levelname + " Start");
        }

        // Until a level end writes "First Time" as 1, the banner is shown at level start.
        if (PlayerPrefs.GetInt("First Time") != 1)
        {
        MoPub.showBanner(GameConstants.constants.BannerID, false);
        }

        // Per-level counters reset before play so achievements only see this run.
        starsCount = 0;
        gotHitwithAi = false;
        GameConstants.checkpointsGain = 0;

        // Music and input setup both wait two seconds after Start.
        Invoke("StartAudio", 2);
        Invoke("TakeInput", 2);

        // Caches the UI steering wheel; INGAME retries the lookup if it is still null.
        steer = UIManager.ui.steering;
        currentParkingspot = allParkings[0].gameObject;
        if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
        {
            Projector carprojectorref = carsContainer.allCars[PlayerPrefs.GetInt("Car")].GetComponentInChildren<Projector>();
        }
		// Damage counters that GAMELOSE reports as the reason to lose in the city-style modes.
		GameConstants.citydamage = 0;
		GameConstants.signaldemage = 0;

		// Global play counter, separate from the saved "playcount".
		GameConstants.gameplayCount++;

        // Lower quality while playing; GAMEWIN switches back to HighQualitySetting.
        GameConstants.constants.LowQualitySetting();
        
        if(AdsCustom.ads != null)
        {        
            AdsCustom.ads.showIadbanner();
        }

        // Each ad format is created or requested only when not already created or loaded, so a
        // later level reuses what exists.
        if (AdsCustom.ads != null)
        {
            Debug.Log("Ads not null");
            if ( !AdsCustom.ads.mopubBannerCreated )
            {
                Debug.Log("Banner not created");
                AdsCustom.ads.createbanner();
                GameObject.Find("Yoyo").GetComponent<YoYocaching>().CheckForYoYo();
            }

            if ( !AdsCustom.ads.interstitialLoaded )
            {
                AdsCustom.ads.RequestInterstitialAD();
            }



            if ( !AdsCustom.ads.videoLoaded )
            {
                GameConstants.constants.InitSupersonic();
            }
        }
       
    }

    public void ReloadAds()
    {
    }

    /// <summary>
    /// Message placed on the license condition text when the city chapter is completed for the
    /// first time.
    /// </summary>
    string _Text = "STAY TUNED TO EXPLORE MORE OF CITY WITH YOUR FRIENDS!";

    /// <summary>
    /// Called every second by InvokeRepeating from Start; writes maxTimeInSeconds into the bus-mode
    /// timer text.
    /// </summary>
    void DecreaseTimer()
    {
        UIManager.ui.Timer_Text_bestbus.text = maxTimeInSeconds.ToString();
    }
    

    void _adViewDidLoadAdEvent(float hieght)
    {
        
        
    }
    

    void OnDisable()
    {
       
    }
    
    void TakeInput()
    {
    }
    /// <summary>
    /// Invoked two seconds after Start to turn on the background music chosen in Awake.
    /// </summary>
    void StartAudio()
    {
        CancelInvoke("StartAudio");
        GetComponent<AudioSource>().enabled = true;
    }

    #region Parking
    /// <summary>
    /// Called with a spot's index when the car reaches it. Spots go in order: index 0 always
    /// qualifies, any other only if the previous spot is already disabled. A parking spot also
    /// needs the car almost stopped, while a checkpoint counts at any speed. Completing a spot
    /// activates the next one and deactivates this one; when no spot stays enabled the level is
    /// won.
    /// </summary>
    public void Parked(int parkingNumber, string message, bool isCheckpoint)
    {
        // Assumed won until the scan below finds any spot still enabled.
        bool levelLast = true;
        if (currentGameState == AllGameStates.INGAME)
        {
            // Speed under 0.2 units per second counts as parked; a car still moving on a parking
            // spot falls to the else branch, where only checkpoints are accepted.
            if (myCarRigidbody.velocity.magnitude < 0.2f && !isCheckpoint)
            {


                // The order check: completing index 2 needs index 1 already disabled, otherwise
                // nothing changes.
                if (parkingNumber == 0)
                {
                    allParkings[parkingNumber].enabled = false;
                    UIManager.ui.ShowGoodText();
                }
                else if (allParkings[parkingNumber - 1].enabled == false)
                {
                    allParkings[parkingNumber].enabled = false;
                    UIManager.ui.ShowGoodText();
                }

                if (message != string.Empty)
                {

                }


                // Advances only when this spot has just been completed, a later spot exists and
                // that spot is still pending; with 3 spots, finishing index 1 targets index 2,
                // while finishing index 2 advances nothing.
                if (parkingNumber < allParkings.Length - 1 && allParkings[parkingNumber].enabled == false && allParkings[parkingNumber + 1].enabled == true)
                {
                    if (arrow != null)
                    {
                        arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x, allParkings[parkingNumber + 1].transform.position.y + 5f, allParkings[parkingNumber + 1].transform.position.z);


                    }

                    allParkings[parkingNumber + 1].gameObject.SetActive(true);
                    currentParkingspot = allParkings[parkingNumber + 1].gameObject;
                // successCount is raised before the call, so the trial receives 1, 2, 3 in turn.
                if (isTimetrial)
                {
                    tt.carchanging(successCount += 1);
                }
                  // The next spot may name its own compass target; without one the spot itself is
                  // used. The pointer is shown only for spots that set showReversePointer.
                  temp_ref_obj = allParkings[parkingNumber + 1].GetComponent<MainParker>().refrence_for_compass;
                  if (allParkings[parkingNumber + 1].GetComponent<MainParker>().showReversePointer)
                  {
                      if(temp_ref_obj != null)
                        _displayPointer(temp_ref_obj.transform);
                      else {
                        Debug.Log("No tranform object has been found for compass");
                        _displayPointer(allParkings[parkingNumber + 1].gameObject.transform);
                      }
                  }

                    

                  if (parkingNumber != allParkings.Length)
                  {
                      allParkings[parkingNumber].gameObject.SetActive(false);
                  }

                }


            }
            else
            {
                // Checkpoint path repeats the order check and advance, without the time-trial step
                // or the compass pointer.
                if (isCheckpoint)
                {
                    if (parkingNumber == 0)
                    {
                        allParkings[parkingNumber].enabled = false;
                        UIManager.ui.ShowGoodText();
                    }
                    else if (allParkings[parkingNumber - 1].enabled == false)
                    {
                        allParkings[parkingNumber].enabled = false;
                        UIManager.ui.ShowGoodText();
                    }

                    if (message != string.Empty)
                    {

                    }


                    if (parkingNumber < allParkings.Length - 1 && allParkings[parkingNumber].enabled == false && allParkings[parkingNumber + 1].enabled == true)
                    {
                        if (arrow != null)
                        {
                            arrow.position = new Vector3(allParkings[parkingNumber + 1].transform.position.x, allParkings[parkingNumber + 1].transform.position.y + 5f, allParkings[parkingNumber + 1].transform.position.z);


                        }

                        allParkings[parkingNumber + 1].gameObject.SetActive(true);
                        currentParkingspot = allParkings[parkingNumber + 1].gameObject;

                        if (parkingNumber != allParkings.Length)
                        {
                            allParkings[parkingNumber].gameObject.SetActive(false);
                        }


                    }


                }
            }


            // Any spot still enabled means the level continues.
            for (int i = 0 ; i <  allParkings.Length; i++)
            {
                if (allParkings [i].enabled == true)
                {
                    levelLast = false;
                }
            }

            // Won: the next Update runs GAMEWIN, which scores and saves the result.
            if (levelLast)//won
            {
                UIManager.ui.HideGoodText();
                GameData.levelWon = true;
                currentGameState = AllGameStates.GAMEWIN;
                UIManager.ui.levelEndPanel.SetActive(true);
                levelEnd = true;
            }

        }
    }

    /// <summary>
    /// Adds this frame's time, so the clock only runs on frames that call it; a limit of 120 and
    /// 30.5 s accumulated gives 120 - 30 = 90.
    /// </summary>
    private void settimer()
    {
        timer = timer + Time.deltaTime;
        timeRemaining = maxTimeInSeconds - (int)timer;
    }

#endregion


    /// <summary>
    /// Increments the saved achievement counter and returns it as analytics parameters: a saved 4
    /// becomes 5 and the result holds "Properties:" mapped to "5". Every call writes, so each
    /// unlock calls it once.
    /// </summary>
    public Dictionary<string, string> achievementcount()
    {
        int achievementcount = PlayerPrefs.GetInt("achievementcount");
        PlayerPrefs.SetInt("achievementcount", achievementcount + 1);
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("Properties:", PlayerPrefs.GetInt("achievementcount").ToString());
        return param;
    }


    /// <summary>
    /// Runs the state machine once per frame. GAMELOSE and GAMEWIN end by setting another state, so
    /// their one-time work does not repeat on the next frame.
    /// </summary>
    void Update()
    {
        
        // The exit banner call is made every frame, whatever the state.
        MoPub.showBanner(GameConstants.constants.ExitBannerID, false);
        // L and K show the new car and new chapter notifications on demand.
        if (Input.GetKeyDown(KeyCode.L))
        {
            GameConstants.constants.ShowNotification(GameConstants.newCarAvailable);
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            GameConstants.constants.ShowNotification(GameConstants.newChapterAvailabel);
        }

        switch (currentGameState)
        {
            case AllGameStates.WAITING:
                // Any touch or a left click starts play.
                if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
                {
                    currentGameState = AllGameStates.INGAME;
                }

                break;
            case AllGameStates.INGAME:

                // Tilt steering scales the device's x acceleration by the global sensitivity;
                // otherwise the wheel angle is used, fetching the wheel from UIManager if Start
                // did not find it.
                if (currentDrive == allDrives.ACCELEROMETER)
                {

                    if (myCar != null)
                    {
                        myCar.CarSteer(Input.acceleration.x * GameConstants.tiltSensitivity);

                    }
                    print("using acc");
                }
                else
                {
                    if (myCar != null)
                    {
                        if (steer != null)
                        {
                            myCar.CarSteer(steer.GetAngle());
                        }
                        else
                        {
                            if (UIManager.ui.steering != null)
                            {
                                steer = UIManager.ui.steering;
                                myCar.CarSteer(steer.GetAngle());
                            }
                        }

                    }
                }
                // Drag is zeroed on every driving frame, undoing the high drag that the revive and
                // end states set.
                myCarRigidbody.drag = 0f;
                myCarRigidbody.angularDrag = 0f;

               
                // Editor-only shortcut: Left Shift takes the same win path as completing every
                // spot.
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    if (Input.GetKeyDown(KeyCode.LeftShift))
                    {
                        UIManager.ui.HideGoodText();
                        GameData.levelWon = true;
                        currentGameState = AllGameStates.GAMEWIN;
                        UIManager.ui.levelEndPanel.SetActive(true);
                        levelEnd = true;
                    }
                }

                // Convert.ToInt16 rounds the speed to the nearest whole number for the display and
                // throws if it falls outside the short range.
                UIManager.ui.UpdateSpeed(System.Convert.ToInt16(myCar.speed));
                if (Time.timeScale != 0)
                {
                    MoPub.showBanner(GameConstants.constants.BannerID, false);
                }

                // Fixed-limit levels count from level load, plus timeToStartGame; time trials and
                // untimed levels use settimer. Both follow scaled time, so a pause at timeScale 0
                // stops the clock.
                if (hasTimer && !isTimetrial)
                {
                    timeRemaining = maxTimeInSeconds - (int)Time.timeSinceLevelLoad + timeToStartGame;
                }
                else
                {
                    settimer();
                }
                    UIManager.ui.timer.text = timeRemaining.ToString();

                    break;
            case AllGameStates.GAMELOSE:

                    #region PrimeCodechanges
                    // In the editor, a loss with isReviveOn set skips the ad check and goes
                    // straight to the revive panel. The car is frozen by zeroing its velocity,
                    // raising drag to 250 and angular drag to 200, and releasing both pedals.
                    if (Application.platform == RuntimePlatform.OSXEditor && isReviveOn)
                    {
                        Debug.Log("Before Rewarded video");
                        Time.timeScale = 1;
                        UIManager.ui.fixingUpPanel.SetActive(false);
                        if (myCarRigidbody != null)
                        {
                            myCarRigidbody.velocity = Vector3.zero;
                            myCarRigidbody.angularVelocity = Vector3.zero;
                            myCarRigidbody.drag = 250f;
                            myCarRigidbody.angularDrag = 200f;
                            UIManager.ui.Accelerator(0f);
                            UIManager.ui.Brake(0f);
                        }

                        reviveStartTimer = Time.timeSinceLevelLoad;
                        UIManager.ui.ShowRevivePanel(true);
                        currentGameState = AllGameStates.REVIVE;
                        UIManager.ui.HideNotificationPanel();
                        return;
                    }

                    // Records the loss before the revive offer is decided.
                    GameStatus = false;
                    Debug.Log("Rewarded video: " + Supersonic.Agent.isRewardedVideoAvailable());
                    Debug.Log("Maxtime in Seconds: " + maxTimeInSeconds);
                     // The revive offer needs a network, the revive option on, no ad watched yet
                     // and a rewarded video ready. adWatched is set at once, so when REVIVE comes
                     // back here this check fails and the lose flow runs.
                     if (
                    Application.internetReachability != NetworkReachability.NotReachable &&
                    GameConstants.isReviveOnFromBack && !UIManager.ui.adWatched && Supersonic.Agent.isRewardedVideoAvailable())
                    {
                        Debug.Log("Showing rewareded video panel");
                        Time.timeScale = 1;
                        UIManager.ui.adWatched = true;
                        UIManager.ui.fixingUpPanel.SetActive(false);
                        if (myCarRigidbody != null)
                        {
                            myCarRigidbody.velocity = Vector3.zero;
                            myCarRigidbody.angularVelocity = Vector3.zero;
                            myCarRigidbody.drag = 250f;
                            myCarRigidbody.angularDrag = 200f;
                            UIManager.ui.Accelerator(0f);
                            UIManager.ui.Brake(0f);
                        }

                        reviveStartTimer = Time.timeSinceLevelLoad;
                        UIManager.ui.ShowRevivePanel(true);
                        currentGameState = AllGameStates.REVIVE;
                        UIManager.ui.HideNotificationPanel();
                        return;
                    }
                    #endregion
                    // Final loss: hide the revive UI, log the play duration in free mode, reset
                    // the no-loss streaks, silence the car and show the end panel with Next
                    // disabled.
                    Debug.Log("Fixing up panel false");

                    UIManager.ui.fixingUpPanel.SetActive(false);
                    UIManager.ui.ShowRevivePanel(false);

                    // Free mode logs whole seconds since level load under an event named for the
                    // chosen environment.
                    if (isFreeMode == true)
                    {
                        Dictionary<string, string> paramFree = new Dictionary<string, string>();
                        paramFree.Add("Properties", System.Convert.ToInt32(Time.timeSinceLevelLoad).ToString());
                        if(GameConstants.constants.freeMode == FreeMode.modes.day)
                        {
                        FlurryHelper.LogEvent("Game Play Duration in Day Mode", paramFree);
                        }
                        else if(GameConstants.constants.freeMode == FreeMode.modes.night)
                        {
                        FlurryHelper.LogEvent("Game Play Duration in Night Mode", paramFree);
                        }
                        else if(GameConstants.constants.freeMode == FreeMode.modes.snow)
                        {
                        FlurryHelper.LogEvent("Game Play Duration in Snow Mode", paramFree);
                        }
                        else if(GameConstants.constants.freeMode == FreeMode.modes.rain)
                        {
                         FlurryHelper.LogEvent("Game Play Duration in Rain Mode", paramFree);
                        }
                    }

                    // A loss breaks both no-loss streaks.
                    levelEnd = true;
                    GameConstants.completed_first_2_levels_without_losing = false;
                    GameConstants.completed_5_levels_without_losing = 0; 
                    myCar.GetComponent<AudioSource>().enabled = false;

                    UIManager.ui.levelEndPanel.SetActive(true);
                    UIManager.ui.HideOnScreenUI();

                    UIManager.ui.nextButton.interactable = false;

                    if (FindObjectOfType<PromoImageHead>() != null)
                    {
                        FindObjectOfType<PromoImageHead>().gameObject.SetActive(false);

                    }



                    // Next-level number used for the unlock keys below.
                    int index = nextLevelName;//Next button number is stored in level name...

                    #region Unlockcode

                    // After a retry the next level is unlocked anyway by writing 1 to its "Level"
                    // key, and the retry count is reset.
                    if (UIManager.RetryCounter > 0)
                    {
                        UIManager.RetryCounter = 0;
                        PlayerPrefs.SetInt("Level" + index, 1);

                        if (index == 0)
                        {
                            UIManager.ui.nextButton.interactable = true;
                        }
                    }
                    // Next is enabled whenever the next level's key is above 0, which covers
                    // levels unlocked earlier.
                    if (PlayerPrefs.GetInt("Level" + index) > 0)
                    {
                        UIManager.ui.nextButton.interactable = true;
                    }
                    #endregion


                    // Marks that a level has ended at least once; Start then stops showing the
                    // opening banner.
                    PlayerPrefs.SetInt("First Time", 1);

                   

                    // Shows the cached promo image only once its URL has loaded.
                    if (YoyoImageCache.bUrlLoad)
                    {
                        UIManager.ui.Yoyo.SetActive(true);

                    }
                    // Recomputes and saves the star total for this mode; the end screen shows zero
                    // stars on a loss.
                    GameConstants.totalStars = totalstarsachieved();
                    UIManager.ui.HideNotificationPanel();
                    GameConstants.constants.SaveStars();
                    UIManager.ui.UpdateStars(0);

                    if (GameObject.Find("Rate us Button") != null)
                    {
                        GameObject.Find("Rate us Button").SetActive(false);
                    }



                    Dictionary<string, string> param = new Dictionary<string, string>();

                    // Loss reason: city-style and free modes report signal damage and city damage
                    // joined with "+", so 2 and 1 give "2+1"; other modes report running out of
                    // time when maxTimeInSeconds is 0 or less, else damage.
                    if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Snow || GameConstants.constants.currentMode == GameConstants.Modes.Rain || isFreeMode || GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                    {
                        param.Add("Reason to lose ", GameConstants.signaldemage.ToString() + "+" + GameConstants.citydamage.ToString());
                    }
                    else if (maxTimeInSeconds <= 0)
                    {
                        param.Add("Reason to lose ", "Out of time");
                    }
                    else
                    {
                        param.Add("Reason to lose ", "Damage");
                    }

                    // Free mode adds a 30-second duration bucket and logs under the mode prefix;
                    // other modes log "Lose Level <label>".
                    if (isFreeMode == true)
                    {
                        param.Add("Duration", GetDuration());
                        FlurryHelper.LogEvent(GameConstants.curentmode + "End", param);
                    }
                    else
                    {
                        FlurryHelper.LogEvent("Lose Level " +  levelname, param);
                    }


                    // Once InterstitFreq games have been played and a network is present, the
                    // image cache restarts and the games counter resets.
                    if (GameConstants.gamesPlayed >= GameConstants.InterstitFreq && Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        StartCoroutine(YoyoImageCache.yoyo.Start());
                        GameConstants.gamesPlayed = 0;
                    }
                    #region ParrotCode
                    // On scene "40" Next stays disabled until "completegame" is set.
                    if (Application.loadedLevelName == "40" && PlayerPrefs.GetInt("completegame") != 1)
                    {
                        GameObject.Find("Next").GetComponent<Button>().interactable = false;
                    }
                    #endregion


                    // On scene "20" Next is disabled once "Levels20" holds more than 0.
                    if (Application.loadedLevelName == "20")
                    {
                        if (PlayerPrefs.GetInt("Levels20") > 0)
                        {
                            GameObject.Find("Next").GetComponent<Button>().interactable = false;
                        }
                    }

                    // Car_test hides the garage buttons' parent panel on the end screen.
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
                    {
                        FindObjectOfType<GarageButtons>().transform.parent.gameObject.SetActive(false);
                    }

                    // Leaving GAMELOSE here stops this block from running again on the next frame.
                    currentGameState = AllGameStates.OTHER;


                    // Achievement and chapter-unlock checks also run on a loss; starsCount is 0
                    // then, so checks that need stars do not pass.
                    _achievements();

                    // An interstitial is shown when allowed and online; this clears adCanBeShowed,
                    // sets adCanBeRequested and stores the time in splitTime.
                    if (GameConstants.constants.adCanBeShowed && Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        GameConstants.constants.adCanBeShowed = false;
                        GameConstants.constants.adCanBeRequested = true;
                        GameConstants.constants.splitTime = Time.time;


                        if (AdsCustom.ads != null)
                        {
                            AdsCustom.ads.ShowInterstitialAD();
                        }


                        StartCoroutine(YoyoImageCache.yoyo.Start());
                        GameConstants.gamesPlayed = 0;
                    }



                    break;
            // Runs for a single frame: unlocks level achievements, scores the run, saves stars and
            // unlocks, logs the win, shows the end screen and moves to OTHER.
            case AllGameStates.GAMEWIN:
                    GameStatus = true;
            // Each one-time achievement is guarded by its own PlayerPrefs key, written after
            // unlocking so it is only sent once.
            if (nextLevelName == 2 && !PlayerPrefs.HasKey("Mahim_Madness"))
            {
                Prime31.PlayGameServices.unlockAchievement(GameConstants.MAHIM_MADNESS, true);
                PlayerPrefs.SetInt("Mahim_Madness", 1);
                PlayerPrefs.Save();
                print("Mahim Madness Achievement Unlocked");
            }

             if(nextLevelName == 4 && !PlayerPrefs.HasKey("Khar_Craze"))
             {
                 Prime31.PlayGameServices.unlockAchievement(GameConstants.KHAR_CRAZE, true);
                 PlayerPrefs.SetInt("Khar_Craze", 1);
                 PlayerPrefs.Save();
                  print("Khar Craze Achievement Unlocked");
             }

             if(nextLevelName == 9 && !PlayerPrefs.HasKey("Sion_Safari"))
             {
                 Prime31.PlayGameServices.unlockAchievement(GameConstants.SION_SAFARI, true);
                 PlayerPrefs.SetInt("Sion_Safari", 1);
                 PlayerPrefs.Save();
                 print("Sion Safari Achievement Unlocked");
             }

             // Awake fixes maxDamage at 6, so currentDamage 3 here means three points taken.
             if(currentDamage == 3 && !PlayerPrefs.HasKey("Super_Bus"))
             {
                 Prime31.PlayGameServices.unlockAchievement(GameConstants.SUPER_BUS, true);
                 PlayerPrefs.SetInt("Super_Bus", 1);
                 PlayerPrefs.Save();
                 print("Super Bus Achievement Unlocked");


             }

			// Restores the quality that Start lowered.
			GameConstants.constants.HighQualitySetting();

                    // Winning scene "1" starts the two-level streak; any other win clears it.
                    if (Application.loadedLevelName == "1")
					{
						GameConstants.completed_first_2_levels_without_losing = true;
					}
					else
					{
						GameConstants.completed_first_2_levels_without_losing = false;
					}
                

                    // The promo image is hidden on the end screen, as on a loss.
                    if (FindObjectOfType<PromoImageHead>() != null)
                    {
                        FindObjectOfType<PromoImageHead>().gameObject.SetActive(false);

                    }


                    // Achievements tied to a level number unlock when that number is next.
                    if (nextLevelName==61 && !PlayerPrefs.HasKey("hsdt_speacialist"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.AUTOMOBILE_SPECIALIST , true);
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());
                        PlayerPrefs.SetInt("hsdt_speacialist", 1);
                    }


                    if (nextLevelName==20 && !PlayerPrefs.HasKey("eight_track_pro"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.EIGHT_TRACK_PRO , true);
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("eight_track_pro", 1);
                    }


					// Counts the win toward the five-level streak when this scene's saved value is
					// below 2, read before the new stars are written further down.
					if (PlayerPrefs.GetInt("Level" + Application.loadedLevelName) < 2)
					{
						GameConstants.completed_5_levels_without_losing++;
					}

                    if (nextLevelName==17 && !PlayerPrefs.HasKey("zigzag_master"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.ZIGZAG_MASTER, true);
                        Dictionary<string, string> param4 = new Dictionary<string, string>();
                        param4.Add("Achievement", "zigzag_master");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("zigzag_master", 1);
                    }

                    if (nextLevelName==19 && !PlayerPrefs.HasKey("track_champ"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.H_TRACK_CHAMPION, true);
                        Dictionary<string, string> param3 = new Dictionary<string, string>();
                        param3.Add("Achievement", "track_champ");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("track_champ", 1);
                    }


                    // The float score falls with elapsed time and damage: 60 of 120 s and 2 damage
                    // gives (1 - sqrt(0.5)) / 1.7, about 0.17. The stars actually awarded come
                    // from damage alone in the switch below.
                    float stars = 0;
                    int maxtime = maxTimeInSeconds;
                    int elapsedtime = maxTimeInSeconds - timeRemaining;
                    int damageTaken = maxDamage - currentDamage;
                    Debug.Log("Maxdamage: " + maxDamage+ "CurrentDamage: " + currentDamage);
                    int stars1 = 0;

                    stars = (1 - Mathf.Sqrt((float)elapsedtime / (float)maxtime)) / (1 + 0.35f * damageTaken);


                    // Damage 0 or 1 gives 4, 2 or 3 gives 3, 4 or 5 gives 2; any other value
                    // leaves 0. These are saved values: the screen and analytics show one fewer,
                    // so 4 appears as 3 stars.
                    switch (damageTaken)
                    {
                        case 0:
                            stars1 = 4;
                            break;
                        case 1:
                            stars1 = 4;
                            break;
                        case 2:
                            stars1 = 3;
                            break;
                        case 3:
                            stars1 = 3;
                            break;
                        case 4:
                            stars1 = 2;
                            break;
                        case 5:
                            stars1 = 2;
                            break;
                    }

                    // Silences the engine on the win screen.
                    myCar.GetComponent<AudioSource>().enabled = false;
                    starsCount = stars1;
                    UIManager.ui.bGameWon = true;
                    Debug.Log("Stars: " + stars1);

                    // Saving: nextLevelName 0 means the chapter's last level, whose stars go to a
                    // fixed key and overwrite it; otherwise "Level" plus (nextLevelName - 1) keeps
                    // the best, so nextLevelName 8 with a saved 2 and stars1 3 writes 3 to
                    // "Level7". Modes not listed key by scene name.
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Best_Bus)
                    {
                        if (nextLevelName == 0)
                        {
                            PlayerPrefs.SetInt("Level20", stars1);
                        }
                        else
                            if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                            {
                                PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                            }
                    }
                    else
                        if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
                        {
                            if (nextLevelName == 0)
                            {
                                PlayerPrefs.SetInt("Level40", stars1);
                            }
                            else
                                if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                {
                                    PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                }

                        }
                        else
                            if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
                            {
                                if (nextLevelName == 0)
                                {
                                    PlayerPrefs.SetInt("Level60", stars1);
                                }
                                else
                                    if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                    {
                                        PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                    }

                            }
                            else
                                if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
                                {
                                    if (nextLevelName == 0)
                                    {
                                        PlayerPrefs.SetInt("Level80", stars1);
                                    }
                                    else
                                        if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                        {
                                            PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                        }

                                }

                                else if (GameConstants.constants.currentMode == GameConstants.Modes.Rain)
                                {
                                    if (nextLevelName == 0)
                                    {
                                        PlayerPrefs.SetInt("Level100", stars1);
                                    }
                                    else
                                        if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                        {
                                            PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                        }

                                }
                                else if (GameConstants.constants.currentMode == GameConstants.Modes.Snow)
                                {
                                    if (nextLevelName == 0)
                                    {
                                        PlayerPrefs.SetInt("Level120", stars1);
                                    }
                                    else
                                        if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                        {
                                            PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                        }

                                }
                                else if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                                {
                                    if (nextLevelName == 0)
                                    {
                                        PlayerPrefs.SetInt("Level140", stars1);
                                    }
                                    else
                                        if (PlayerPrefs.GetInt("Level" + (nextLevelName - 1)) < stars1)
                                        {
                                            PlayerPrefs.SetInt("Level" + (nextLevelName - 1), stars1);
                                        }

                                }


                                else if (PlayerPrefs.GetInt("Level" + Application.loadedLevelName) < stars1)
                                {
                                    PlayerPrefs.SetInt("Level" + Application.loadedLevelName, stars1);
                                }

                    // Marks that a level has ended at least once, as on a loss.
                    PlayerPrefs.SetInt("First Time", 1);
                    GameConstants.totalStars = totalstarsachieved();
                    GameConstants.constants.SaveStars();

                    // Unlocks the next level by writing 1 only if its key is 0, so stars already
                    // earned there are kept. Saved values thus read 0 locked, 1 unlocked but
                    // unplayed, and 2 to 4 for one to three stars.
                    if (PlayerPrefs.GetInt("Level" + nextLevelName) == 0)
                    {
                        PlayerPrefs.SetInt("Level" + nextLevelName, 1);
                    }

                    // Flushes the star and unlock writes to disk before the achievement checks.
                    PlayerPrefs.Save();



                    // Some total-based achievements test an exact total (60, 150, 180) and others
                    // a minimum, so an exact one only unlocks on a win where the total equals that
                    // value.
                    if (GameConstants.carTestStars() == 60 && !PlayerPrefs.HasKey("hsdt_commander"))
                    {
                        Debug.Log("car commander unlocked");
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.CAR_COMMANDER, true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_commander");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_commander", 1);
                    }


                    if (GameConstants.allStarsInTotal() == 150 && !PlayerPrefs.HasKey("hsdt_mastery"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.ROAD_MASTERY , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_mastery");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_mastery", 1);
                    }

                    if (GameConstants.allStarsInTotal() == 180 && !PlayerPrefs.HasKey("hsdt_perfectionist"))
                    {
                       Prime31.PlayGameServices.unlockAchievement(GameConstants.PERFECTIONIST_DRIVE , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_perfectionist");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_perfectionist", 1);
                    }


                    if (GameConstants.allStarsInTotal() >= 300 && !PlayerPrefs.HasKey("hsdt_dynamo_driver"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.DYNAMO_DRIVER , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_dynamo_driver");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_dynamo_driver", 1);
                    }

                    if (GameConstants.allStarsInTotal() >= 400 && !PlayerPrefs.HasKey("hsdt_driving_sensation"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.DRIVING_SENSATION , true);
                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_driving_sensation");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_driving_sensation", 1);
                    }

                    if (GameConstants.cityStars() >= 60 && !PlayerPrefs.HasKey("hsdt_city_slick"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.CITY_SLICK , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_city_slick");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_city_slick", 1);
                    }

                    // Chapter-end achievements test nextLevelName 0 together with the current
                    // mode.
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Snow && nextLevelName == 0 && !PlayerPrefs.HasKey("hsdt_winter_prepped"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.WINTER_PREPPED, true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_winter_prepped");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_winter_prepped", 1);
                    }


                    // Needs the Road_Signs chapter end and a Road_Signs total of at least 60.
                    if (nextLevelName == 0 && !PlayerPrefs.HasKey("hsdt_road_signs_boss") && (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs) && GameConstants.roadSignsStars() >= 60)
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.ROAD_SIGNS_BOSS, true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_road_signs_boss");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_road_signs_boss", 1);
                    }

                    if (nextLevelName == 0 && !PlayerPrefs.HasKey("hsdt_road_signs_graduate") && (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.ROAD_SIGNS_GRADUATE, true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_road_signs_graduate");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_road_signs_graduate", 1);
                    }

                    


                    if (GameConstants.snowStars() >= 60 && !PlayerPrefs.HasKey("hsdt_winter_whiz"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.WINTER_WHIZ , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_winter_whiz");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_winter_whiz", 1);
                    }


                    if (GameConstants.constants.currentMode == GameConstants.Modes.Rain && nextLevelName == 0 && !PlayerPrefs.HasKey("hsdt_rain_trained"))
                    {

                        Prime31.PlayGameServices.unlockAchievement(GameConstants.RAIN_TRAINED , true);
                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_rain_trained");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_rain_trained", 1);
                    }


                    if (GameConstants.rainStars() >= 60 && !PlayerPrefs.HasKey("hsdt_rain_acclaimed"))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.RAIN_ACCLAIMED , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "hsdt_rain_acclaimed");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("hsdt_rain_acclaimed", 1);
                    }

                    // Needs the saved value 4 in Level1, Level2 and Level3 when one of the first
                    // levels is won.
                    if ((nextLevelName == 2 || nextLevelName == 3 || nextLevelName == 4) && (PlayerPrefs.GetInt("Level1") == 4 && PlayerPrefs.GetInt("Level2") == 4 && PlayerPrefs.GetInt("Level3") == 4 && !PlayerPrefs.HasKey("skilled_novice")))
                    {
                        Prime31.PlayGameServices.unlockAchievement(GameConstants.SKILLED_NOVICE , true);

                        Dictionary<string, string> param2 = new Dictionary<string, string>();
                        param2.Add("Achievement", "skilled_novice");
                        FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                        PlayerPrefs.SetInt("skilled_novice", 1);
                    }





                    // Writes a flag key when nextLevelName is one of these values; the keys are
                    // used as written.
                    if (nextLevelName == 11)
                    {
                        PlayerPrefs.SetInt("status", 1);



                    }
                    else if (nextLevelName == 31)
                    {
                        PlayerPrefs.SetInt("status2", 1);
                    }

                    else if (nextLevelName == 51)
                    {
                        PlayerPrefs.SetInt("status3", 1);
                    }

                    else if (nextLevelName == 71)
                    {
                        PlayerPrefs.SetInt("status4", 1);

                    }
                    else if (nextLevelName == 91)
                    {
                        PlayerPrefs.SetInt("status6", 1);

                    }

                    else if (nextLevelName == 111)
                    {
                        PlayerPrefs.SetInt("status5", 1);

                    }
                    else if (nextLevelName == 131)
                    {
                        PlayerPrefs.SetInt("status7", 1);
                    }
                    UIManager.ui.HideNotificationPanel();

                    Dictionary<string, string> param1 = new Dictionary<string, string>();
                    int carnumber = PlayerPrefs.GetInt("Car");

					// Logs and displays stars1 - 1, so a saved 4 reads "3Star".
					param1.Add("Stars", (stars1 - 1) + "Star");
                    FlurryHelper.LogEvent("Level " + levelname + " Win", param1);

                    if (YoyoImageCache.bUrlLoad)
                    {
                        UIManager.ui.Yoyo.SetActive(true);

                    }

					Debug.Log("Stars: " + stars1);
                    UIManager.ui.UpdateStars(stars1 - 1);
                    UIManager.ui.HideOnScreenUI();

                    // Car_test hides the garage buttons' parent panel on the win screen too.
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
                    {
                        FindObjectOfType<GarageButtons>().transform.parent.gameObject.SetActive(false);
                    }



                    if(AdsCustom.ads != null)
                    {        
                        AdsCustom.ads.ShowBanner2();
                    }


                    // Same interstitial gate as the loss path.
                    if (GameConstants.constants.adCanBeShowed && Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        GameConstants.constants.adCanBeShowed = false;
                        GameConstants.constants.adCanBeRequested = true;
                        GameConstants.constants.splitTime = Time.time;


                        if (AdsCustom.ads != null)
                        {
                            AdsCustom.ads.ShowInterstitialAD();
                        }

                        StartCoroutine(YoyoImageCache.yoyo.Start());
                        GameConstants.gamesPlayed = 0;
                    }




                    // Achievement checks and the unlock manager run before OTHER ends the single
                    // win frame.
                    _achievements();
                    CarAndLevelUnlockManager.instance.CheckIfLevelIsAlreadyUnlocked();
                    CarAndLevelUnlockManager.instance.CheckIfCarIsAlreadyUnlocked();

                    currentGameState = AllGameStates.OTHER;
                    break;
            // Holds the car while the revive panel is up and sets the lose-screen text. After two
            // seconds of level time with isReviveOn still set, it clears isReviveOn and returns to
            // GAMELOSE, where the revive checks now fail and the lose flow runs.
            case AllGameStates.REVIVE:
                Time.timeScale = 1;
                // The lose-screen text is chosen here in case the revive is declined.
                if (ignoredRule)
                {
                    LevelEnd ll = FindObjectOfType<LevelEnd>();

                    if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs && ll != null)
                    {
                        ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                        ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);
                    }
                    else if (ll != null)
                    {
                        ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);

                    }

                }
                else
                {
                    LevelEnd ll = FindObjectOfType<LevelEnd>();

                    if (ll != null)
                    {
                        ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                        ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);
                    }
                }

                // Drag rises by 100 per second until 250; entering REVIVE already sets 250, so
                // this only ramps when drag is lower.
                if (myCarRigidbody.drag < 250f)
                {
                    myCarRigidbody.drag += Time.deltaTime * 100;
                    myCarRigidbody.angularDrag += Time.deltaTime * 100f;
                }
                Time.timeScale = 1;
                Debug.Log("Reward out");
                // Both timestamps are level time, so the wait is two seconds of scaled time.
                if (Time.timeSinceLevelLoad > reviveStartTimer + 2f && isReviveOn)
                {
                    Debug.Log("Inside condition");
                    isReviveOn = false;
                    currentGameState = AllGameStates.GAMELOSE;
                }

                break;
            // Final state after a win or loss. Shows the end banner every frame while levelEnd is
            // set and, while drag is under 250, rewrites the lose-screen text and slows the car:
            // from drag 0, reaching 250 takes 2.5 s.
            case AllGameStates.OTHER:
                   if(levelEnd)
                    {
                        AdsCustom.ads.ShowBanner2();
                    }
                    // Once drag reaches 250 the text and drag updates stop.
                    if (myCarRigidbody.drag < 250f)
                    {
                        if (ignoredRule)
                        {
                            LevelEnd ll = FindObjectOfType<LevelEnd>();

                            if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                            {

                                ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                                ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);
                            }
                            else
                            {

                                ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                                ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);

                            }
                        }
                        else
                        {
                            LevelEnd ll = FindObjectOfType<LevelEnd>();

                            if (ll.loseScreen.transform.GetChild(1) != null)
                            {
                                ll.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                            }

                            if (ll.loseScreen.transform.GetChild(0) != null)
                            {
                                ll.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";

                            }
                            if (ll.loseScreen.transform.GetChild(3) != null)
                            {
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                            }
                            if (ll.loseScreen.transform.GetChild(3) != null)
                            {
                                ll.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(.8f, .8f);
                            }

                        }


                        myCarRigidbody.drag += Time.deltaTime * 100;
                        myCarRigidbody.angularDrag += Time.deltaTime * 100f;
                    }
               break;
        }



        

    }
    /// <summary>
    /// Called on both pause and resume; releasing the accelerator keeps the car from driving on by
    /// itself afterward.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {

        UIManager.ui.Accelerator(0f);//reset the accelerator
    }
    

    /// <summary>
    /// Returns the star total for the current mode; other modes are chosen by build index (20 or
    /// below, 21 to 40, 41 to 60), and an index above 60 in another mode returns 0.
    /// </summary>
    int totalstarsachieved()
    {
        int stars = 0;

        if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
        {

            stars = GameConstants.cityStars();

        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Rain)
        {
            stars = GameConstants.rainStars();
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Snow)
        {

            stars = GameConstants.snowStars();
        }
        else if (Application.loadedLevel <= 20)//training mode
        {
            // Build index 20 or below counts the training stars.
            stars = GameConstants.testStars();

        }
        else if (Application.loadedLevel > 20 && Application.loadedLevel <= 40)
        {
            stars = GameConstants.baseStars();

        }
        else if (Application.loadedLevel > 40 && Application.loadedLevel <= 60)
        {
            stars = GameConstants.carTestStars();

        }
        return stars;
    }

    /// <summary>
    /// Decides what follows a win: the first matching branch shows a completion or license panel
    /// and stops there; if none matches, Next loads the next level.
    /// </summary>
    public void gamecomplete()
    {
        int baseStars = GameConstants.baseStars();
        int testStars = GameConstants.testStars();
        int carTestStars = GameConstants.carTestStars();
        int allStars = GameConstants.allStars();

        // The license needs a saved value of at least 2, one shown star, on each of Level20,
        // Level40 and Level60, and is granted once.
        if (PlayerPrefs.GetInt("Level20") >= 2 && PlayerPrefs.GetInt("Level40") >= 2 && PlayerPrefs.GetInt("Level60") >= 2 && !PlayerPrefs.HasKey("allstar"))
        {
            Prime31.PlayGameServices.unlockAchievement(GameConstants.LICENSE_HOLDER, true);
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Achievement", "allstar");
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());
            PlayerPrefs.SetInt("allstar", 1);

            // The license panel only appears the first time; "status" is reset to 0 alongside.
            if (PlayerPrefs.GetInt("License", 0) == 0)
            {
                UIManager.ui.licensePanel.SetActive(true);
                FlurryHelper.LogEvent("DMV License");
                PlayerPrefs.SetInt("License", 1);
                PlayerPrefs.SetInt("status", 0);
                AdsCustom.ads.HideAllBanners();
            }
        }
        else if (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs && !PlayerPrefs.HasKey("140complete"))
        {
            // First completion of the Road_Signs chapter shows the license panel once.
            PlayerPrefs.SetInt("140complete", 1);
            UIManager.ui.licensePanel.SetActive(true);
            AdsCustom.ads.HideAllBanners();
        }
        else if (Application.loadedLevelName == "60" && !PlayerPrefs.HasKey("60complete"))
        {
            PlayerPrefs.SetInt("60complete", 1);
            UIManager.ui.noLicense.SetActive(true);
            UIManager.ui.Licence_condition.GetComponent<TextLocalize>().key = "Car_Con_Chapter_Complete";
            AdsCustom.ads.HideAllBanners();
        }
        else if (Application.loadedLevelName == "40" && !PlayerPrefs.HasKey("completegame"))
        {
            PlayerPrefs.SetInt("completegame", 1);
            UIManager.ui.noLicense.SetActive(true);
            UIManager.ui.Licence_condition.GetComponent<TextLocalize>().key = "Parking_Garg_Chapter_Complete";
            PlayerPrefs.SetInt("status", 0);
            AdsCustom.ads.HideAllBanners();
        }
        else if (Application.loadedLevelName == "10")
        {
            // Scene "10" sets the panel text key and a flag but neither shows a panel nor calls
            // Next.
            UIManager.ui.Licence_condition.GetComponent<TextLocalize>().key = "License_Instr_Chapter_Comeplete";
            PlayerPrefs.SetInt("20complete", 1);
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test && nextLevelName == 0 && !PlayerPrefs.HasKey("citycomplete"))
        {
            // First completion of the city chapter shows the closing message once.
            UIManager.ui.noLicense.SetActive(true);
            UIManager.ui.Licence_condition.text = _Text;
            PlayerPrefs.SetInt("citycomplete", 1);
        }
        else
        {
            Next();
        }
    }

    /// <summary>
    /// Forwards throttle to the car. For carNumber 6 a second call with value times 5.4 follows, so
    /// 0.5 sends 0.5 and then 2.7.
    /// </summary>
    public void Accelerate(float value)
    {
        myCar.CarAccelForward(value);
        print(carNumber);
        if (carNumber == 6)
        {
            myCar.CarAccelForward(value * 5.4f);
        }
    }

    /// <summary>
    /// Reverse throttle goes straight to the car.
    /// </summary>
    public void Brake(float value)
    {
        myCar.CarAccelBack(value);
    }

    /// <summary>
    /// Adds the "Loading" scene on top of the current one, then the coroutine loads the next level.
    /// </summary>
    public void Next()
    {
     
        Application.LoadLevelAdditive("Loading");
        StartCoroutine(StartLevelDelayed());
    }

    /// <summary>
    /// The 0.01 s wait lets the loading scene show before the next load starts. A chapter end in
    /// any listed mode returns to scene 0 with MODE_SELECT; otherwise an environment scene loads
    /// asynchronously and the level scene, named by its number, is added on top.
    /// </summary>
    IEnumerator StartLevelDelayed()
    {
        yield return new WaitForSeconds(0.01f);
        GameConstants.constants.LowQualitySetting();
        // nextLevelName 0 together with any of these modes means the chapter is over.
        if ((nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.City_test) || (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Rain) || (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Snow) || (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs) || (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Best_Bus) || (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Car_test)|| (nextLevelName == 0 && GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage))
        {
            GameConstants.constants.currentScene = GameConstants.Scenes.MODE_SELECT;
            Application.LoadLevel(0);
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
        {
            // City, rain and snow modes pick a day or night environment from isNight for the next
            // level number, then add the level scene named by that number.
            if (!GameConstants.constants.isNight(nextLevelName))
            {
                Application.LoadLevelAsync("cityday");
            }
            else
            {
                Application.LoadLevelAsync("citynight");
            }
            Application.LoadLevelAdditive(nextLevelName.ToString());

        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Rain)
        {
            if (!GameConstants.constants.isNight(nextLevelName))
            {
                Application.LoadLevelAsync("citydayrain");
            }
            else
            {
                Application.LoadLevelAsync("citynightrain");
            }
            Application.LoadLevelAdditive(nextLevelName.ToString());

        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Snow)
        {
            if (!GameConstants.constants.isNight(nextLevelName))
            {
                Application.LoadLevelAsync("citysnowday");
            }
            else
            {
                Application.LoadLevelAsync("citysnownight");
            }
            Application.LoadLevelAdditive(nextLevelName.ToString());

        }
        //Road-Sign
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
        {
            if (!GameConstants.constants.isNight(nextLevelName))
            {
                Application.LoadLevelAsync("roadsigns");
            }
            else
            {
                // use Day env for now. 
                Application.LoadLevelAsync("roadsigns");
            }
            Application.LoadLevelAdditive(nextLevelName.ToString());
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Best_Bus)
        {
            if (nextLevelName == 0)
            {
                Application.LoadLevel(0);

            }
            // Best_Bus loads "Best_Bus_Env" for patterns 1 to 3; any other pattern adds the level
            // scene without an environment.
            if (GameConstants.constants.patternNumber(nextLevelName) == 1)
            {
                Application.LoadLevelAsync("Best_Bus_Env");
            }
            else if (GameConstants.constants.patternNumber(nextLevelName) == 2)
            {
                Application.LoadLevelAsync("Best_Bus_Env");
            }
            else if (GameConstants.constants.patternNumber(nextLevelName) == 3)
            {
                Application.LoadLevelAsync("Best_Bus_Env");
            }
            Application.LoadLevelAdditive(nextLevelName.ToString());
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage)
        {
            if (nextLevelName == 0)
            {
                Application.LoadLevel(0);
            }

            // Parking_garage always uses the "basement" environment.
            Application.LoadLevelAsync("basement");
            Application.LoadLevelAdditive(nextLevelName.ToString());
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.Car_test)
        {
            if (nextLevelName == 0)
            {
                Application.LoadLevel(0);
            }

            // Car_test level 60 loads build index 60 on its own; other levels get an environment
            // chosen by patternNumber, with the level scene added by name.
            if (nextLevelName == 60)
            {
                Application.LoadLevel(60);
            }
            else if (GameConstants.constants.patternNumber(gameManager.nextLevelName)==0)
            {
                Application.LoadLevelAsync("basement");
            }
            else if (GameConstants.constants.patternNumber(gameManager.nextLevelName) == 1)
            {
                Application.LoadLevelAsync("license1");
            }
            else if (GameConstants.constants.patternNumber(gameManager.nextLevelName) == 2)
            {
                Application.LoadLevelAsync("license2");
            }
            else if (GameConstants.constants.patternNumber(gameManager.nextLevelName) == 3)
            {
                Application.LoadLevelAsync("license3");
            }
            if (nextLevelName != 60)
            {
                Application.LoadLevelAdditive(nextLevelName.ToString());
            }
        }
        else
        {
            Application.LoadLevelAsync(nextLevelName.ToString());
        }
    }

    /// <summary>
    /// Records the loss reason and shows the end panel without changing currentGameState.
    /// </summary>
    public void TimeUp()
    {
        GameData.reasonToLose = "Time Up";
        UIManager.ui.levelEndPanel.SetActive(true);
        levelEnd = true;

    }

    /// <summary>
    /// Buckets seconds since level load into 30-second ranges for analytics: 45.2 gives "31 - 60",
    /// exactly 30 gives "0 - 30", and anything over 300 gives "300+".
    /// </summary>
    string GetDuration()
            {
                if(Time.timeSinceLevelLoad >= 0 && Time.timeSinceLevelLoad <=30)
                {
                    return "0 - 30";
                }
                else if(Time.timeSinceLevelLoad >30 && Time.timeSinceLevelLoad <= 60)
                {
                    return "31 - 60";
                }
                else if(Time.timeSinceLevelLoad >60 && Time.timeSinceLevelLoad <= 90)
                {
                    return "61 - 90";
                }
                else if(Time.timeSinceLevelLoad >90 && Time.timeSinceLevelLoad <= 120)
                {
                    return "91 - 120";
                }
                else if(Time.timeSinceLevelLoad >120 && Time.timeSinceLevelLoad <= 150)
                {
                    return "121 - 150";
                }
                else if(Time.timeSinceLevelLoad >150 && Time.timeSinceLevelLoad <= 180)
                {
                    return "151 - 180";
                }
                else if(Time.timeSinceLevelLoad >180 && Time.timeSinceLevelLoad <= 210)
                {
                    return "181 - 210";
                }
                else if(Time.timeSinceLevelLoad >210 && Time.timeSinceLevelLoad <= 240)
                {
                    return "211 - 240";
                }
                else if(Time.timeSinceLevelLoad >240 && Time.timeSinceLevelLoad <= 270)
                {
                    return "241 - 270";
                }
                else if(Time.timeSinceLevelLoad >270 && Time.timeSinceLevelLoad <= 300)
                {
                    return "270 - 300";
                }
                else
                {
                    return "300+";
                }
            }

    /// <summary>
    /// Sends EnablePointer with the target transform, to the compass instance from Awake or, when
    /// manualSelect is set, to the car at carCounter.
    /// </summary>
    public void _displayPointer(Transform obj)
    {
        Debug.Log("it came to display");
        if (!manualSelect)
        {
            tempObject.SendMessage("EnablePointer", obj);
        }
        else
        {
            carsContainer.allCars[carCounter].SendMessage("EnablePointer", obj);
        }
    }

    /// <summary>
    /// Grants at most one level-specific achievement per call, the first match in the chain; the
    /// all-cars check and ToCheckIfUnlocked run every time. It runs on both win and loss, and
    /// conditions on starsCount above 0 keep a loss from counting.
    /// </summary>
    public void _achievements()
    {
        // Level checks go by scene name and only pass with the required stars, damage or hit state
        // from this run.
        if (Application.loadedLevelName == "21" && starsCount == 4 && !PlayerPrefs.HasKey("parkingpro"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("parkingpro", 1);
        }
        else if (Application.loadedLevelName == "24" && starsCount > 0 && !gotHitwithAi && !PlayerPrefs.HasKey("dodgepro"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked",achievementcount());

            PlayerPrefs.SetInt("dodgepro", 1);
        }
        else if (Application.loadedLevelName == "26" && starsCount > 0 && currentDamage == 3 && !PlayerPrefs.HasKey("cleanfinisher"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("cleanfinisher", 1);
        }
        else if (Application.loadedLevelName == "28" && starsCount > 0 && !PlayerPrefs.HasKey("reversechief"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("reversechief", 1);
        }
        else if (Application.loadedLevelName == "29" && GameConstants.checkpointsGain >= NoOfcheckpoints && !PlayerPrefs.HasKey("accumulator"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("accumulator", 1);
        }
        else if (Application.loadedLevelName == "32" && starsCount == 4 && !PlayerPrefs.HasKey("starace"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("starace", 1);
        }
        else if (Application.loadedLevelName == "34" && starsCount > 0 && currentDamage == 3 && !PlayerPrefs.HasKey("swirlmaster"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("swirlmaster", 1);
        }
        else if (Application.loadedLevelName == "36" && starsCount > 0 && currentDamage == 3 && !PlayerPrefs.HasKey("cautiousdriver"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("cautiousdriver", 1);
        }
        else if (Application.loadedLevelName == "38" && starsCount > 0 && !gotHitwithAi && !PlayerPrefs.HasKey("precisedriver"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("precisedriver", 1);
        }
        else if (Application.loadedLevelName == "40" && starsCount > 0 && GameConstants.totalStars >= 40 && !PlayerPrefs.HasKey("starmaster"))
        {
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("starmaster", 1);
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test)
        {
            // City achievements are tied to specific next-level numbers, or the chapter end when
            // nextLevelName is 0, and all need stars from this run.
            if (nextLevelName == 66 && starsCount > 0 && !PlayerPrefs.HasKey("Friendly Spin"))
            {
                Debug.Log("achivement 1 unlocked");
                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_FRIENDLY_SPIN", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("Friendly Spin", 1);
            }
            else if (nextLevelName == 63 && starsCount > 0 && !PlayerPrefs.HasKey("Nighttime Adventurer"))
            {
                Debug.Log("achivement 2 unlocked");

                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_NIGHTTIME_ADVENTURER", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("Nighttime Adventurer", 1);
            }
            else if (nextLevelName == 72 && starsCount > 0 && !PlayerPrefs.HasKey("friends fav"))
            {
                Debug.Log("achivement 3 unlocked");
                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_FRIENDS_FAVORITE", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("friends fav", 1);
            }
            else if (nextLevelName == 73 && starsCount > 0 && !PlayerPrefs.HasKey("Refuel Ready"))
            {
                Debug.Log("achivement 4 unlocked");
                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_REFUEL_READY", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("Refuel Ready", 1);
            }
            else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test && nextLevelName == 0 && starsCount > 0 && !PlayerPrefs.HasKey("City Hot Shot"))
            {
                Debug.Log("achivement 5 unlocked");
                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_CITY_HOTSHOT", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("City Hot Shot", 1);
            }
            else if (GameConstants.totalStars >= 240 && !PlayerPrefs.HasKey("Road Conqueror"))
            {
                Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_ROAD_CONQUEROR", true);
                FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

                PlayerPrefs.SetInt("Road Conqueror", 1);
            }
          
        }





        // Requires "car2used" through "car6used" each to hold 1.
        bool all_car_used = true;

        for (int i = 2; i <= 6; i++)
        {
            if (PlayerPrefs.GetInt("car" + i.ToString() + "used") != 1)
            {
                all_car_used = false;
            }
        }

        if (all_car_used && !PlayerPrefs.HasKey("machine_maestro"))
        {
            Debug.Log("all car used");
            Prime31.PlayGameServices.unlockAchievement(GameConstants.MACHINE_MAESTRO, true);
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());

            PlayerPrefs.SetInt("machine_maestro", 1);
        }
        ToCheckIfUnlocked();
    }

    /// <summary>
    /// Unlocks at most one chapter per call, testing thresholds in the order revive_1, 2, 3, 5, 4,
    /// 7; each unlock writes its guard key and sets the chapter's first level key to 1. A player
    /// past several thresholds gets the rest on later calls.
    /// </summary>
    void ToCheckIfUnlocked()
    {
        if (GameConstants.totalStars >= GameConstants.revive_1_stars && !PlayerPrefs.HasKey("unlockbase"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("PG - Stars Achieved", param);
            PlayerPrefs.SetInt("unlockbase", 1);
            PlayerPrefs.SetInt("Level21", 1);

        }
        else if (GameConstants.totalStars >= GameConstants.revive_2_stars && !PlayerPrefs.HasKey("unlockCarTest"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("CT - Stars Achievedd", param);
            PlayerPrefs.SetInt("unlockCarTest", 1);
            PlayerPrefs.SetInt("Level41", 1);
        }
        else if (GameConstants.totalStars >= GameConstants.revive_3_stars && !PlayerPrefs.HasKey("unlockCity"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("CD - Stars Achievedd", param);
            PlayerPrefs.SetInt("unlockCity", 1);
            PlayerPrefs.SetInt("Level61", 1);
            Debug.Log("City unlocked achievement");
            Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_FREE_ROAM", true);
            FlurryHelper.LogEvent("Achievment Unlocked", achievementcount());
        }
        else if (GameConstants.totalStars >= GameConstants.revive_5_stars && !PlayerPrefs.HasKey("unlockRain"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("CR - Stars Achievedd", param);
            PlayerPrefs.SetInt("unlockRain", 1);
            PlayerPrefs.SetInt("Level81", 1);
        }
        else if (GameConstants.totalStars >= GameConstants.revive_4_stars && !PlayerPrefs.HasKey("unlockSnow"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("CS - Stars Achievedd", param);
            PlayerPrefs.SetInt("unlockSnow", 1);
            PlayerPrefs.SetInt("Level101", 1);
        }
        else if (GameConstants.totalStars >= GameConstants.revive_7_stars && !PlayerPrefs.HasKey("unlockroadsigns"))
        {
            int sessioncount = PlayerPrefs.GetInt("sessioncount");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("Properties", sessioncount.ToString() + "," + GameConstants.constants._gamePlayCount.ToString());
            FlurryHelper.LogEvent("CS - Stars Achievedd", param);
            PlayerPrefs.SetInt("unlockroadsigns", 1);
            PlayerPrefs.SetInt("Level121", 1);
        }
    }

    /// <summary>
    /// Time trials switch the driven car here; Update, Parked and the pedals then act on this car
    /// and its Rigidbody.
    /// </summary>
    public void chagecarfortimetrial(GameObject car)
    {
        myCar = car.GetComponent<VehicleControl>();
        myCarRigidbody = car.GetComponent<Rigidbody>();
    }
}
