/*
 * Keeps one persistent instance that downloads a JSON config at start and fills GameConstants with
 * interstitial settings, star thresholds for chapter and car unlocks, revive and purchase
 * switches, feedback text, per-level timers and the banner switch. It also fetches the in-game
 * promo image, three more-games promos and a banner, storing their textures, click URLs and
 * campaigns in static fields for other scripts. bUrlLoad turns true once those images are in.
 * After each non-zero scene load, once enough games have been played, it fetches the config again
 * to refresh the promos and the interstitial frequency.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class YoyoImageCache : MonoBehaviour
{
	/// <summary>
	/// Holds the in-game promo image request; at startup it has finished by the time bUrlLoad is
	/// set.
	/// </summary>
	public static WWW wwwUrl;
	public static bool bUrlLoad = false;
	public static string clickURL="";
	public static string campaign="";
	public string url = "http://api.example/games/init?game_id=YOUR_GAME_ID";
	string oldCampaign="";

	//For ads
	public static string menuPromo1 = "";
	public static string menuPromo2 = "";
	public static WWW promoURL1;
	public static WWW promoURL2;
	public static WWW promoURL3;
	public static WWW bannerPromo;
	public static string clickURL1 = "";
	public static string clickURL2 = "";
	public static string clickURL3 = "";
	public static string bannerPromoClickURL = "";
	public static string promoCampaign1 = "";
	public static string promoCampaign2 = "";
	public static string promoCampaign3 = "";
	public static string bannerPromoCampaign = "";
	public static Texture promoTex1;
	public static Texture promoTex2;
	public static Texture promoTex3;
	public static Texture bannerTex;
	/// <summary>
	/// The single surviving instance, assigned in Awake.
	/// </summary>
	public static YoyoImageCache yoyo;

	void Awake()
	{	
		// The first instance survives scene loads; any later copy destroys its own GameObject.
		if (yoyo == null) {
			DontDestroyOnLoad (gameObject);
			yoyo = this;
		} else if (yoyo != this) {
			Destroy (gameObject);
		}
	}



	public System.Collections.IEnumerator Start()
	{
		// WWW sends a GET to url, and yielding the request resumes this coroutine once it
		// finishes.
		WWW req = new WWW (url);
		yield return req;

		// On a request error nothing is changed, so GameConstants keeps its existing values.
		if (req.error == null) 
		{	
			// Remembers the previous campaign for the comparison in OnLevelWasLoaded.
			oldCampaign = campaign;
			// MiniJSON returns objects as Hashtables. A missing key or a value of another type
			// gives null through "as Hashtable", and the first member access on that null throws,
			// ending this coroutine with the remaining settings untouched.
			Hashtable reqData1 = (Hashtable) MiniJSON.jsonDecode(req.text);
			Hashtable result1 = reqData1 ["result"] as Hashtable; 
			Hashtable promo1 = result1["ingame_promo"] as Hashtable;
			Hashtable starValue1 = result1["extras"] as Hashtable; 
			Hashtable promos1 = result1["more_games"] as Hashtable;
			Hashtable one1 = promos1["one"] as Hashtable;
			Hashtable two1 = promos1["two"] as Hashtable;
			Hashtable three1 = promos1["three"] as Hashtable;
			Hashtable bannerFour1 = promos1["four"] as Hashtable;

			//Interstitial frequency
			if(result1 != null) 
			{
				if(result1["interstitial_freq "] != null)
				{
					// int.TryParse writes 0 to its target when parsing fails, so a non-numeric
					// value resets the setting to 0 instead of keeping the old one.
					int.TryParse(result1["interstitial_freq "].ToString().Trim() , out GameConstants.InterstitFreq);
				}
			}
			if(result1 != null) 
			{
				if(result1["interstitial_timer"] != null)
				{
					// This value goes into the GameConstants.constants instance, unlike the static
					// fields around it.
					int.TryParse(result1["interstitial_timer"].ToString().Trim() , out GameConstants.constants.interstitialTime);
				}
			}

			print(GameConstants.constants.interstitialTime + " interstitial time");
			//reviveCoins
			if(result1 != null) 
			{
				if(starValue1["level_unlock"] != null)
				{
					// Each level_unlock key is parsed into a coinsToUnlock field and then copied
					// to a revive threshold that ChapterStatus compares with the star total. The
					// pairs are: unsuffixed key to 1, 2 to 2, 3 to 7, 4 to 3, 5 to 4, 6 to 5 and 7
					// to 6. The copy runs even when the key is absent.
					int.TryParse(starValue1["level_unlock"].ToString().Trim() , out GameConstants.coinsToUnlock);
				}
			}
			GameConstants.revive_1_stars = GameConstants.coinsToUnlock;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_2"] != null)
				{
					int.TryParse(starValue1["level_unlock_2"].ToString().Trim() , out GameConstants.coinsToUnlock2);
				}
			}
			GameConstants.revive_2_stars = GameConstants.coinsToUnlock2;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_3"] != null)
				{
					int.TryParse(starValue1["level_unlock_3"].ToString().Trim() , out GameConstants.coinsToUnlock3);
				}
			}
			GameConstants.revive_7_stars = GameConstants.coinsToUnlock3;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_4"] != null)
				{
					int.TryParse(starValue1["level_unlock_4"].ToString().Trim() , out GameConstants.coinsToUnlock4);
				}
			}
			GameConstants.revive_3_stars = GameConstants.coinsToUnlock4;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_5"] != null)
				{
					int.TryParse(starValue1["level_unlock_5"].ToString().Trim() , out GameConstants.coinsToUnlock5);
				}
			}
			GameConstants.revive_4_stars = GameConstants.coinsToUnlock5;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_6"] != null)
				{
					int.TryParse(starValue1["level_unlock_6"].ToString().Trim() , out GameConstants.coinsToUnlock6);
				}
			}
			GameConstants.revive_5_stars = GameConstants.coinsToUnlock6;

			if(result1 != null) 
			{
				if(starValue1["level_unlock_7"] != null)
				{
					int.TryParse(starValue1["level_unlock_7"].ToString().Trim() , out GameConstants.coinsToUnlock7);
				}
			}
			GameConstants.revive_6_stars = GameConstants.coinsToUnlock7;

			if(result1 != null) 
			{
				if(starValue1["revive_on"] != null)
				{
					int.TryParse(starValue1["revive_on"].ToString().Trim() , out GameConstants.constants.isReviveOnFromServer);
				}
			}
			// revive_on must be exactly 1 to turn the flag on; any other number, or a value that
			// fails to parse (read as 0), turns it off.
			if(GameConstants.constants.isReviveOnFromServer == 1)
			{
				GameConstants.isReviveOnFromBack = true;
			}
			else
			{
				GameConstants.isReviveOnFromBack = false;
			}


			//carUnlocking
			if(result1 != null) 
			{
				if(starValue1["car_unlock_2"] != null)
				{
					// Keys car_unlock_2 to car_unlock_11 follow the same parse-then-copy pattern,
					// one to one, into unlock_car_2 to unlock_car_11.
					int.TryParse(starValue1["car_unlock_2"].ToString().Trim() , out GameConstants.carUnlockStars2);
				}
			}
			GameConstants.unlock_car_2 = GameConstants.carUnlockStars2;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_3"] != null)
				{
					int.TryParse(starValue1["car_unlock_3"].ToString().Trim() , out GameConstants.carUnlockStars3);
				}
			}
			GameConstants.unlock_car_3 = GameConstants.carUnlockStars3;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_4"] != null)
				{
					int.TryParse(starValue1["car_unlock_4"].ToString().Trim() , out GameConstants.carUnlockStars4);
				}
			}
			GameConstants.unlock_car_4 = GameConstants.carUnlockStars4;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_5"] != null)
				{
					int.TryParse(starValue1["car_unlock_5"].ToString().Trim() , out GameConstants.carUnlockStars5);
				}
			}
			GameConstants.unlock_car_5 = GameConstants.carUnlockStars5;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_6"] != null)
				{
					int.TryParse(starValue1["car_unlock_6"].ToString().Trim() , out GameConstants.carUnlockStars6);
				}
			}
			GameConstants.unlock_car_6 = GameConstants.carUnlockStars6;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_7"] != null)
				{
					int.TryParse(starValue1["car_unlock_7"].ToString().Trim() , out GameConstants.carUnlockStars7);
				}
			}
			GameConstants.unlock_car_7 = GameConstants.carUnlockStars7;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_8"] != null)
				{
					int.TryParse(starValue1["car_unlock_8"].ToString().Trim() , out GameConstants.carUnlockStars8);
				}
			}
			GameConstants.unlock_car_8 = GameConstants.carUnlockStars8;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_9"] != null)
				{
					int.TryParse(starValue1["car_unlock_9"].ToString().Trim() , out GameConstants.carUnlockStars9);
				}
			}
			GameConstants.unlock_car_9 = GameConstants.carUnlockStars9;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_10"] != null)
				{
					int.TryParse(starValue1["car_unlock_10"].ToString().Trim() , out GameConstants.carUnlockStars10);
				}
			}
			GameConstants.unlock_car_10 = GameConstants.carUnlockStars10;

			if(result1 != null) 
			{
				if(starValue1["car_unlock_11"] != null)
				{
					int.TryParse(starValue1["car_unlock_11"].ToString().Trim() , out GameConstants.carUnlockStars11);
				}
			}
			GameConstants.unlock_car_11 = GameConstants.carUnlockStars11;

			//purcaseCar
			if(result1 != null) 
			{
				if(starValue1["purchase_car_1"] != null)
				{
					// Only the exact text 0 makes the car unpurchasable; any other value makes it
					// purchasable, and a missing key leaves the flag as it was.
					if(starValue1["purchase_car_1"].ToString()=="0"){
						GameConstants.isPinkLamborghiniPurchasable = false;
					}else{
						GameConstants.isPinkLamborghiniPurchasable = true;
					}
				}
			}

			if(result1 != null) 
			{
				if(starValue1["purchase_car_2"] != null)
				{
					if(starValue1["purchase_car_2"].ToString()=="0"){
						GameConstants.isPorschePurchasable = false;
					}else{
						GameConstants.isPorschePurchasable = true;
					}
				}
			}

			if(result1 != null) 
			{
				if(starValue1["purchase_car_1"] != null)
				{
					if(starValue1["purchase_car_1"].ToString()=="0"){
						GameConstants.isMiniTruckPurchasable = false;
					}else{
						GameConstants.isMiniTruckPurchasable = true;
					}
				}
			}
			if(result1 != null) 
			{
				if(starValue1["feedback_text"] != null)
				{
					// A missing feedback_text keeps the previous feedback_string, which is still
					// copied to feedbackstring.
					GameConstants.feedback_string = starValue1["feedback_text"].ToString();
				}
			}
			GameConstants.feedbackstring = GameConstants.feedback_string;

			// The images download one at a time, and each yield waits for the previous download to
			// finish before the next one starts.
			wwwUrl = new WWW(promo1["image_url"].ToString());
			yield return wwwUrl;

			promoURL1 = new WWW (one1["image_url"].ToString ());
			clickURL1 = one1 ["click_url"].ToString ();
			promoCampaign1 = one1 ["campaign"].ToString ();
			yield return promoURL1;
			// Takes the texture from the finished request and keeps it in a static field for other
			// scripts.
			promoTex1 = promoURL1.texture;

			promoURL2 = new WWW (two1["image_url"].ToString ());
			clickURL2 = two1 ["click_url"].ToString ();
			promoCampaign2 = two1 ["campaign"].ToString ();
			yield return promoURL2;
			promoTex2 = promoURL2.texture;

			promoURL3 = new WWW (three1["image_url"].ToString ());
			clickURL3 = three1 ["click_url"].ToString ();
			promoCampaign3 = three1 ["campaign"].ToString ();
			yield return promoURL3;
			promoTex3 = promoURL3.texture;

			/////banners
			bannerPromo = new WWW (bannerFour1["image_url"].ToString ());
			bannerPromoClickURL = bannerFour1 ["click_url"].ToString ();
			bannerPromoCampaign = bannerFour1 ["campaign"].ToString ();
			yield return bannerPromo;
			bannerTex = bannerPromo.texture;

			// Set only after all five downloads; the in-game promo's campaign and clickURL are
			// stored just after it.
			bUrlLoad = true;
			campaign = promo1["campaign"].ToString();
			clickURL = promo1["click_url"].ToString();

			// The keys time_level_1 to time_level_10 are parsed into Temp slots 0 to 9 and copied
			// to timer_level_1 to timer_level_10. Because they come after the image downloads,
			// they are not set until those finish.
			if (result1 != null) {
				if (starValue1 ["time_level_1"] != null) {
					int.TryParse (starValue1 ["time_level_1"].ToString ().Trim (), out Temp [0]);
				}
			}
			GameConstants.timer_level_1 = Temp [0];

			if (result1 != null) {
				if (starValue1 ["time_level_2"] != null) {
					int.TryParse (starValue1 ["time_level_2"].ToString ().Trim (), out Temp [1]);
				}
			}
			GameConstants.timer_level_2 = Temp [1];

			if (result1 != null) {
				if (starValue1 ["time_level_3"] != null) {
					int.TryParse (starValue1 ["time_level_3"].ToString ().Trim (), out Temp [2]);
				}
			}
			GameConstants.timer_level_3 = Temp [2];

			if (result1 != null) {
				if (starValue1 ["time_level_4"] != null) {
					int.TryParse (starValue1 ["time_level_4"].ToString ().Trim (), out Temp [3]);
				}
			}
			GameConstants.timer_level_4 = Temp [3];

			if (result1 != null) {
				if (starValue1 ["time_level_5"] != null) {
					int.TryParse (starValue1 ["time_level_5"].ToString ().Trim (), out Temp [4]);
				}
			}
			GameConstants.timer_level_5 = Temp [4];


			if (result1 != null) {
				if (starValue1 ["time_level_6"] != null) {
					int.TryParse (starValue1 ["time_level_6"].ToString ().Trim (), out Temp [5]);
				}
			}
			GameConstants.timer_level_6 = Temp [5];


			if (result1 != null) {
				if (starValue1 ["time_level_7"] != null) {
					int.TryParse (starValue1 ["time_level_7"].ToString ().Trim (), out Temp [6]);
				}
			}
			GameConstants.timer_level_7 = Temp [6];


			if (result1 != null) {
				if (starValue1 ["time_level_8"] != null) {
					int.TryParse (starValue1 ["time_level_8"].ToString ().Trim (), out Temp [7]);
				}
			}
			GameConstants.timer_level_8 = Temp [7];


			if (result1 != null) {
				if (starValue1 ["time_level_9"] != null) {
					int.TryParse (starValue1 ["time_level_9"].ToString ().Trim (), out Temp [8]);
				}
			}
			GameConstants.timer_level_9 = Temp [8];


			if (result1 != null) {
				if (starValue1 ["time_level_10"] != null) {
					int.TryParse (starValue1 ["time_level_10"].ToString ().Trim (), out Temp [9]);
				}
			}
			GameConstants.timer_level_10 = Temp [9];

			//Ad Banner
			if (result1 != null) {
				// int.Parse throws on a non-numeric banner_on, ending the coroutine; this code
				// only ever sets bannerOn to true, never back to false.
				if (starValue1 ["banner_on"] != null && int.Parse (starValue1 ["banner_on"].ToString ()) == 1) {
					GameConstants.bannerOn = true;
				}
			}
		}
	}
	/// <summary>
	/// Scratch storage for the ten level timers; because it is public and static, its values
	/// outlive this instance.
	/// </summary>
	public static int[] Temp = new int[10];

	/// <summary>
	/// Unity calls this after each scene load with the scene's build index. Scene 0 is skipped, and
	/// refreshes wait until gamesPlayed reaches InterstitFreq.
	/// </summary>
	IEnumerator OnLevelWasLoaded(int level){
		if( level != 0 && GameConstants.gamesPlayed >= GameConstants.InterstitFreq)
		{
			WWW req = new WWW (url);
			yield return req;
			
			if (req.error == null) 
			{
				Hashtable reqData = (Hashtable) MiniJSON.jsonDecode(req.text);
				Hashtable result = reqData ["result"] as Hashtable; 
				Hashtable promo1 = result["ingame_promo"] as Hashtable;
				Hashtable starValue = result["extras"] as Hashtable; 
				Hashtable promos = result["more_games"] as Hashtable;
				Hashtable one = promos["one"] as Hashtable;
				Hashtable two = promos["two"] as Hashtable;
				
				print(one["campaign"].ToString());
				print(two["campaign"].ToString());
				
				campaign = promo1["campaign"].ToString();
				if(campaign == oldCampaign)
					yield return null;
				
				// Only the in-game promo and the first two more-games entries are refreshed;
				// promoTex1 to promoTex3 and the banner keep their startup values.
				wwwUrl = new WWW(promo1["image_url"].ToString());
				yield return wwwUrl;
				
				promoURL1 = new WWW (one["image_url"].ToString ());
				clickURL1 = one ["click_url"].ToString ();
				promoCampaign1 = one ["campaign"].ToString ();
				yield return promoURL1;
				
				promoURL2 = new WWW (two["image_url"].ToString ());
				clickURL2 = two ["click_url"].ToString ();
				promoCampaign2 = two ["campaign"].ToString ();
				yield return promoURL2;
				
				campaign = promo1["campaign"].ToString();
				print(campaign);
				clickURL = promo1["click_url"].ToString();
				
				//Interstitial frequency
				if(result != null) 
				{
					if(result["interstitial_freq "] != null)
					{
						int.TryParse(result["interstitial_freq "].ToString().Trim() , out GameConstants.InterstitFreq);
					}
				}
				
				// Requests the in-game promo image a second time; oldCampaign is updated before
				// the wait, so the next scene load compares against this campaign.
				wwwUrl = new WWW(promo1["image_url"].ToString());
				oldCampaign = campaign;
				yield return wwwUrl;
				bUrlLoad = true;
				clickURL = promo1["click_url"].ToString();
			}
		}
	}
}
