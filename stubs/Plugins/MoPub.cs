// Stand-in for the MoPub ads plug-in (banners and interstitials by ad unit id), with its MoPubManager events.
// The position is taken as System.Enum because MoPubAdPosition is declared in the game's own code (src/).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPub
{
	// Stand-in only: every call in order ("createBanner id BottomCenter", "showBanner id False", ...) and current state.
	public static readonly List<string> Calls = new List<string>();
	public static readonly Dictionary<string, bool> Banners = new Dictionary<string, bool>(); // live banner -> visible
	public static readonly Dictionary<string, string> BannerPositions = new Dictionary<string, string>();
	public static readonly HashSet<string> LoadedInterstitials = new HashSet<string>();
	public static readonly List<string> ShownInterstitials = new List<string>();

	public static void ResetForTest()
	{
		Calls.Clear(); Banners.Clear(); BannerPositions.Clear(); LoadedInterstitials.Clear(); ShownInterstitials.Clear();
		MoPubManager.ResetForTest();
	}

	static void Record(string call) { Calls.Add(call); Debug.Log("[MoPub] " + call); }

	public static void createBanner(string adUnitId, Enum position)
	{
		Record("createBanner " + adUnitId + " " + position);
		Banners[adUnitId] = true;
		BannerPositions[adUnitId] = position == null ? null : position.ToString();
		MoPubManager.AdLoaded(50f);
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
		BannerPositions.Remove(adUnitId);
	}

	// Loads at once when online, fails offline.
	public static void requestInterstitialAd(string adUnitId, string keywords = "")
	{
		Record("requestInterstitialAd " + adUnitId);
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			MoPubManager.Interstitial("failed", adUnitId);
			return;
		}
		LoadedInterstitials.Add(adUnitId);
		MoPubManager.Interstitial("loaded", adUnitId);
	}

	// Shows a loaded interstitial (which the stand-in user closes at once); does nothing if none is loaded.
	public static void showInterstitialAd(string adUnitId)
	{
		Record("showInterstitialAd " + adUnitId);
		if (!LoadedInterstitials.Remove(adUnitId)) return;
		ShownInterstitials.Add(adUnitId);
		MoPubManager.Interstitial("shown", adUnitId);
		MoPubManager.Interstitial("dismissed", adUnitId);
	}
}

public static class MoPubManager
{
	public static event Action<float> onAdLoadedEvent;
	public static event Action<string> onInterstitialLoadedEvent;
	public static event Action<string> onInterstitialFailedEvent;
	public static event Action<string> onInterstitialShownEvent;
	public static event Action<string> onInterstitialDismissedEvent;

	internal static void AdLoaded(float height) { if (onAdLoadedEvent != null) onAdLoadedEvent(height); }

	internal static void Interstitial(string what, string adUnitId)
	{
		Action<string> h = what == "loaded" ? onInterstitialLoadedEvent : what == "failed" ? onInterstitialFailedEvent
			: what == "shown" ? onInterstitialShownEvent : onInterstitialDismissedEvent;
		if (h != null) h(adUnitId);
	}

	internal static void ResetForTest()
	{
		onAdLoadedEvent = null; onInterstitialLoadedEvent = null; onInterstitialFailedEvent = null;
		onInterstitialShownEvent = null; onInterstitialDismissedEvent = null;
	}
}
