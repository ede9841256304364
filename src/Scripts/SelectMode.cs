/*
 * Starts a free-drive session for the chosen mode: it adds the Loading scene, logs an analytics
 * event, stores the mode in GameConstants, then loads the scenario and level scenes from a
 * coroutine. Start enlarges the panel on Android phones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FreeMode : MonoBehaviour {
	public enum modes{day,night,snow,rain,roadsignsdaymode,none}
	public RectTransform myPanel;
	
	public modes Modes;
	// Use this for initialization
	void Start () {
		// Scales the panel by 1.2 on both axes only when a panel is assigned and the device is an
		// Android phone.
		if(myPanel != null && GameConstants.isAndroidPhone)
		{
			myPanel.localScale = Vector2.one*1.2f;
		}
	}
	public void SelectMode()
	{
	
		// Each mode pairs the free level with a scenario scene, for example rain with citydayrain;
		// road signs use freeRoadSigns with roadsigns, and none loads nothing.
		if(Modes==modes.day)
		{
			Application.LoadLevelAdditive("Loading");
			FlurryHelper.LogEvent("Select day - FD");
			GameConstants.constants.freeMode=FreeMode.modes.day;
			StartCoroutine(StartLevelDelayed( "free", "cityday"));
		}
		else if(Modes==modes.night){
			
			Application.LoadLevelAdditive("Loading");
			FlurryHelper.LogEvent("Select night - FD");
			GameConstants.constants.freeMode=FreeMode.modes.night;
			StartCoroutine(StartLevelDelayed("free", "citynight"));
		}
		else if(Modes==modes.snow)
		{
			// Only the snow and rain modes set this menu value to 3.
			MainMenu.instance._fromwhere = 3;

			Application.LoadLevelAdditive("Loading");
			FlurryHelper.LogEvent("Select snow - FD");
			
			GameConstants.constants.freeMode=FreeMode.modes.snow;
			StartCoroutine(StartLevelDelayed( "free", "citysnowday"));
		}
		else if(Modes==modes.rain)
		{
			MainMenu.instance._fromwhere = 3;
			Application.LoadLevelAdditive("Loading");
			FlurryHelper.LogEvent("Select rain - FD");
			GameConstants.constants.freeMode=FreeMode.modes.rain;
			StartCoroutine(StartLevelDelayed( "free", "citydayrain"));
		}
		else if(Modes==modes.roadsignsdaymode)
		{
			Application.LoadLevelAdditive("Loading");
			FlurryHelper.LogEvent("Select roadsigns - FD");
			GameConstants.constants.freeMode=FreeMode.modes.roadsignsdaymode;
			StartCoroutine(StartLevelDelayed( "freeRoadSigns", "roadsigns"));
		}
		
	}

	/// <summary>
	/// The short wait means both scene requests are issued on a later frame than the Loading scene
	/// request.
	/// </summary>
	IEnumerator StartLevelDelayed(string level, string _scenarios)
	{
		yield return new WaitForSeconds(0.01f);
			Application.LoadLevelAsync(_scenarios);
			Application.LoadLevelAdditive(level);
	}
}
