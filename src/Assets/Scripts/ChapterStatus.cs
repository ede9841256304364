/*
 * Draws a chapter button as locked or unlocked from the player's star total. OnEnable runs before
 * Start. It totals all stars and, when the total meets the chapter's threshold and no flag is
 * saved yet, saves the unlock flag and a Level key and shows the star image; it then caches the
 * required and achieved counts. Start uses the saved flag to toggle the lock and star images and
 * fill the labels. toastedMsg flashes a one-second toast and logs an analytics event while the
 * chapter stays locked.
 */
using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChapterStatus : MonoBehaviour {

	public string playerprefs_name;
	public GameObject lockImage;
	public GameObject starImage;
	public GameObject toast;
	int _totalstars;
	int stars_required;
	int Stars_achived;
	/// <summary>
	/// Set only by the licence case in OnEnable; it makes Start leave the button as OnEnable drew
	/// it.
	/// </summary>
	bool isLicence = false;
	public Text[] lockcondition;
	bool toastShowing = false;
	static Dictionary<string, int> js;

	// Use this for initialization
	void Start () 
	{
		if(!isLicence)
		{
			if(PlayerPrefs.GetInt(playerprefs_name) == 1)
			{
				lockImage.SetActive(false);
				lockcondition[0].text = Stars_achived + "/60";
				starImage.SetActive(true);
			}
			else
			{
				lockImage.SetActive(true);
				starImage.SetActive(false);
				// When locked, label 1 gets the "NEED" text and label 0 the bare required count.
				lockcondition[1].text = "NEED "+ stars_required;
				lockcondition[0].text = stars_required.ToString();
			}
			toast.SetActive(false);
		}
	}

	void OnEnable () 
	{
		_totalstars = GameConstants.allStarsInTotal();
		// Each threshold is filled by YoyoImageCache from the server's level_unlock keys; for
		// example, unlockCity uses revive_3_stars, which is read from level_unlock_4.
		switch (playerprefs_name) 
		{
		// The HasKey check makes each unlock write happen once; later enables only refresh the
		// cached counts.
		case "unlockbase":
			//unlock base
			if(_totalstars >= GameConstants.revive_1_stars && !PlayerPrefs.HasKey(playerprefs_name)){
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level21",1);
				starImage.SetActive(true);
			}
			stars_required = GameConstants.revive_1_stars;
			Stars_achived = GameConstants.baseStars();
			break;

		case "unlockCarTest":
			//unlock caartest
			if(_totalstars >= GameConstants.revive_2_stars && !PlayerPrefs.HasKey(playerprefs_name)){
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level41",1);
				starImage.SetActive(true);
			}
			stars_required = GameConstants.revive_2_stars;
			Stars_achived = GameConstants.carTestStars();      
			break;

		case "unlockCity":
			//unlock city
			if(_totalstars >= GameConstants.revive_3_stars && !PlayerPrefs.HasKey(playerprefs_name)){
				// Only the city unlock also increments a saved achievement counter, sends it with
				// the analytics event and unlocks an achievement.
				int count = PlayerPrefs.GetInt("achievementcount");
				PlayerPrefs.SetInt("achievementcount",count+1);
				Dictionary<string, string> LevelComplete = new Dictionary<string, string>();
				LevelComplete.Add ("Properties:", PlayerPrefs.GetInt("achievementcount").ToString());
				starImage.SetActive(true);
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level61",1);
				Debug.Log("City unlocked achievement");
				Prime31.PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID", true );
				FlurryHelper.LogEvent("Achievment Unlocked", LevelComplete);
			}
			stars_required = GameConstants.revive_3_stars;
			Stars_achived = GameConstants.cityStars();
			break;

		case "unlockRain":
			//unlock rain
			if(_totalstars >= GameConstants.revive_5_stars && !PlayerPrefs.HasKey(playerprefs_name)){ 
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level81",1);
				starImage.SetActive(true);
			}
			stars_required = GameConstants.revive_5_stars;
			Stars_achived = GameConstants.rainStars();
			break;

		case "unlockSnow":
			//unlock snow
			if(_totalstars >= GameConstants.revive_4_stars && !PlayerPrefs.HasKey(playerprefs_name)){
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level101",1);
				starImage.SetActive(true);
			}
			stars_required = GameConstants.revive_4_stars;
			Stars_achived =  GameConstants.snowStars();
			break;

		case "unlockroadsigns":
			//unlock road signs
			if(_totalstars >= GameConstants.revive_7_stars && !PlayerPrefs.HasKey(playerprefs_name))
			{
				PlayerPrefs.SetInt(playerprefs_name, 1);
				PlayerPrefs.SetInt("Level121",1);
				starImage.SetActive(true);
			}
			stars_required = GameConstants.revive_7_stars;
			Stars_achived = GameConstants.roadSignsStars();
			break;

		// Licence has no lock: it always hides the lock image and shows the test stars out of 60.
		case "licence":
			isLicence = true;
			Stars_achived = GameConstants.testStars();
			lockImage.SetActive(false);
			lockcondition[0].text = Stars_achived + "/60";
			break;

		// Free drive has no HasKey guard, so its flag is rewritten on every enable that meets the
		// threshold, and no Level key or star image is set.
		case "unlockFree":
			//unlock free drive
			if(_totalstars >= GameConstants.revive_6_stars){ 
				PlayerPrefs.SetInt(playerprefs_name, 1);
			}
			stars_required = GameConstants.revive_6_stars;
			break;
		}
	}

	void OnDisable()
	{
		// If the GameObject is deactivated, running coroutines end, so this clears a toast that
		// would otherwise stay shown with toastShowing still true.
		HideToast();
	}

	public void toastedMsg()
	{
		// Acts only while the saved flag is not 1; the toastShowing check keeps repeated calls
		// from stacking toasts.
		if(PlayerPrefs.GetInt(playerprefs_name) != 1)
		{
			if(!toastShowing)
			{
			StartCoroutine(showtoast(1));
			}
			
			if(playerprefs_name=="unlockbase"){
				FlurryHelper.LogEvent("Select Parking Garage - Locked");
				
			}else if(playerprefs_name=="unlockCarTest"){
				FlurryHelper.LogEvent("Select Car Test - Locked");
				
			}else if(playerprefs_name=="unlockCity"){
				FlurryHelper.LogEvent("Select City Driving - Locked");
				
			}else if(playerprefs_name=="unlockSnow"){
				FlurryHelper.LogEvent("Select Snow - Locked");
				
			}else if(playerprefs_name=="unlockRain"){
				FlurryHelper.LogEvent("Select Rain - Locked");
				
			}if(playerprefs_name=="unlockroadsigns"){
				FlurryHelper.LogEvent("Select Road Signs - Locked");
				
			}else if(playerprefs_name=="unlockFree"){
				print("here here");
				FlurryHelper.LogEvent("Select Free Drive - Locked");
				if(_totalstars < GameConstants.revive_3_stars && !toastShowing){
				StartCoroutine(showtoast(1));
				}
			}
		}else {
			// When the chapter is unlocked, only free drive reacts, by opening the level select
			// panel.
			if(playerprefs_name=="unlockFree"){
				FindObjectOfType<ModeselectionScript>().showLevelSelectPanel();
			}
		}
	}
	
	IEnumerator showtoast(float time)
	{
		toast.SetActive(true);
		toastShowing = true;
		yield return new WaitForSeconds(time);
		toast.SetActive(false);
		toastShowing = false;
		StopCoroutine("showtoast");
	}

	public void HideToast() 
	{
		toastShowing = false;
		toast.SetActive(false);
	}
}
