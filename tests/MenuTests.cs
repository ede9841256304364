using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : World {

	[Fact]
	public void J1_Launch_ShowsTheMenuAfterASecondWithTheSavedVolume () {
		PlayerPrefs.SetInt ("Volume", 0);
		Host.Launch ();
		Host.Wait (0.5f);
		Assert.False (MainMenu.menu.mainMenu.activeSelf);
		Host.Wait (0.7f);
		Assert.True (MainMenu.menu.mainMenu.activeSelf);
		Assert.Equal (0, AudioListener.volume);
	}
}
