/*
 * Runs the level selection screen. Start restores the saved drive side and sound choice into the
 * buttons, sets the chapter's star total and shows the overall star count. Level buttons hand
 * their SelectLevelButtons object to startCity, StartLicense or StartCarControl. Each of these
 * adds the Loading scene and then runs StartLevelDelayed, which loads the level either alone or on
 * top of an environment scene, depending on the current mode. The other handlers page through
 * panels, swap the help and settings pages in and out, and save sound and drive choices to
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {
    public enum chapter_select { Licence, Basement, Cartest, City, Rain, Snow, RoadSigns};
    /// <summary>
    /// Read once in Start to choose which GameConstants star function fills totalStars; a chapter
    /// with no matching branch leaves totalStars as it was.
    /// </summary>
    public chapter_select Chapters = new chapter_select();


    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject nextButtonNew;
    public GameObject prevButtonNew;
    public GameObject[] panels;
    /// <summary>
    /// Index of the one visible entry in panels. NextPanel and PrevPanel move it by one and hide
    /// their own button at either end, which keeps the index in range.
    /// </summary>
    private int currentPanel;
    public Text starsCount;
    public Button SoundButton;
    public Sprite SoundON;
    public Sprite SoundOFF;
    public Button HelpButton;
    public Button SettingsButton;
    public Sprite HelpOrange;
    public Sprite HelpGreen;
    public Sprite SettingsOrange;
    public Sprite SettingsGreen;
    public GameObject LevelSelectPanel;
    public GameObject LevelSelectText;
    public GameObject AlsoPlayText;
    public GameObject Tutorial;
	public GameObject SettingsPage;
    public GameObject BackButton;
    public GameObject ControlsPage;
    public GameObject TutorialPage;
    public string scenario = "citynight";

    public Button LHC, RHC;
    /// <summary>
    /// Its currentPanel decides which heading the settings page hides and later restores.
    /// </summary>
    public LevelSelectionAnim LevelSelectAnimReference;

    void Start() {
        // Drive 1 is left hand and 2 is right hand, with 1 as the default. The button for the
        // active side is disabled so only the other side can be picked. Any other stored value
        // leaves both buttons as set in the scene.
        if (PlayerPrefs.GetInt("drive", 1) == 1) {
            LHC.interactable = false;
            RHC.interactable = true;
        }
        else if (PlayerPrefs.GetInt("drive", 1) == 2) {
            RHC.interactable = false;
            LHC.interactable = true;
        }

        // A missing key is saved as 1, so a first run counts as sound on.
        if (!PlayerPrefs.HasKey("Volume")) {
            PlayerPrefs.SetInt("Volume", 1);
        }

           if(PlayerPrefs.GetInt("Volume") == 0)
       {
           SoundButton.image.sprite = SoundOFF;
       }
        else
        {
            SoundButton.image.sprite = SoundON;
        }


        currentPanel = 0;
        prevButton.SetActive(false);
        // With zero or one panel there is nothing to page to, so the next button is hidden as
        // well.
        if (panels.Length <= 1) {
            nextButton.SetActive(false);
        }

        if (Chapters == chapter_select.Licence)
        {
            GameConstants.totalStars = GameConstants.testStars();
        }
        else if (Chapters == chapter_select.Basement)
        {
            GameConstants.totalStars = GameConstants.baseStars();
        }
        else if (Chapters == chapter_select.Cartest)
        {
            GameConstants.totalStars = GameConstants.carTestStars();
        }
        else if(Chapters == chapter_select.City)
        {
            GameConstants.totalStars = GameConstants.cityStars();
        }
        else if(Chapters == chapter_select.Snow)
        {
            GameConstants.totalStars = GameConstants.snowStars();
        }
        else if(Chapters == chapter_select.Rain)
        {
            GameConstants.totalStars = GameConstants.rainStars();
        }
        else if (Chapters == chapter_select.RoadSigns)
        {
            GameConstants.totalStars = GameConstants.roadSignsStars();
        }


        // Pads totals below ten to two digits, so 7 shows as "07/420" and 15 as "15/420".
        if (GameConstants.allStarsInTotal() < 10) {
            starsCount.text = "0" + GameConstants.allStarsInTotal().ToString() + "/420";
        }
        else {
            starsCount.text = GameConstants.allStarsInTotal().ToString() + "/420";
        }

        AdsCustom.ads.ShowBanner2();
    }


    void Update() {

    }

    public void StartLevel(string level) {
        Application.LoadLevelAdditive("Loading");
        StartCoroutine(StartLevelDelayed(level, "Best_Bus_Env"));

    }


    /// <summary>
    /// The short wait yields at least one frame, so the Loading scene added by the caller can
    /// appear before the next load starts.
    /// </summary>
    IEnumerator StartLevelDelayed(string level, string _scenarios) {
        yield return new WaitForSeconds(0.01f);

        // Level "60" is always loaded on its own, whatever the mode.
        if (level == "60") {
            Application.LoadLevelAsync(level);
        }
        else if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || GameConstants.constants.currentMode == GameConstants.Modes.Rain
            || GameConstants.constants.currentMode == GameConstants.Modes.Snow || GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs
            || GameConstants.constants.currentMode == GameConstants.Modes.Parking_garage || GameConstants.constants.currentMode == GameConstants.Modes.basement || GameConstants.constants.currentMode == GameConstants.Modes.Car_test) {
			// In these modes the scene named by _scenarios replaces the current scenes, and the
			// level scene is then added on top of it.
			print (_scenarios);
            Application.LoadLevelAsync(_scenarios);
            Application.LoadLevelAdditive(level);
        }
        else {
            // In any other mode only the level scene loads and _scenarios is ignored.
            Application.LoadLevelAsync(level);
        }
    }



    public void startCity(GameObject obj) {
        
        
        Application.LoadLevelAdditive("Loading");


        // The button number becomes the level scene name, so button 5 loads scene "5". The
        // button's mode string is passed on as the environment scene name.
        string _level = obj.GetComponent<SelectLevelButtons>().myButtonNumber.ToString();
        string _mode = obj.GetComponent<SelectLevelButtons>().mode;

        Debug.Log("Level n Mode:" + _level + _mode);
        GameConstants.constants.freeMode = FreeMode.modes.none;
        // The button's isNight flag picks the day or night scenario before anything loads.
        if (!obj.GetComponent<SelectLevelButtons>().isNight) {
            GameConstants.constants.currentScenario = GameConstants.Scenario.Day;
        }
        else {
            GameConstants.constants.currentScenario = GameConstants.Scenario.Night;
        }
        StartCoroutine(StartLevelDelayed(_level, _mode));
    }

    public void StartLicense(GameObject obj) {


        Application.LoadLevelAdditive("Loading");


        string _level = obj.GetComponent<SelectLevelButtons>().myButtonNumber.ToString();
        string _mode = obj.GetComponent<SelectLevelButtons>().mode;

        Debug.Log("Level n Mode:" + _level + _mode);
        GameConstants.constants.freeMode = FreeMode.modes.none;
        // The button's mode is only logged here; the environment scene is always "Best_Bus_Env".
        StartCoroutine(StartLevelDelayed(_level, "Best_Bus_Env"));

    }

    public void StartCarControl(GameObject obj) {
        Application.LoadLevelAdditive("Loading");


        string _level = obj.GetComponent<SelectLevelButtons>().myButtonNumber.ToString();
        string _mode = obj.GetComponent<SelectLevelButtons>().mode;

        Debug.Log("Level n Mode:" + _level + _mode);

        SelectLevelButtons objState = obj.GetComponent<SelectLevelButtons>();

        // licensePattern 0 to 3 replaces the button's mode with a fixed environment scene, for
        // example 2 gives "license2". Any other value keeps the button's own mode.
        if (objState.licensePattern == 0)
        {
            _mode = "basement";
        }
        else if (objState.licensePattern == 1)
        {
            _mode = "license1";
        }
        else if (objState.licensePattern == 2)
        {
            _mode = "license2";
        }
        else if (objState.licensePattern == 3)
        {
            _mode = "license3";
        }

        GameConstants.constants.freeMode = FreeMode.modes.none;
        StartCoroutine(StartLevelDelayed(_level, _mode));

    }


    public void NextPanel() {
        prevButton.SetActive(true);

        // The next button is hidden on the last panel, so the pre-increment stays in range. With 3
        // panels, reaching index 2 hides it.
        panels[currentPanel].SetActive(false);
        panels[++currentPanel].SetActive(true);

        if (currentPanel == panels.Length - 1) {
            nextButton.SetActive(false);

        }
    }

    public void PrevPanel() {
        nextButton.SetActive(true);

        panels[currentPanel].SetActive(false);
        // Mirrors NextPanel: the previous button is hidden at index 0, so the pre-decrement never
        // goes below zero.
        panels[--currentPanel].SetActive(true);

        if (currentPanel == 0) {
            prevButton.SetActive(false);
        }
    }

    public void Back()
    {
        // Loading is added first so it shows while the Chapters scene replaces this one.
        Application.LoadLevelAdditive("Loading");
        Application.LoadLevel("Chapters");
    }

    public void GoToGarage() {
        Application.LoadLevel("Car Select Menu");
    }

    public void GoToMainMenu()
    {
        // Build index 0 replaces the current scenes, and Garage is then added on top of it.
        Application.LoadLevel(0);
        Application.LoadLevelAdditive("Garage");
    }

    public void OpenSettings()
    {
        // Nothing happens while LevelSelectionAnim.canSwitch is false. fromScreen is set to
        // "levels" before Settings is added over this screen.
        if(LevelSelectionAnim.canSwitch)
        {
        Dictionary<string, string> logParameters = new Dictionary<string, string>();
        logParameters.Add("Property", "Level Select");
        FlurryHelper.LogEvent("Open settings", logParameters);
        GameConstants.fromScreen = "levels";

        Application.LoadLevelAdditive("Settings");
        }
    }


    #region tutorial_panel

    public void SoundButtonFunction()
    {
       // The toggle follows the live AudioListener.volume rather than the saved preference. Only
       // an exact 0 counts as off, and the new state is saved at once.
       if(AudioListener.volume == 0)
       {
           AudioListener.volume = 1;
           SoundButton.image.sprite = SoundON;
           FlurryHelper.LogEvent("Sound ON", new string[] { "Source", "Level Select Screen" });
            PlayerPrefs.SetInt("Volume", 1);
            PlayerPrefs.Save();
       }
        else
       {

           AudioListener.volume = 0f;
           SoundButton.image.sprite = SoundOFF;
           FlurryHelper.LogEvent("Sound OFF", new string[] { "Source", "Level Select Screen" });
            PlayerPrefs.SetInt("Volume", 0);
            PlayerPrefs.Save();
        }
    }

    public void HelpScreenActive()
    {
        FlurryHelper.LogEvent("Settings", new string[] { "Source", "Level Select Screen" });
        LevelSelectPanel.SetActive(false);
        LevelSelectText.SetActive(false);
        Tutorial.SetActive(true);
        BackButton.SetActive(true);
        HelpButton.image.sprite = HelpGreen;

    }

    public void HelpScreenDeactive()
    {
        LevelSelectPanel.SetActive(true);
        LevelSelectText.SetActive(true);
        Tutorial.SetActive(false);
        BackButton.SetActive(false);
        HelpButton.image.sprite = HelpOrange;
    }

    public void SettingsScreenActive()
    {
        FlurryHelper.LogEvent("Settings", new string[] { "Source", "Level Select Screen" });
        LevelSelectPanel.SetActive(false);
        nextButtonNew.SetActive(false);
        prevButtonNew.SetActive(false);

       // Which heading is hidden depends on the animated panel. SettingsScreenDeactive repeats the
       // same test, so the panel must not change while settings are open, or the wrong heading is
       // restored.
       if(LevelSelectAnimReference.currentPanel == 0)
        {
            LevelSelectText.SetActive(false);
        }
       else
        {
            AlsoPlayText.SetActive(false);
        }
        SettingsPage.SetActive(true);
        BackButton.SetActive(true);
        SettingsButton.image.sprite = SettingsGreen;

    }

    public void SettingsScreenDeactive()
    {
        LevelSelectPanel.SetActive(true);
        nextButtonNew.SetActive(true);
        prevButtonNew.SetActive(true);

        if(LevelSelectAnimReference.currentPanel == 0)
        {
            LevelSelectText.SetActive(true);
        }
        else
        {
            AlsoPlayText.SetActive(true);
        }
        SettingsPage.SetActive(false);
        BackButton.SetActive(false);
        SettingsButton.image.sprite = SettingsOrange;
    }

    public void OpenTutorial()
    {
        TutorialPage.SetActive(true);
        ControlsPage.SetActive(false);
    }

    public void OpenControls()
    {
        TutorialPage.SetActive(false);
        ControlsPage.SetActive(true);
    }

    public void SelectLHC() {
        LHC.interactable = false;
        RHC.interactable = true;
        // Writes the same key that Start reads. When a GameManager exists, the new side is also
        // applied to it right away and its UI is refreshed.
        PlayerPrefs.SetInt("drive", 1);
        PlayerPrefs.Save();
        if (GameManager.gameManager != null) {
            GameManager.gameManager.currentDrive = GameManager.allDrives.LEFT_HAND;
            UIManager.ui.UpdateDrive();
        }
        Debug.Log("Drive.........." + PlayerPrefs.GetInt("drive"));

        FlurryHelper.LogEvent("Controls Selected - Touch - LHD (Settings menu)");
    }

    public void SelectRHC() {
        RHC.interactable = false;
        LHC.interactable = true;
        // Mirrors SelectLHC with value 2 and the right-hand drive.
        PlayerPrefs.SetInt("drive", 2);
        PlayerPrefs.Save();
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.currentDrive = GameManager.allDrives.RIGHT_HAND;
            UIManager.ui.UpdateDrive();
        }
        Debug.Log("Drive.........." + PlayerPrefs.GetInt("drive"));

        FlurryHelper.LogEvent("Controls Selected - Touch - RHD (Settings menu)");
    }
    #endregion
}
