// Stand-in for the Prime31 PlayGameServices plug-in (Google Play sign-in and achievements): signed out until a
// test calls SignInForTest; authenticate only records the attempt; achievements are recorded.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		// Stand-in only: state the calls leave behind.
		public static bool SignedIn;
		public static int AuthenticateCalls;
		public static int ShowAchievementsCalls;
		public static readonly List<string> UnlockedAchievements = new List<string>();

		public static void SignInForTest(bool signedIn = true) { SignedIn = signedIn; }

		public static void ResetForTest()
		{
			SignedIn = false; AuthenticateCalls = 0; ShowAchievementsCalls = 0; UnlockedAchievements.Clear();
		}

		public static void authenticate()
		{
			AuthenticateCalls++;
			Debug.Log("[PlayGameServices] authenticate (stand-in: stays signed out)");
		}

		public static bool isSignedIn() { return SignedIn; }

		public static void showAchievements()
		{
			ShowAchievementsCalls++;
			Debug.Log("[PlayGameServices] showAchievements");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			// Listed again on every call, though Play Games unlocks only once.
			UnlockedAchievements.Add(achievementId);
			Debug.Log("[PlayGameServices] unlockAchievement " + achievementId);
		}
	}
}
