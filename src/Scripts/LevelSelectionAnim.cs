/*
 * Runs a carousel of level panels that slide in and out through Animator clips. OnEnable restores
 * the saved panel for whichever mode flag is set, and swipes or the arrow buttons step panelNum by
 * one and pass it to OpenPanel. OpenPanel locks switching until HidePanel deactivates the old
 * panel, then refreshes the arrow buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class LevelSelectionAnim : MonoBehaviour {
	/// <summary>
	/// Shared by every instance; false while a slide is in progress, so swipes and OpenPanel calls
	/// are ignored until HidePanel sets it back.
	/// </summary>
	public static bool canSwitch=true;
	public GameObject[] panels;
	public int currentPanel;
	public Button left;
	public Button right;
	public static bool swipeenable ;
	public int panelNum;

	public bool isBasement;
	public bool isCartest;
	public bool isCity;
	public bool isSnow;
	public bool isRain;
	public bool isRoadSigns;
	public GameObject IntroScreen;

	public GameObject AlsoPlay_blackPatch;
	public GameObject LevelSelect_blackPatch;

	// Use this for initialization
	void Start () {
		IntroScreen.SetActive(false);
	}

	void OnEnable()
	{
		IT_Gesture.onSwipeEndE+=OnSwipe;
		// HidePanel's wait and the panel 2 Invoke run on scaled time, so a zero time scale left
		// from elsewhere would keep canSwitch false.
		Time.timeScale = 1.0f;

		// The first set flag picks the saved key, from status2 for basement to status7 for road
		// signs, with status as the fallback; missing keys give panel 0.
		if(isBasement)
		{
			OpenPanel(PlayerPrefs.GetInt("status2", 0));
			panelNum=PlayerPrefs.GetInt("status2");
		}
		else if(isCartest)
		{
			OpenPanel(PlayerPrefs.GetInt("status3", 0));
			panelNum=PlayerPrefs.GetInt("status3");
		}
		else if(isCity)
		{
			OpenPanel(PlayerPrefs.GetInt("status4", 0));
			panelNum=PlayerPrefs.GetInt("status4");
		}
		else if(isSnow)
		{
			OpenPanel(PlayerPrefs.GetInt("status5", 0));
			panelNum=PlayerPrefs.GetInt("status5");
		}
		else if(isRain)
		{
			OpenPanel(PlayerPrefs.GetInt("status6", 0));
			panelNum=PlayerPrefs.GetInt("status6");
		}
		else if(isRoadSigns)
		{
			OpenPanel(PlayerPrefs.GetInt("status7", 0));
			panelNum=PlayerPrefs.GetInt("status7");
		}
		else
		{
			OpenPanel(PlayerPrefs.GetInt("status", 0));
			panelNum=PlayerPrefs.GetInt("status");
		}


		AlsoPlay_blackPatch.SetActive(false);
		LevelSelect_blackPatch.SetActive(true);

	}

	void OnDisable()
	{
		IT_Gesture.onSwipeEndE-=OnSwipe;
		// Deactivating the object stops a pending HidePanel, so canSwitch is reset here or it
		// would stay false for every instance.
		swipeenable=false;
		canSwitch=true;
	}

	void OnSwipe(SwipeInfo sw)
	{
		if(canSwitch)
		{
			// A swipe more than 100 units to the right goes to the previous panel, more than 100
			// to the left to the next; shorter swipes do nothing.
			if(sw.direction.x >100) {
				Debug.Log("left swipe");
				if(panelNum>0)
				{
					panelNum--;
					OpenPanel(panelNum);
					LevelSelect_blackPatch.SetActive(true);
					AlsoPlay_blackPatch.SetActive(false);
				}
			}
			else if(sw.direction.x < -100) {
				Debug.Log("right swipe");
				if(panelNum<panels.Length-1)
				{
					panelNum++;
					Debug.Log("next panel");
					LevelSelect_blackPatch.SetActive(false);
					AlsoPlay_blackPatch.SetActive(true);
					OpenPanel(panelNum);
				}
			}	
		}
		
	}

	public void Leftbutton() {
		if(panelNum>0)
		{
			panelNum--;
			OpenPanel(panelNum);
			LevelSelect_blackPatch.SetActive(true);
			AlsoPlay_blackPatch.SetActive(false);
		}
	}

	public void RightBtn() {
		if(panelNum<panels.Length-1)
		{
			panelNum++;
			Debug.Log("next panel");
			LevelSelect_blackPatch.SetActive(false);
			AlsoPlay_blackPatch.SetActive(true);
			OpenPanel(panelNum);
		}
	}

	public void buttonEnable()
	{

		if(currentPanel==0) {
			right.interactable=true;
			left.interactable=false;
		}

		else if(currentPanel==panels.Length-1){
			right.interactable=false;
			left.interactable=true;
		}

		else{
			right.interactable=true;
			left.interactable=true;
		}
	}
	
	public void OpenPanel(int n)
	{
		string showPanel="slideInLeft";
		string hidePanel="SlideOutRight";
		// Moving to a higher index slides the new panel in from the right; when n equals
		// currentPanel nothing animates but the buttons still refresh.
		if(currentPanel!=n && canSwitch )
		{
			canSwitch=false;
			if(n>currentPanel) {
				showPanel="slideInRight";
				hidePanel="slideOutLeft";
			}
			// Panel 2 gets no slide clips and is only activated two seconds later by delayed,
			// while the old panel is hidden after 0.3 seconds.
			if(n==2)
			{
				Invoke("delayed",2f);
			}
			else
			{
				panels[n].SetActive(true);
				panels[currentPanel].GetComponent<Animator>().Play(hidePanel);
				panels[n].GetComponent<Animator>().Play(showPanel);
			}
			StartCoroutine(HidePanel(currentPanel));
			currentPanel=n;
		}
		buttonEnable();
	}


	IEnumerator HidePanel(int n)
	{
		// wait for animation to finish
		yield return new WaitForSeconds(0.3f);
		swipeenable=true;
		panels[n].SetActive(false);
		canSwitch=true;	
	}
	void delayed()
	{
		panels[2].SetActive(true);
	}
	
}
