/*
 * Thin wrappers that pass analytics events to FlurryAnalytics, turning a flat key-value array into
 * a dictionary first.
 */
using System.Collections.Generic;
using Prime31;

// Analytics events, handed to Flurry.
public static class FlurryHelper {

	public static void LogEvent (string eventName) {
		FlurryAnalytics.logEvent (eventName, false);
	}

	public static void LogEvent (string eventName, Dictionary<string, string> parameters) {
		FlurryAnalytics.logEvent (eventName, parameters, false);
	}

	// key, value, key, value...
	public static void LogEvent (string eventName, string[] keysAndValues) {
		Dictionary<string, string> parameters = new Dictionary<string, string> ();
		// A trailing key without a value is dropped, so {"a","1","b"} gives {a:1}. A repeated key
		// makes Add throw.
		for (int i = 0; i + 1 < keysAndValues.Length; i += 2) {
			parameters.Add (keysAndValues [i], keysAndValues [i + 1]);
		}
		LogEvent (eventName, parameters);
	}
}
