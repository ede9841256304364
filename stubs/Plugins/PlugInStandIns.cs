// Stand-in only (no real counterpart): clears the recorded state and event handlers of every plug-in stand-in.
public static class PlugInStandIns
{
	public static void ResetAll()
	{
		Prime31.FlurryAnalytics.ResetForTest();
		Prime31.PlayGameServices.ResetForTest();
		Prime31.IAP.ResetForTest();
		Prime31.EtceteraAndroid.ResetForTest();
		MoPub.ResetForTest();
		Supersonic.ResetForTest();
		IT_Gesture.ResetForTest();
	}
}
