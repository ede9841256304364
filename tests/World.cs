// Test helpers: every test starts from a fresh world (engine, plug-in stand-ins and the game's static state) with
// the example's scenes registered and the settings document read from stubs/settings through file://.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public abstract class World {

	/// <summary>
	/// every writable static field of the game, snapshotted once before any test runs
	/// </summary>
	static readonly List<(FieldInfo field, object value)> initialStatics = new List<(FieldInfo, object)> ();
	public static readonly string Root = FindRoot ();

	static World () {
		foreach (Type type in typeof (GameManager).Assembly.GetTypes ().Concat (typeof (Scenes).Assembly.GetTypes ())) {
			// the statics of an open generic type cannot be read
			if (type.ContainsGenericParameters) continue;
			foreach (FieldInfo f in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// consts and readonly fields cannot be set back; arrays are copied so a test
				// writing into one cannot change the snapshot
				if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add ((f, f.GetValue (null) is Array a ? a.Clone () : f.GetValue (null)));
			}
		}
		Scenes.Register ();
	}

	protected World () {
		EngineHost.Reset ();
		EngineHost.Echo = false;
		PlugInStandIns.ResetAll ();
		// cloned again, so a restored array is never the snapshot's own
		foreach (var (field, value) in initialStatics) field.SetValue (null, value is Array a ? a.Clone () : value);
		// set after the restore, which would otherwise put back the snapshot's URL
		Scenes.SettingsUrl = "file://" + Root + "/stubs/settings/games/init";
	}

	static string FindRoot () {
		string dir = AppContext.BaseDirectory;
		while (!File.Exists (Path.Combine (dir, "DrivingTest.sln"))) dir = Path.GetDirectoryName (dir);
		return dir;
	}

	// the main menu, shown after its 1 s
	protected static MainMenu Launch () {
		Host.Launch ();
		// 1.2 s covers the menu's 1 s
		Host.Wait (1.2f);
		return MainMenu.menu;
	}

	protected static T Find<T> (string name) where T : Component {
		// active objects only; throws when no object has the name
		return UnityEngine.Object.FindObjectsOfType<T> ().First (c => c.name == name);
	}

	// level n, started from its chapter's level select as the player does, with the car rolling (INGAME)
	protected static GameManager Play (int n, bool start = true) {
		MainMenu menu = Launch ();
		string[] unlockKeys = { null, "unlockbase", "unlockCarTest", "unlockCity", "unlockRain", "unlockSnow", "unlockroadsigns" };
		// 20 levels a chapter: level 21 gives (21 - 1) / 20 = 1, unlocked by unlockbase; chapter 0
		// needs no unlock
		int chapter = (n - 1) / 20;
		if (chapter > 0) PlayerPrefs.SetInt (unlockKeys [chapter], 1);
		Action[] open = { menu.OpenDrivingTest, menu.OpenBasementParking, menu.OpencarTest, menu.opencity, menu.openRain, menu.openSnow, menu.openRoadSigns };
		open [chapter] ();
		SelectLevelButtons button = UnityEngine.Object.FindObjectsOfType<LevelSelection> ().First ().LevelSelectPanel
			.GetComponentsInChildren<SelectLevelButtons> (true).First (b => b.myButtonNumber == n);
		button.GetComponent<UnityEngine.UI.Button> ().onClick.Invoke ();
		// the level's scene is named by its number
		Host.Until (() => GameManager.gameManager != null && EngineHost.LoadedScenes.Contains (n.ToString ()));
		Host.Wait (0.1f);
		// the tap starts the car; with start false the level waits for it
		if (start) Host.Tap (new Vector2 (900, 500));
		return GameManager.gameManager;
	}

	protected static void Win () {
		foreach (MainParker spot in GameManager.gameManager.allParkings) Host.ParkAt (spot);
		Host.Wait (0.1f);
	}
}
