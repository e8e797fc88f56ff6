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
}
