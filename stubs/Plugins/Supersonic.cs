// Stand-in for the Supersonic (ironSource) rewarded-video SDK: no video is available unless a test calls
// Supersonic.SetVideoAvailableForTest(true); showing an available video rewards and closes it at once.
using System;
using UnityEngine;

public class Supersonic
{
	public static readonly SupersonicAgent Agent = new SupersonicAgent();

	// Stand-in only.
	public static bool VideoAvailable;
	public static void SetVideoAvailableForTest(bool available)
	{
		VideoAvailable = available;
		SupersonicEvents.AvailabilityChanged(available);
	}
	public static void ResetForTest()
	{
		VideoAvailable = false;
		Agent.Started = false; Agent.AppKey = null; Agent.UserId = null; Agent.VideosShown = 0; Agent.ShowRequests = 0;
		SupersonicEvents.ResetForTest();
	}
}

public class SupersonicAgent
{
	// Stand-in only: what the game asked for.
	public bool Started;
	public string AppKey, UserId;
	public int ShowRequests, VideosShown;

	public void start() { Started = true; }

	public void initRewardedVideo(string appKey, string userId)
	{
		AppKey = appKey; UserId = userId;
		Debug.Log("[Supersonic] initRewardedVideo " + appKey);
		SupersonicEvents.InitSuccess();
	}

	public bool isRewardedVideoAvailable() { return Supersonic.VideoAvailable; }

	public void showRewardedVideo() { showRewardedVideo("DefaultRewardedVideo"); }

	public void showRewardedVideo(string placementName)
	{
		ShowRequests++;
		Debug.Log("[Supersonic] showRewardedVideo " + placementName + (Supersonic.VideoAvailable ? "" : " (none available)"));
		if (!Supersonic.VideoAvailable) return;
		VideosShown++;
		SupersonicEvents.Played(new SupersonicPlacement(placementName, "Revive", 1));
	}

	public void onResume() { }
	public void onPause() { }
}

public class SupersonicPlacement
{
	readonly string placementName, rewardName;
	readonly int rewardAmount;
	public SupersonicPlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName; this.rewardName = rewardName; this.rewardAmount = rewardAmount;
	}
	public string getPlacementName() { return placementName; }
	public string getRewardName() { return rewardName; }
	public int getRewardAmount() { return rewardAmount; }
}

public static class SupersonicEvents
{
	public static event Action onRewardedVideoInitSuccessEvent;
	public static event Action<bool> onVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	internal static void InitSuccess() { if (onRewardedVideoInitSuccessEvent != null) onRewardedVideoInitSuccessEvent(); }
	internal static void AvailabilityChanged(bool a) { if (onVideoAvailabilityChangedEvent != null) onVideoAvailabilityChangedEvent(a); }

	internal static void Played(SupersonicPlacement p)
	{
		if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
		if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(p);
		if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
	}

	internal static void ResetForTest()
	{
		onRewardedVideoInitSuccessEvent = null; onVideoAvailabilityChangedEvent = null; onRewardedVideoAdOpenedEvent = null;
		onRewardedVideoAdRewardedEvent = null; onRewardedVideoAdClosedEvent = null;
	}
}
