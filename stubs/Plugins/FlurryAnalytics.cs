// Stand-in for the Prime31 FlurryAnalytics plug-in (analytics): logEvent records each event in Events and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public class Event
		{
			public string name;
			public Dictionary<string, string> parameters; // a copy; empty when none were given
			public override string ToString()
			{
				var parts = new List<string>();
				foreach (var kv in parameters) parts.Add(kv.Key + "=" + kv.Value);
				return name + (parts.Count > 0 ? " {" + string.Join(", ", parts) + "}" : "");
			}
		}

		// Stand-in only: every event logged, in order.
		public static readonly List<Event> Events = new List<Event>();

		public static void logEvent(string eventName, bool isTimed = false)
		{
			logEvent(eventName, null, isTimed);
		}

		/// <summary>
		/// isTimed is ignored, so no timed event starts, unlike Flurry.
		/// </summary>
		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false)
		{
			var e = new Event { name = eventName,
				parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters) };
			Events.Add(e);
			Debug.Log("[Flurry] " + e);
		}

		// Stand-in only.
		public static void ResetForTest() { Events.Clear(); }
	}
}
