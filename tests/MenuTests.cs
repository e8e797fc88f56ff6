// Start and main menu jobs (J01-J09).
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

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

	// Boot, set the stored progress the menu reads (if any), then reach the menu past the logo.
	MainMenu OpenMenu(Action progress = null, float seconds = 4f) {
		Boot();
		progress?.Invoke();
		Run(seconds);
		return Object.FindObjectOfType<MainMenu>();
	}

	// A new session on the same data folder, as when the game is launched again.
	MainMenu Restart(float seconds = 4f) {
		return OpenMenu(null, seconds);
	}

	static MegaBookBuilder Book() { return Object.FindObjectOfType<MegaBookBuilder>(); }

	static IntroLevelButton LevelButton(int levelID) {
		return Object.FindObjectsOfType<IntroLevelButton>().First(b => b.levelID == levelID);
	}

	static int Stars(int levelID) { return LevelButton(levelID).star.Count(s => s.activeSelf); }

	// Runs until the level's scene (levelID + 2) is built or the time is up.
	static void RunUntilLevel(int levelID) {
		for (int i = 0; i < 200 && Application.loadedLevel != levelID + 2; i++) Engine.Step();
		Run(0.5f);
	}

	// From the menu into a level, as the book's level buttons start it.
	static LevelManager IntoLevel(MainMenu menu, int levelID) {
		menu.levelToLoad = levelID;
		menu.StartLevel();
		RunUntilLevel(levelID);
		return Object.FindObjectOfType<LevelManager>();
	}

	// A finger held on the screen while the mouse position (the touch position the code reads) moves from fromX to toX.
	static void Swipe(float fromX, float toX) {
		Input.mousePosition = new Vector3(fromX, 300f, 0f);
		Input.SetTouches(new Touch(0, new Vector2(fromX, 300f), TouchPhase.Began));
		Engine.Step();
		Input.mousePosition = new Vector3(toX, 300f, 0f);
		Engine.Step();
		Input.SetTouches();
		Engine.Step();
	}

	// Stored experience per finished level, as the game keeps it (with the character's experience, which marks a game already played).
	static void LevelExperience(params int[] perLevel) {
		PlayerPrefsElite.SetInt("SA_player_experience", 0, 0);
		for (int i = 0; i < perLevel.Length; i++) PlayerPrefsElite.SetInt("SA_levelLastExp_" + (i + 1), perLevel[i], 0);
	}

	// A save file with the tags MainMenu reads, written as LevelManager.SaveLevel writes it.
	static void WriteSave(string file, int levelID) {
		using (ES2Writer writer = ES2Writer.Create(file)) {
			writer.Write(levelID, "levelID");
			writer.Write(0, "currentExperience");
			writer.Save();
		}
	}

	[Fact]
	public void J03_Continue() {
		MainMenu menu = OpenMenu();
		Assert.False(menu.continueObject.activeSelf);
		IntoLevel(menu, 2).SaveLevel(true);
		Assert.True(ES2.Exists("sa_checkpoint.txt"));

		menu = Restart();
		Assert.True(menu.continueObject.activeSelf);
		Assert.Equal("Continue", menu.continueText.text);
		menu.ContinueGame();
		RunUntilLevel(2);
		Assert.Equal(4, Application.loadedLevel);
		Assert.True(Object.FindObjectOfType<LevelManager>().usedSavePoint);
		NoScriptErrors();
	}

	[Fact]
	public void J03_Continue_SaveSources() {
		// SA_SAVETYPE 1 picks the autosave, 0 the checkpoint.
		MainMenu menu = OpenMenu(() => {
			WriteSave("sa_checkpoint.txt", 1);
			WriteSave("sa_autosave.txt", 2);
			PlayerPrefs.SetInt("SA_SAVETYPE", 1);
		}, 1.2f);
		menu.ContinueGame();
		Assert.Equal(2, menu.levelToLoad);
		menu = OpenMenu(() => PlayerPrefs.SetInt("SA_SAVETYPE", 0), 1.2f);
		menu.ContinueGame();
		Assert.Equal(1, menu.levelToLoad);

		// No file: a verified SA_level_saved, but not one changed behind PlayerPrefsElite's back.
		menu = OpenMenu(() => {
			ES2.Delete("sa_checkpoint.txt");
			PlayerPrefsElite.SetInt("SA_level_saved", 3, 0);
		}, 1.2f);
		Assert.True(menu.continueObject.activeSelf);
		menu.ContinueGame();
		Assert.Equal(3, menu.levelToLoad);
		menu = OpenMenu(() => PlayerPrefs.SetInt("SA_level_saved", 5), 1.2f);
		Assert.False(menu.continueObject.activeSelf);

		// A save file without its levelID tag is no save.
		menu = OpenMenu(() => {
			using (ES2Writer writer = ES2Writer.Create("sa_checkpoint.txt")) {
				writer.Write(0, "currentExperience");
				writer.Save();
			}
		}, 1.2f);
		Assert.False(menu.continueObject.activeSelf);
	}

	[Fact]
	public void J04_ChapterBook() {
		MainMenu menu = OpenMenu(() => LevelExperience(130, 150, 50));
		// The camera clip's event opens the book on chapter 2's page, as level 3 has experience; it is locked and priced.
		menu.StartIntro(1);
		Run(1.2f);
		Assert.True(menu.windowIntro.activeSelf);
		Assert.Equal(2, Book().GetCurrentPage());
		Run(1.1f);
		Assert.True(menu.chapterLocked[1].activeSelf);
		Assert.False(menu.chapterUnlocked[1].activeSelf);
		Assert.Equal("Buy for 1.08$", menu.chapterBuyText[1].text);

		// Chapter 1's page: the levels with their stars.
		menu.Book_prevPage();
		Assert.Equal(1, Book().GetCurrentPage());
		Run(1.1f);
		Assert.True(menu.chapterPrimaryObjects[0].activeSelf);
		Assert.Equal(new[] { 3, 2, 1 }, new[] { Stars(1), Stars(2), Stars(3) });

		// A swipe wider than half the screen turns forward; Next turns to the last chapter page, which hides Next.
		Swipe(1000f, 300f);
		Assert.Equal(2, Book().GetCurrentPage());
		menu.Book_nextPage_button();
		Assert.Equal(3, Book().GetCurrentPage());
		Assert.False(menu.introNextButton.activeSelf);

		// Back: the book closes and the camera returns to the main window.
		menu.BackFromIntro();
		Assert.Equal(0, Book().GetCurrentPage());
		Assert.False(menu.windowIntro.activeSelf);
		Run(1.2f);
		Assert.True(menu.windowMain.activeSelf);

		// Level 1 first turns to the story with its captions; turning past the story starts the level through the loading scene.
		menu.StartIntro(1);
		Run(1.2f);
		menu.Book_prevPage();
		Run(1.1f);
		LevelButton(1).GoToLevel();
		Assert.Equal(4, Book().GetCurrentPage());
		Assert.StartsWith("The year is 1407.", TextOf("introText"));
		menu.SkipIntro_Start();
		Assert.True(menu.windowSkipIntro.activeSelf);
		Assert.False(menu.windowIntro.activeSelf);
		menu.SkipIntro_Cancel();
		Assert.True(menu.windowIntro.activeSelf);
		for (int page = 5; page <= 9; page++) menu.Book_nextPage_button();
		Assert.Equal("And your history begins now...", TextOf("introText"));
		menu.Book_nextPage_button();
		Run(1.1f);
		Assert.Equal(Scenes.LOADING, Application.loadedLevel);
		RunUntilLevel(1);
		Assert.Equal(1, Object.FindObjectOfType<LevelManager>().levelID);
		NoScriptErrors();
	}

	[Fact]
	public void J04_ChapterBook_LockedLevelsNarrowSwipeAndChapterTwo() {
		// Level 2 stays locked without level 1's experience; a swipe of less than half the screen turns nothing.
		MainMenu menu = OpenMenu(() => PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1, 0));
		menu.StartIntro(1);
		Run(2.3f);
		Assert.Equal(1, Book().GetCurrentPage());
		IntroLevelButton level2 = LevelButton(2);
		Assert.True(level2.lockObject.activeSelf);
		Assert.False(level2.starsObject.activeSelf);
		Assert.False(level2.GetComponent<UnityEngine.UI.Button>().enabled);
		level2.GoToLevel();
		Swipe(1000f, 500f);
		Run(1.5f);
		Assert.Equal(1, Book().GetCurrentPage());
		Assert.Equal(Scenes.MENU, Application.loadedLevel);

		// A bought chapter 2 shows its levels; level 4 (open once level 3 has experience) first turns to chapter 2's story.
		menu = OpenMenu(() => LevelExperience(0, 0, 50));
		menu.StartIntro(1);
		Run(2.3f);
		Assert.True(menu.chapterUnlocked[1].activeSelf);
		Assert.False(menu.chapterLocked[1].activeSelf);
		LevelButton(4).GoToLevel();
		Assert.Equal(10, Book().GetCurrentPage());
		Assert.Equal("Your first task is to go North", TextOf("introText"));
		for (int page = 11; page <= 13; page++) menu.Book_nextPage_button();
		RunUntilLevel(4);
		Assert.Equal(4, Object.FindObjectOfType<LevelManager>().levelID);
		NoScriptErrors();
	}

	[Fact]
	public void J05_Options() {
		MainMenu menu = OpenMenu();
		menu.StartOptions();
		Assert.True(menu.windowOption.activeSelf);
		menu.OpenLanguageList();
		Assert.True(menu.selectLists[0].activeSelf);
		menu.SelectLanguage(1);
		Assert.False(menu.selectLists[0].activeSelf);
		Assert.Equal(new[] { "Rozpocznij", "Kontynuuj", "Polski", "Włączony" },
			new[] { menu.startText.text, menu.continueText.text, menu.currentLanguage.text, menu.gyroscopeValue.text });
		Assert.Equal(1, PlayerPrefs.GetInt("SA_translatorLanguage"));

		// Sliders change the live volume; Back saves them.
		menu.soundSlider.value = 0.2f;
		menu.OnChangeSound();
		menu.musicSlider.value = 0.6f;
		menu.OnChangeMusic();
		Assert.Equal(0.2f, MasterAudio.MasterVolumeLevel);
		Assert.Equal(0.3f, MasterAudio.PlaylistMasterVolume, 4);
		Assert.False(PlayerPrefs.HasKey("SA_SoundValue"));
		Input.gyro.enabled = true;
		menu.ChangeGyroscope(true);
		Assert.Equal("Wyłączony", menu.gyroscopeValue.text);
		Assert.Equal(Color.red, menu.gyroscopeColorButton.color);
		Assert.False(Input.gyro.enabled);
		menu.BackFromOptions();
		Assert.True(menu.windowMain.activeSelf);

		// The choices persist across a restart.
		menu = Restart();
		Assert.Equal("Rozpocznij", menu.startText.text);
		Assert.Equal(0.2f, menu.soundSlider.value);
		Assert.Equal(0.2f, MasterAudio.MasterVolumeLevel);
		Assert.Equal(0.3f, MasterAudio.PlaylistMasterVolume, 4);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus"));
		Assert.Equal("Wyłączony", menu.gyroscopeValue.text);

		// Restore defaults: asked, cancelled, then accepted.
		menu.StartOptions();
		menu.RestoreDefaultSettings_Start();
		Assert.True(menu.windowRestoreOptions.activeSelf);
		menu.RestoreDefaultSettings_Cancel();
		Assert.True(menu.windowOption.activeSelf);
		menu.RestoreDefaultSettings_Start();
		menu.RestoreDefaultSettings();
		Assert.True(menu.windowOption.activeSelf);
		Assert.False(menu.windowRestoreOptions.activeSelf);
		Assert.Equal(new[] { "Start", "English", "Enabled" }, new[] { menu.startText.text, menu.currentLanguage.text, menu.gyroscopeValue.text });
		Assert.Equal(Color.white, menu.gyroscopeColorButton.color);
		Assert.True(Input.gyro.enabled);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SA_SoundValue"));
		Assert.Equal(0.7f, MasterAudio.MasterVolumeLevel);
		Assert.Equal(0.15f, MasterAudio.PlaylistMasterVolume, 4);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_translatorLanguage"));
		NoScriptErrors();
	}

	[Fact]
	public void J06_ResetProgress() {
		MainMenu menu = OpenMenu(() => {
			PlayerPrefsElite.SetInt("SA_equipmentType_0", PlayerEquipment.HEALTH_ARMOR_LEVEL_1, 0);
			PlayerPrefsElite.SetInt("SA_levelLastExp_1", 100, 0);
			PlayerPrefsElite.SetInt("SA_player_experience", 400, 0);
			PlayerPrefs.SetInt("SA_helpLayer_1", 1);
			PlayerPrefs.SetInt("SA_AchievementStore_4", 2);
			PlayerPrefs.SetString("SA_CharacterName", "Hero");
			WriteSave("sa_checkpoint.txt", 1);
		});
		Assert.True(menu.resetButton.activeSelf);
		Assert.True(menu.mainCharacterElements[0].elements[0].activeSelf);
		menu.ResetProgress_Start();
		Assert.True(menu.windowResetProgress.activeSelf);
		Assert.False(menu.windowMain.activeSelf);
		menu.ResetProgress_Cancel();
		Assert.True(menu.windowMain.activeSelf);
		menu.ResetProgress_Start();
		menu.ResetProgress();
		Run(1.2f);

		MainMenu reloaded = Object.FindObjectOfType<MainMenu>();
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		Assert.NotSame(menu, reloaded);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "SA_equipmentType_0", "SA_levelLastExp_1", "SA_player_experience" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Assert.False(ES2.Exists("sa_checkpoint.txt"));
		Assert.DoesNotContain(true, new[] { "SA_helpLayer_1", "SA_AchievementStore_4", "SA_CharacterName" }.Select(PlayerPrefs.HasKey));
		Assert.False(reloaded.resetButton.activeSelf);
		Assert.False(reloaded.continueObject.activeSelf);
		Assert.False(reloaded.mainCharacterElements[0].elements[0].activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void J07_Quit() {
		MainMenu menu = OpenMenu();
		// Escape while the camera clip plays opens nothing; in the book it goes back; on the main window it asks to quit.
		menu.StartIntro(1);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(menu.windowQuit.activeSelf);
		Run(1.2f);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(menu.windowIntro.activeSelf);
		Run(1.2f);
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(menu.windowQuit.activeSelf);
		Assert.False(menu.windowMain.activeSelf);
		menu.Quit_Cancel();
		Assert.False(menu.windowQuit.activeSelf);
		Assert.True(menu.windowMain.activeSelf);
		menu.Quit_Start();
		Assert.True(menu.windowQuit.activeSelf);
		menu.Quit();
		Assert.True(Application.quitting);
		NoScriptErrors();
	}

	// Opens the book on chapter 2's page and waits for its objects.
	static void OpenChapterTwo(MainMenu menu) {
		menu.StartIntro(1);
		Run(1.2f);
		menu.Book_nextPage_button();
		Run(1.1f);
	}

	static void AssertChapterTwoLocked(MainMenu menu, bool locked) {
		Assert.Equal(locked, menu.chapterLocked[1].activeSelf);
		Assert.Equal(!locked, menu.chapterUnlocked[1].activeSelf);
		Assert.Equal(locked ? 0 : 1, PlayerPrefs.GetInt("SA_boughtPacks_1", 0));
	}

	[Fact]
	public void J08_BuyChapterTwo() {
		MainMenu menu = OpenMenu();
		OpenChapterTwo(menu);
		// The unpaid store completes nothing.
		menu.TryBuyChapter(1);
		Run(1.1f);
		AssertChapterTwoLocked(menu, true);
		Assert.Equal("Buy for 1.08$", menu.chapterBuyText[1].text);
		Assert.Equal("Sale", menu.chapterSaleText[1].text);

		// A balance given by the test raises the purchase event, which unlocks the chapter with a verified flag.
		StoreInventory.GiveItem("chapter_1", 1);
		AssertChapterTwoLocked(menu, false);
		Assert.True(PlayerPrefsElite.VerifyInt("SA_boughtPacks_1", 0));

		// Restore and refund resync to the balance.
		StoreInventory.GiveItem("chapter_1", 0);
		StoreEvents.OnRestoreTransactionsStarted();
		AssertChapterTwoLocked(menu, true);
		StoreInventory.GiveItem("chapter_1", 1);
		StoreEvents.OnRestoreTransactionsStarted();
		AssertChapterTwoLocked(menu, false);
		StoreInventory.GiveItem("chapter_1", 0);
		StoreEvents.OnMarketRefund(StoreInfo.GetPurchasableItemWithProductId("chapter_1"));
		AssertChapterTwoLocked(menu, true);
		Assert.True(PlayerPrefsElite.VerifyInt("SA_boughtPacks_1", 0));
		NoScriptErrors();
	}

	[Fact]
	public void J08_BuyChapterTwo_PlainFlagStaysLocked() {
		MainMenu menu = OpenMenu(() => PlayerPrefs.SetInt("SA_boughtPacks_1", 1));
		OpenChapterTwo(menu);
		AssertChapterTwoLocked(menu, true);
	}

	[Fact]
	public void J09_Achievements() {
		MainMenu menu = OpenMenu();
		Run(5f);
		PlayerAchievements achievements = IntoLevel(menu, 2).player.playerAchievements;
		Assert.True(Social.localUser.authenticated);
		achievements.UnlockAchievement(PlayerAchievements.AID_7_TAKLATIVE);
		Assert.True(achievements.LookIfDoneAndSend(7));
		Assert.Equal(2, PlayerPrefs.GetInt("SA_Achievement7"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_Achievement7", 0));
		AssertListed(achievements);

		// The next two launches: still sent, and the service's window still lists it.
		for (int launch = 0; launch < 2; launch++) {
			Restart();
			achievements = PlayerAchievements.getInstance();
			Assert.True(achievements.LookIfDoneAndSend(7));
			AssertListed(achievements);
		}
		NoScriptErrors();
	}

	// The achievements window (printed by the service) lists id 7 as completed.
	static void AssertListed(PlayerAchievements achievements) {
		System.IO.StringWriter window = new System.IO.StringWriter();
		System.IO.TextWriter console = Console.Out;
		Console.SetOut(window);
		achievements.OpenAchievementsWindow();
		Console.SetOut(console);
		Assert.Contains("  YOUR_ACHIEVEMENT_ID_7 100% completed", window.ToString());
	}

	[Fact]
	public void J09_Achievements_UnlockedSignedOutSentAtNextSignIn() {
		// Into the level before the menu's sign-in has finished: the unlock is only stored.
		PlayerAchievements achievements = IntoLevel(OpenMenu(), 2).player.playerAchievements;
		Assert.False(Social.localUser.authenticated);
		achievements.UnlockAchievement(PlayerAchievements.AID_3_SHADOW_ASSASSIN);
		Assert.True(achievements.LookIfDone(3));
		Assert.False(achievements.LookIfDoneAndSend(3));
		PlayerPrefs.SetInt("SA_Achievement5", 2);

		// The next launch's sign-in on the menu sends it; a state changed behind PlayerPrefsElite's back is reset.
		Restart(12f);
		achievements = PlayerAchievements.getInstance();
		Assert.True(achievements.LookIfDoneAndSend(3));
		Assert.False(achievements.LookIfDone(5));
		NoScriptErrors();
	}
}
