/*
 * Runs a first launch in scene 0: a refused permission leaves the request on screen, while a
 * granted one leads to scene 1's main menu after a 1.5-second wait.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest {
	[Fact]
	public void FirstLaunchAsksAndGrantLoadsTheGame() {
		session.Load(0);
		Assert.True(GameObject.Find("PermissionRequest").activeSelf);
		Do("tap AllowButton", "send NoodlePermissionGranter permissionRequestCallbackInternal false");
		Assert.True(GameObject.Find("PermissionRequest").activeSelf);
		Do("tap AllowButton", "send NoodlePermissionGranter permissionRequestCallbackInternal true", "wait 1.5");
		Assert.Equal(1, Host.sceneIndex);
		Assert.Equal(PopupType.MainMenu, Game.GetMenuController().GetPopup().type);
	}
}
