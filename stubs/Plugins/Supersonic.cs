// Stand-in for the Supersonic (ironSource) rewarded-video SDK: no video is available unless a test calls
// Supersonic.SetVideoAvailableForTest(true).
using UnityEngine;

public class Supersonic
{
	public static readonly SupersonicAgent Agent = new SupersonicAgent();

	// Stand-in only.
	public static bool VideoAvailable;
	public static void SetVideoAvailableForTest(bool available) { VideoAvailable = available; }
	public static void ResetForTest() { VideoAvailable = false; }
}

public class SupersonicAgent
{
	public void start() { Debug.Log("[Supersonic] start"); }

	public void initRewardedVideo(string appKey, string userId) { Debug.Log("[Supersonic] initRewardedVideo " + appKey); }

	public bool isRewardedVideoAvailable() { return Supersonic.VideoAvailable; }
}
