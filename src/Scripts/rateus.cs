/*
 * Increments a saved counter on each call; from the fifth call on it shows the rate-us popup
 * instead.
 */
using UnityEngine;

public class rateuscount : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public static void ShowRateUsPopUps()
	{
		if(PlayerPrefs.GetInt("ratecounter")>=4)
		{
			GameConstants.ShowRateUsPopUp();
		}
		else
		{
			PlayerPrefs.SetInt("ratecounter",PlayerPrefs.GetInt("ratecounter")+1);
		}
	}

}
