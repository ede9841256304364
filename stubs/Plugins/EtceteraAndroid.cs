// Stand-in for the Prime31 Etcetera plug-in for Android (device dialogs and permissions): alerts are recorded and
// printed; a test presses their buttons with PressAlertButtonForTest / CancelAlertForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class Alert
		{
			public string title, message, positiveButton, negativeButton;
			public override string ToString() { return title + ": " + message + " [" + positiveButton + (negativeButton != null ? "|" + negativeButton : "") + "]"; }
		}

		// Stand-in only.
		public static readonly List<Alert> Alerts = new List<Alert>();
		static readonly HashSet<string> granted = new HashSet<string>();

		public static void PressAlertButtonForTest(string buttonText) { EtceteraAndroidManager.RaiseButtonClicked(buttonText); }
		public static void CancelAlertForTest() { EtceteraAndroidManager.RaiseCancelled(); }

		public static void ResetForTest()
		{
			Alerts.Clear(); granted.Clear();
			EtceteraAndroidManager.ResetForTest();
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			showAlert(title, message, positiveButton, null);
		}

		/// <summary>
		/// No dialog appears here: the alert is only recorded in Alerts and logged, and its buttons
		/// answer only through PressAlertButtonForTest or CancelAlertForTest, unlike the plug-in,
		/// which shows a native Android alert.
		/// </summary>
		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			var a = new Alert { title = title, message = message, positiveButton = positiveButton, negativeButton = negativeButton };
			Alerts.Add(a);
			Debug.Log("[Alert] " + a);
		}

		public static bool checkSelfPermission(string permission) { return granted.Contains(permission); }

		// Records the request; the stand-in user grants every permission asked for.
		public static void requestPermissions(string[] permissions, int requestCode)
		{
			foreach (string p in permissions) granted.Add(p);
			Debug.Log("[Etcetera] requestPermissions " + string.Join(",", permissions) + " (granted)");
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action alertCancelledEvent;

		internal static void RaiseButtonClicked(string text) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(text); }
		internal static void RaiseCancelled() { if (alertCancelledEvent != null) alertCancelledEvent(); }
		internal static void ResetForTest() { alertButtonClickedEvent = null; alertCancelledEvent = null; }
	}
}
