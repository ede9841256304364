/*
 * Checks that the settings document fetched at launch sets GameConstants statics, promo-cache
 * fields and the banner, and that a missing or malformed document leaves the defaults. It also
 * checks that the document is fetched again on a level load after enough games, plus the rate-us
 * counter and GameData prefs. The numbers table pairs each document key with a getter: Expected
 * reads the keys from the document and Applied reads the getters, in the same order, so the arrays
 * compare position by position. Write copies the document to a temp folder, changes it and points
 * Scenes.SettingsUrl there; LaunchAndLoad then runs frames until bUrlLoad is set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Prime31;
using UnityEngine;
using Xunit;

public class SettingsTests : World {

	static string Document { get { return Path.Combine (Root, "stubs/settings/games/init"); } }

	// the settings document's numbers (the object "result", or its "extras") and the GameConstants each one sets
	static readonly (string key, Func<int> value)[] numbers = new (string, Func<int>)[] {
		("interstitial_freq ", () => GameConstants.InterstitFreq), ("interstitial_timer", () => GameConstants.constants.interstitialTime),
		("level_unlock", () => GameConstants.revive_1_stars), ("level_unlock_2", () => GameConstants.revive_2_stars),
		("level_unlock_3", () => GameConstants.revive_7_stars), ("level_unlock_4", () => GameConstants.revive_3_stars),
		("level_unlock_5", () => GameConstants.revive_4_stars), ("level_unlock_6", () => GameConstants.revive_5_stars),
		("level_unlock_7", () => GameConstants.revive_6_stars),
		("revive_on", () => GameConstants.isReviveOnFromBack ? 1 : 0), ("banner_on", () => GameConstants.bannerOn ? 1 : 0),
		("purchase_car_1", () => GameConstants.isPinkLamborghiniPurchasable ? 1 : 0),
		("purchase_car_2", () => GameConstants.isPorschePurchasable ? 1 : 0) }
		.Concat (Enumerable.Range (2, 10).Select (n => ("car_unlock_" + n, Static ("unlock_car_" + n))))
		.Concat (Enumerable.Range (1, 10).Select (n => ("time_level_" + n, Static ("timer_level_" + n)))).ToArray ();

	/// <summary>
	/// Reads a public static GameConstants field by reflection when the getter runs, so a wrong
	/// name fails at the assertion, not when the table is built. The ranges map car_unlock_2..11
	/// and time_level_1..10 to their fields.
	/// </summary>
	static Func<int> Static (string field) { return () => (int)typeof (GameConstants).GetField (field).GetValue (null); }

	/// <summary>
	/// Applied(2) drops the two interstitial entries, which the broken-document test checks against
	/// fixed values instead.
	/// </summary>
	static int[] Applied (int skip = 0) { return numbers.Skip (skip).Select (n => n.value ()).ToArray (); }

	static int[] Expected (JsonNode result) {
		// A key missing from result falls back to result's extras; a key in neither fails the
		// cast.
		return numbers.Select (n => (int)(result [n.key] ?? result ["extras"] [n.key])).ToArray ();
	}

	// launches and waits (in real time: the promo images are fetched) until the document is applied
	static bool LaunchAndLoad () {
		Launch ();
		// A Stopwatch bounds the wait in real time at 10 s, because the images load outside game
		// time; returning the flag lets a timeout show as false.
		Stopwatch watch = Stopwatch.StartNew ();
		while (!YoyoImageCache.bUrlLoad && watch.Elapsed.TotalSeconds < 10) EngineHost.Frame ();
		return YoyoImageCache.bUrlLoad;
	}

	// a copy of the document, changed, with its promo images read from stubs/settings/images
	readonly string dir = Directory.CreateTempSubdirectory ("settings").FullName;

	JsonNode Write (Action<JsonNode> change) {
		JsonNode doc = JsonNode.Parse (File.ReadAllText (Document));
		// Promo and more-games image URLs are pointed at local files, so loading needs no network.
		string images = "file://" + Root + "/stubs/settings/images/";
		doc ["result"] ["ingame_promo"] ["image_url"] = images + "promo.png";
		foreach (string n in new[] { "one", "two", "three", "four" }) doc ["result"] ["more_games"] [n] ["image_url"] = images + n + ".png";
		change (doc);
		// Each call overwrites the same init file in this test's temp folder, so a later Write
		// replaces the document the next fetch reads.
		File.WriteAllText (Path.Combine (dir, "init"), doc.ToJsonString ());
		Scenes.SettingsUrl = "file://" + dir + "/init";
		return doc;
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void SettingsDocument_IsApplied (bool changed) {
		JsonNode doc = JsonNode.Parse (File.ReadAllText (Document));
		if (changed) doc = Write (d => {
			foreach (var n in numbers) {
				JsonNode owner = d ["result"] [n.key] != null ? d ["result"] : d ["result"] ["extras"];
				int v = (int)owner [n.key];
				// Adds 7 to each number, except that a 1 on a key without "unlock" becomes 0, so
				// flags switch off: banner_on 1 becomes 0, while a level_unlock of 1 becomes 8.
				owner [n.key] = v == 1 && !n.key.Contains ("unlock") ? 0 : v + 7;
			}
			d ["result"] ["more_games"] ["one"] ["click_url"] = "https://example.com/changed";
		});
		Assert.True (LaunchAndLoad ());
		JsonNode result = doc ["result"];
		Assert.Equal (Expected (result), Applied ());
		Assert.Equal ((string)result ["more_games"] ["one"] ["click_url"], YoyoImageCache.clickURL1);
		Assert.Equal ((string)result ["ingame_promo"] ["campaign"], YoyoImageCache.campaign);
		Assert.Equal ((string)result ["extras"] ["feedback_text"], GameConstants.feedbackstring);
		// the level select's banner shows only as banner_on says (1 here, 0 when changed)
		Host.Wait (3);
		MainMenu.menu.TapToContinue ();
		EngineHost.Frame ();
		Assert.True (MainMenu.menu.drivingTest.activeSelf);
		Assert.Equal (!changed, MoPub.Banners ["banner-ad-unit"]);
	}

	// no document, or one that is not JSON or has no result: the defaults stay
	[Theory]
	[InlineData (null)]
	[InlineData ("{ \"result\": ")]
	[InlineData ("{}")]
	public void MissingOrBrokenDocument_LeavesTheDefaults (string text) {
		// A null row writes no file, so the URL points at a file that is absent; the defaults are
		// captured before launch and compared after.
		if (text != null) File.WriteAllText (Path.Combine (dir, "init"), text);
		Scenes.SettingsUrl = "file://" + dir + "/init";
		int[] defaults = Applied (2);
		Launch ();
		Assert.Equal (defaults, Applied (2));
		Assert.Equal (3, GameConstants.InterstitFreq);
		Assert.Equal (60, GameConstants.constants.interstitialTime);
		Assert.False (YoyoImageCache.bUrlLoad);
		// Only the absent file must produce no engine errors; malformed text may log errors but
		// still keeps the defaults.
		if (text == null) Assert.Empty (EngineHost.Errors);
	}

	// on a level load after InterstitFreq games the document is fetched again (its interstitial frequency changed to 5)
	[Theory]
	[InlineData (3, 5)]
	[InlineData (2, 3)]
	public void LevelLoad_FetchesTheDocumentAgainAfterInterstitFreqGames (int games, int freq) {
		Write (d => { });
		Assert.True (LaunchAndLoad ());
		// Only the file changes to frequency 5. With gamesPlayed 3 the level load fetches it again
		// and applies 5; with 2 it keeps the 3 loaded at launch.
		Write (d => d ["result"] ["interstitial_freq "] = 5);
		GameConstants.gamesPlayed = games;
		MainMenu.menu.OpenDrivingTest ();
		Hands.Press (MainMenu.menu.drivingTest, "Levels/Page 0/Level 1");
		Host.Until (() => GameManager.gameManager != null);
		Assert.Equal (freq, GameConstants.InterstitFreq);
	}

	[Fact]
	public void RateUs_ShowsOnlyAfterTheFirstCalls () {
		// The first three calls raise no alert; by the fifth call, the last alert is titled RATE
		// US.
		for (int call = 1; call <= 3; call++) rateuscount.ShowRateUsPopUps ();
		Assert.Empty (EtceteraAndroid.Alerts);
		rateuscount.ShowRateUsPopUps ();
		rateuscount.ShowRateUsPopUps ();
		Assert.Equal ("RATE US", EtceteraAndroid.Alerts.Last ().title);
	}

	[Fact]
	public void GameData_LoginChoicePersistsAndClearLevelDataResets () {
		GameData.shouldAttemptLogin = true;
		// The setter persists the choice as shouldAttemptLogin = 1 in prefs; ClearLevelData then
		// resets levelWon to false.
		Assert.Equal (1, PlayerPrefs.GetInt ("shouldAttemptLogin"));
		Assert.True (GameData.shouldAttemptLogin);
		GameData.shouldAttemptLogin = false;
		Assert.False (GameData.shouldAttemptLogin);
		GameData.levelWon = true;
		GameData.ClearLevelData ();
		Assert.False (GameData.levelWon);
	}
}
