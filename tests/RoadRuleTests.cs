// Road rules, crashes, losing and the revive.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadRuleTests : World {

	// the car meets a rule, as the physics would tell it, keeping the rule or breaking it
	static void Meet (string rule, bool keep = false) {
		switch (rule) {
		case "TrafficLight":
			// breaking the light means passing its detector first; keeping it touches the light
			// alone
			if (!keep) Host.Touch (Find<TrafficDetector> ("Detector"));
			Host.Touch (Find<TrafficDetector> ("TrafficLight"));
			break;
		case "OneWay":
			// keeping the one-way means coming in through its entry before the one-way itself
			if (keep) Host.Touch (Find<OneWay> ("OneWayEntry"));
			Host.Touch (Find<OneWay> ("OneWay"));
			break;
		case "SpeedLimit":
			UIManager.ui.Accelerator (1);
			// full throttle for 1 s stays under the limit and 2 s goes over it; the limit is
			// checked on a stay in its trigger
			Host.Wait (keep ? 1 : 2);
			Host.Touch (Find<SpeedLimits> ("SpeedLimit"), "OnTriggerStay");
			break;
		case "StopLine1": StopAt<StopSign1> ("StopSign1", rule, keep); break;
		case "StopLine": StopAt<StopSign> ("StopSign", rule, keep); break;
		case "Crash":
			GameObject wall = new GameObject ("Wall");
			// a crash is a collision sent straight to the car, with a fresh wall's collider as the
			// other side
			GameManager.gameManager.myCar.SendMessage ("OnCollisionEnter", new Collision (wall.AddComponent<BoxCollider> ()));
			break;
		default:
			// RestrictedArea, UTurn, WrongSide and the like are one touch of the object of that
			// name
			Host.Touch (Find<Transform> (rule));
			break;
		}
	}

	// a stop made at the sign (the car stands still inside it) hides its stop line
	static void StopAt<T> (string sign, string line, bool stop) where T : Component {
		// the line is found before the stop, since a hidden line is no longer returned by
		// FindObjectsOfType
		T stopLine = Find<T> (line);
		if (stop) {
			Host.Touch (Find<T> (sign));
			// entering the sign and then staying in it makes the stop
			Host.Touch (Find<T> (sign), "OnTriggerStay");
		}
		Host.Touch (stopLine);
	}

	static void Lose (string rule = "Crash") {
		// the car starts with 6 lives, so six broken rules or crashes take them all
		for (int i = 0; i < 6; i++) Meet (rule);
		// lets the loss be handled before the caller checks the screens
		Host.Wait (0.1f);
	}

	public static IEnumerable<object[]> Rules () {
		// each rule is met twice, without and with the combo
		foreach (string rule in new[] { "TrafficLight", "RestrictedArea", "OneWay", "UTurn", "SpeedLimit", "StopLine1", "StopLine", "Crash" }) {
			yield return new object[] { rule, false };
			yield return new object[] { rule, true };
		}
	}

	// each broken rule and each crash takes a life, none with the combo bought
	[Theory]
	[MemberData (nameof (Rules))]
	public void RoadRules_BreakingOneTakesALife (string rule, bool combo) {
		GameConstants.ComboPurchased = combo;
		GameManager gm = Play (21);
		Meet (rule);
		// currentDamage counts the lives left: 6 at the start, 5 after one loss
		Assert.Equal (combo ? 6 : 5, gm.currentDamage);
		// the third life icon is half drained by a loss, and stays full with the combo
		Assert.Equal (combo ? 1f : 0.5f, UIManager.ui.lives [2].GetComponent<Image> ().fillAmount);
	}

	// no life lost: the light passed without its detector (not red), the one-way entered by its entry,
	// the speed under the limit, a stop made at the stop sign
	[Theory]
	[InlineData ("TrafficLight")]
	[InlineData ("OneWay")]
	[InlineData ("SpeedLimit")]
	[InlineData ("StopLine1")]
	[InlineData ("StopLine")]
	public void RoadRules_KeepingOneCostsNothing (string rule) {
		GameManager gm = Play (21);
		Meet (rule, keep: true);
		Assert.Equal (6, gm.currentDamage);
	}

	// driving into the wrong side (facing forward) warns; from the right side it does not; no life either way
	[Theory]
	[InlineData (0f, 2)]
	[InlineData (-90f, 5)]
	public void WrongSide_Warns (float heading, int notificationTime) {
		GameManager gm = Play (21);
		gm.myCar.transform.eulerAngles = new Vector3 (0, heading, 0);
		Meet ("WrongSide");
		// 2 here means the warning was shown; 5 means it was not
		Assert.Equal (notificationTime, gm.notificationTime);
		Assert.Equal (6, gm.currentDamage);
	}

	[Fact]
	public void NoLivesLeft_LosesAndShowsTheLoseScreen () {
		GameManager gm = Play (21);
		for (int i = 0; i < 5; i++) Meet ("UTurn");
		// five losses still leave the level running
		Host.Wait (0.1f);
		Assert.Equal (GameManager.AllGameStates.INGAME, gm.currentGameState);
		Meet ("UTurn");
		Assert.Equal (GameManager.AllGameStates.GAMELOSE, gm.currentGameState);
		// a moment after the loss the lose screen is up and the state has moved on to OTHER
		Host.Wait (0.1f);
		LevelEnd end = UIManager.ui.GetComponent<LevelEnd> ();
		Assert.True (end.loseScreen.activeInHierarchy);
		Assert.False (end.winScreen.activeSelf || UIManager.ui.onScreenControls.activeSelf);
		Assert.Equal (GameManager.AllGameStates.OTHER, gm.currentGameState);
	}

	// a revive is offered in the editor, or online with a rewarded video; 2 s later the lose screen
	[Theory]
	[InlineData (RuntimePlatform.Android, true, NetworkReachability.ReachableViaCarrierDataNetwork, true)]
	[InlineData (RuntimePlatform.Android, false, NetworkReachability.ReachableViaCarrierDataNetwork, false)]
	[InlineData (RuntimePlatform.Android, true, NetworkReachability.NotReachable, false)]
	[InlineData (RuntimePlatform.OSXEditor, false, NetworkReachability.NotReachable, true)]
	public void Revive_OfferedThenTheLoseScreen (RuntimePlatform platform, bool video, NetworkReachability net, bool offered) {
		GameManager gm = Play (21);
		// set after Play, so only the revive choice made at the loss reads them
		Application.platform = platform;
		Application.internetReachability = net;
		Supersonic.SetVideoAvailableForTest (video);
		Lose ();
		Assert.Equal (offered, UIManager.ui.revivePanel.activeSelf);
		Assert.Equal (!offered, UIManager.ui.levelEndPanel.activeSelf);
		// just past the 2 s the revive panel stays up
		Host.Wait (2.1f);
		Assert.False (UIManager.ui.revivePanel.activeSelf);
		Assert.True (UIManager.ui.levelEndPanel.activeSelf);
		Assert.Equal (GameManager.AllGameStates.OTHER, gm.currentGameState);
		Transform screen = UIManager.ui.GetComponent<LevelEnd> ().loseScreen.transform;
		Assert.True (screen.gameObject.activeInHierarchy);
		// child 0 of the lose screen holds the title and child 3 the reason
		Assert.Equal ("CRASHED!", screen.GetChild (0).GetComponent<Text> ().text);
		Assert.Equal ("TOO MANY ACCIDENTS!", screen.GetChild (3).GetComponent<Text> ().text);
	}

	// the road-signs chapter asks to follow the rules when a broken rule lost it; any other loss crashed
	[Theory]
	[InlineData (121, "UTurn", "RETRY!", "FOLLOW THE RULES!")]
	[InlineData (121, "Crash", "CRASHED!", "TOO MANY ACCIDENTS!")]
	[InlineData (61, "UTurn", "CRASHED!", "TOO MANY ACCIDENTS!")]
	public void LoseScreen_Texts (int level, string rule, string title, string reason) {
		// (121 - 1) / 20 = 6 is the road-signs chapter; (61 - 1) / 20 = 3 is not
		Play (level);
		Lose (rule);
		Transform screen = UIManager.ui.GetComponent<LevelEnd> ().loseScreen.transform;
		Assert.Equal (title, screen.GetChild (0).GetComponent<Text> ().text);
		Assert.Equal (reason, screen.GetChild (3).GetComponent<Text> ().text);
	}

	// Next on the lose screen only when the next level is open; a loss after a retry opens it
	[Theory]
	[InlineData (0, false, false)]
	[InlineData (1, false, true)]
	[InlineData (0, true, true)]
	public void LoseScreen_NextOnlyToAnOpenLevel (int nextOpen, bool retried, bool enabled) {
		// Level12 is the level after 11; 0 keeps it closed
		PlayerPrefs.SetInt ("Level12", nextOpen);
		GameManager gm = Play (11);
		if (retried) {
			Lose ();
			UIManager.ui.levelEndPanel.transform.Find ("Retry").GetComponent<Button> ().onClick.Invoke ();
			// Retry reloads the level; wait for a new GameManager, not the old one
			Host.Until (() => GameManager.gameManager != gm && GameManager.gameManager != null);
			Host.Wait (0.1f);
			// the tap starts the car, as Play does
			Host.Tap (new Vector2 (900, 500));
		}
		Lose ();
		Assert.True (UIManager.ui.levelEndPanel.activeSelf);
		Assert.Equal (enabled, UIManager.ui.nextButton.interactable);
		// the loss after a retry stores Level12 as open
		Assert.Equal (enabled ? 1 : 0, PlayerPrefs.GetInt ("Level12"));
	}
}
