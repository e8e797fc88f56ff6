// Start and main menu jobs (J01-J09).
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void J01_Boot() {
		Boot();
		Engine.Step();
		Assert.Equal("Loading", TextOf("LoadingText"));
		Assert.Equal(1, PlayerPrefs.GetInt("SA_gameJustStarted", 0));
		Assert.True(SoomlaStore.Initialized);
		Assert.Equal("chapter_1", StoreInfo.GetPurchasableItemWithProductId("chapter_1").ItemId);
		Run(0.5f);
		Assert.Equal(Scenes.BOOT, Application.loadedLevel);
		Run(0.6f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		NoScriptErrors();
	}

	[Fact]
	public void J01_Boot_PolishSystemShowsPolishLoadingText() {
		Boot();
		Application.systemLanguage = SystemLanguage.Polish;
		Engine.Step();
		Assert.Equal("Wczytywanie", TextOf("LoadingText"));
	}

	// Boot to the menu and past the logo.
	MainMenu OpenMenu() {
		Boot();
		Run(4f);
		return Object.FindObjectOfType<MainMenu>();
	}

	[Fact]
	public void J02_MenuOpens() {
		Boot();
		Run(1.2f);
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		Assert.True(menu.windowLogo.activeSelf);
		Assert.False(menu.windowMain.activeSelf);
		Run(2.5f);
		Assert.False(menu.windowLogo.activeSelf);
		Assert.True(menu.windowMain.activeSelf);
		Assert.Equal("Start", menu.startText.text);
		Assert.Equal("menuMusic", DarkTonic.MasterAudio.MasterAudio.CurrentPlaylistName);
		Run(3.5f);
		Assert.True(Social.localUser.authenticated);
		Assert.False(menu.continueObject.activeSelf);
		Assert.False(menu.resetButton.activeSelf);
		Assert.False(menu.mainCharacterElements[0].elements[0].activeSelf);
		NoScriptErrors();
	}
}
