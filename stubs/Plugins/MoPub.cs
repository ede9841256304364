// Stand-in for the MoPub ads plug-in (banners and interstitials by ad unit id), with its MoPubManager events.
// The position is taken as System.Enum because MoPubAdPosition is declared in the game's own code (src/).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPub
{
	// Stand-in only: every call in order ("createBanner id BottomCenter", "showBanner id False", ...) and live banners.
	public static readonly List<string> Calls = new List<string>();
	public static readonly Dictionary<string, bool> Banners = new Dictionary<string, bool>(); // live banner -> visible

	public static void ResetForTest()
	{
		Calls.Clear(); Banners.Clear();
		MoPubManager.ResetForTest();
	}

	static void Record(string call) { Calls.Add(call); Debug.Log("[MoPub] " + call); }

	public static void createBanner(string adUnitId, Enum position)
	{
		Record("createBanner " + adUnitId + " " + position);
		Banners[adUnitId] = true;
	}

	public static void showBanner(string adUnitId, bool shouldShow)
	{
		// the game asks every frame: printed only when a banner's visibility changes
		Calls.Add("showBanner " + adUnitId + " " + shouldShow);
		if (Banners.ContainsKey(adUnitId) && Banners[adUnitId] != shouldShow) Debug.Log("[MoPub] showBanner " + adUnitId + " " + shouldShow);
		if (Banners.ContainsKey(adUnitId)) Banners[adUnitId] = shouldShow;
	}

	public static void destroyBanner(string adUnitId)
	{
		Record("destroyBanner " + adUnitId);
		Banners.Remove(adUnitId);
	}

	// Loads at once when online; offline none loads.
	public static void requestInterstitialAd(string adUnitId, string keywords = "")
	{
		Record("requestInterstitialAd " + adUnitId);
		if (Application.internetReachability != NetworkReachability.NotReachable) MoPubManager.InterstitialLoaded(adUnitId);
	}

	// The stand-in user closes the interstitial at once.
	public static void showInterstitialAd(string adUnitId)
	{
		Record("showInterstitialAd " + adUnitId);
	}
}

public static class MoPubManager
{
	public static event Action<string> onInterstitialLoadedEvent;

	internal static void InterstitialLoaded(string adUnitId) { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(adUnitId); }

	internal static void ResetForTest() { onInterstitialLoadedEvent = null; }
}
