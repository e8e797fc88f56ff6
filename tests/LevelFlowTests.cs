// Level flow jobs (J10-J15): loading, level start, pause menu, save and load, death, level done.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest {
	const int LEVEL1_SCENE = 3;

	static LevelManager Level() { return UnityEngine.Object.FindObjectOfType<LevelManager>(); }

	// The player's own path from one level to another: the loading layer, scene 1, the level.
	static void Load(Player player, int levelID) {
		player.StartCoroutine(player.LoadLevel(levelID));
		Run(3f);
	}

	[Fact]
	public void J10_Loading() {
		Player player = StartLevel(1);
		player.StartCoroutine(player.LoadLevel(2));
		Run(0.1f);
		LoadingLayer layer = UnityEngine.Object.FindObjectOfType<LoadingLayer>();
		Assert.Equal("Loading...", layer.loadingText.text);
		// The first load showed tip 0; this one shows the next.
		const string tip = "You can find coins and knives by searching bodies of defeated enemies";
		Assert.Equal(tip, layer.tipText.text);
		Run(1f);
		Assert.Equal(Scenes.LOADING, Application.loadedLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("SA_LastLoadingLevel"));
		Assert.Equal("Loading...", TextOf("LoadingText"));
		Assert.Equal(tip, TextOf("TipText"));
		Run(0.5f);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(2, Level().levelID);

		// Paused while a guard's menu slows time, the finger lifted in the pause menu: the load and the next level run at normal speed.
		player.playerMenu.useQuestionImage_BACK();
		((LevelManager_level2)Level()).SkipRotateTip();
		ActiveObject guard = Get<ActiveObject>("prisonGuard");
		Input.mousePosition = Camera.main.WorldToScreenPoint(guard.transform.position);
		guard.SendMessage("OnMouseDown");
		Engine.Step();
		Assert.True(Time.timeScale < 1f);
		player.PauseMenu_Button();
		guard.SendMessage("OnMouseUp");
		Load(player, 1);
		Assert.Equal(LEVEL1_SCENE, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		NoScriptErrors();
	}

	[Fact]
	public void J11_LevelStart() {
		Player player = StartLevel(1);
		player.transform.position = new Vector3(5f, 0f, 5f);
		player.playerStats.MakeDamage(20f);
		Soomla.Store.StoreInventory.GiveItem("chapter_1", 1);
		Load(player, 6);
		LevelManager level = Level();
		Assert.Equal(8, Application.loadedLevel);
		Assert.Same(level, player.levelManager);
		Assert.Equal(GameObject.FindGameObjectWithTag("PlayerSpawnPoint").transform.position, player.transform.position);
		Assert.Equal(player.playerStats.health_Max, player.playerStats.health_Current);
		// Objectives and inventory are built into the journal and inventory windows and translated.
		Assert.Same(player.playerMenu._tQuest_Container, level.objectives.transform.parent);
		Assert.Equal("Find your way out of the cellar", level.objectives.objectives[0].objectiveText.text);
		Assert.Same(player.playerMenu._tInventory_Container, level.inventory.transform.parent);
		Assert.True(PlayerPrefsElite.VerifyInt("SA_levelLastExp_6") && PlayerPrefsElite.VerifyInt("SA_levelLastAdExp_6"));
		// Above level 1 the bonus is offered first, the game paused; the first quest follows once it is declined.
		Assert.True(player.playerMenu.windowQuestionImage.activeSelf);
		Assert.Equal("Bonus", player.playerMenu.questionImageTitle.text);
		Assert.Equal(0f, Time.timeScale);
		player.playerMenu.useQuestionImage_BACK();
		Assert.Equal(1f, Time.timeScale);
		Run(1.1f);
		Assert.Equal("Find your way out of the cellar", player.playerInterface.messageText.text);
		Assert.True(player.playerInterface.messageText_GO.activeSelf);
		NoScriptErrors();
	}

	// A chapter-2 level goes back to the menu unless the purchase is verified.
	[Fact]
	public void J11_ChapterTwoNeedsVerifiedPurchase() {
		StartLevel(4, buyChapter2: false);
		Run(3f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		// A bought flag written behind PlayerPrefsElite's back does not open it either.
		PlayerPrefs.SetInt("SA_boughtPacks_1", 1);
		menu.levelToLoad = 4;
		menu.StartLevel();
		Run(4f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		// Level 4's intro switched the hero's camera off before the refusal; the next level starts with it on.
		menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		menu.levelToLoad = 1;
		menu.StartLevel();
		Run(3f);
		Assert.True(menu.player.mainCamera.enabled);
	}

	// A level's best experience changed behind PlayerPrefsElite's back: the anti-cheat counts a try and goes to the menu.
	[Fact]
	public void J11_TamperedLevelExperienceSendsToMenu() {
		Player player = StartLevel(1);
		PlayerPrefs.SetInt("SA_levelLastExp_1", 130);
		player.RestartLevel();
		Run(3f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_verifyAntyCheat_Try"));
	}

	[Fact]
	public void J12_PauseMenu() {
		Player player = StartLevel(1);
		PlayerMenu menu = player.playerMenu;
		player.PauseMenu_Button();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(menu.windowMain.activeSelf);
		Assert.Equal("Resume", menu.resumeText.text);
		Assert.True(menu.skipTutorialButton.activeSelf);
		player.PauseMenu_Button();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(menu.windowMain.activeSelf);

		// The player's windows pause the game and replace each other.
		menu.OpenWindow_Character();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Health: 100/100", menu.character_statsHealth_Title.text);
		menu.OpenWindow_Quest();
		menu.OpenWindow_Inventory();
		menu.OpenWindow_Skills();
		Assert.True(menu.windowSkills.activeSelf);
		Assert.False(menu.windowCharacter.activeSelf || menu.windowQuest.activeSelf || menu.windowInventory.activeSelf);

		// Back to the pause menu; options: language, gyroscope, volumes kept on Back.
		player.PauseMenu_Button();
		player.PauseMenu_Button();
		menu.StartOptions();
		menu.SelectLanguage(Translator.LANGUAGE_ID_POLISH);
		Assert.Equal("Wznów", menu.resumeText.text);
		menu.ChangeGyroscope(true);
		Assert.Equal("Wyłączony", menu.gyroscopeValue.text);
		menu.soundSlider.value = 0.2f;
		menu.BackFromOptions();
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SA_SoundValue"));
		Assert.True(menu.windowMain.activeSelf);

		// Skip tutorial, then the first quest shows.
		menu.SkipTutorial();
		menu.useQuestion_OK();
		Assert.False(player.isTutorialEnabled);
		Assert.Equal(1f, Time.timeScale);
		Run(1.1f);
		Assert.Equal("Odnajdź skarb ukryty w komnacie bólu", player.playerInterface.messageText.text);

		// Restart the level, then quit.
		LevelManager level = Level();
		player.PauseMenu_Button();
		menu.RestartLevelFromMenu();
		menu.useQuestion_OK();
		Run(3f);
		Assert.NotSame(level, Level());
		Assert.Equal(LEVEL1_SCENE, Application.loadedLevel);
		player.PauseMenu_Button();
		menu.QuitGame();
		menu.useQuestion_OK();
		Assert.True(Application.quitting);
		NoScriptErrors();
	}

	// Level 1 played up to its checkpoint: the standing guard assassinated, the chest opened, the bridge lever pulled and a
	// dagger picked up before it, then the checkpoint crossed on the way south-west (it saves). Returns where the hero crossed it.
	static Vector3 PlayToCheckpoint(Player player) {
		Get<ActiveObject_enemy>("guard1").UseAttack();
		Assert.True(RunUntil(() => { PlayWell(); return player.currentAttackGame == null; }, 5f));
		Tap(Get<ActiveObject>("chest"));
		Arrive(player);
		Tap(Get<ActiveObject>("lever"));
		Arrive(player);
		Walk(Ground("expDagger0"));
		Arrive(player);
		Walk(Ground("checkpoint") + new Vector3(-1f, 0f, 0f));
		RunUntil(() => GameObject.Find("checkpoint") == null);
		return player.transform.position;
	}

	// The saved objects' state on a loaded level: the guard killed, the chest used, the bridge's block in place and its
	// platforms shown, the dagger gone.
	static void SavedObjectsKept() {
		Assert.Null(GameObject.Find("guard1"));
		Assert.NotNull(GameObject.Find("guard0"));
		Assert.False(Get<ActiveObject_usable>("chest").isActive);
		ActiveObject_usableBridge lever = Get<ActiveObject_usableBridge>("lever");
		Assert.Equal(lever.targetMoveObject.position, lever.moveObject.transform.position);
		Assert.True(lever.platforms.activeSelf);
		Assert.Null(GameObject.Find("expDagger0"));
		Assert.NotNull(GameObject.Find("expDagger1"));
	}

	string SaveFile(string name) { return Path.Combine(dataDir, name); }

	// The pause menu's way back to the menu, which saves.
	static MainMenu BackToMenu(Player player) {
		player.PauseMenu_Button();
		player.playerMenu.BackToMainMenu();
		player.playerMenu.useQuestion_OK();
		Run(4f);
		return UnityEngine.Object.FindObjectOfType<MainMenu>();
	}

	static void SaveAndContinue(Player player) {
		BackToMenu(player).ContinueGame();
		Run(3f);
	}

	[Fact]
	public void J13_SaveAndLoad() {
		Player player = StartLevel1();
		PlayToCheckpoint(player);
		Assert.True(File.Exists(SaveFile("sa_checkpoint.txt")));
		// After the checkpoint: the key taken and the first door opened (its puzzle skipped).
		Tap(Get<ActiveObject>("keyChest"));
		Arrive(player);
		Tap(Get<ActiveObject>("door"));
		Arrive(player);
		UnityEngine.Object.FindObjectOfType<MiniGame_core>().SkipGame();
		Run(3f);
		Vector3 playerAt = player.transform.position;
		int experience = player.levelManager.currentExperience;

		// Back to the menu (saves), then Continue: the hero where he stood, his experience and the objects' state restored.
		MainMenu menu = BackToMenu(player);
		Assert.True(File.Exists(SaveFile("sa_autosave.txt")));
		Assert.True(menu.continueObject.activeSelf);
		menu.ContinueGame();
		Run(3f);
		Assert.Equal(LEVEL1_SCENE, Application.loadedLevel);
		Assert.True(Level().usedSavePoint);
		Assert.Equal(0f, Vector3.Distance(playerAt, player.transform.position), 2);
		Assert.Equal(experience, player.levelManager.currentExperience);
		SavedObjectsKept();
		Assert.Null(GameObject.Find("door"));
		Assert.True(GameObject.Find("doorOpened").activeSelf);
		Assert.True(Get<ActiveObject_doorKey>("keyDoor").foundKey);
		// A loaded save skips level 1's tutorial: the first quest shows.
		Assert.Null(UnityEngine.Object.FindObjectOfType<Tutorial>());
		Assert.False(player.isTutorialEnabled);
		Run(1.1f);
		Assert.Equal("Find the treasure hidden in the chamber of pain", player.playerInterface.messageText.text);
		NoScriptErrors();
	}

	// Level 2: two notes read and the safe opened; after Continue the notes are in the inventory and the safe stays open.
	[Fact]
	public void J13_SaveAndLoad_Level2NotesAndSafe() {
		Player player = StartPlaying(2);
		Run(2.5f);
		foreach (string note in new[] { "note3", "note2" }) {
			Tap(Get<ActiveObject>(note));
			Arrive(player);
			player.playerMenu.ResumeGame();
		}
		Tap(Get<ActiveObject>("safe"));
		Arrive(player);
		UnityEngine.Object.FindObjectOfType<MiniGame_core>().SkipGame();
		Run(3f);
		SaveAndContinue(player);
		Assert.True(Level().objectives.objectives[2].isDone);
		Tap(Get<ActiveObject>("note1"));
		Arrive(player);
		InventoryContainer_level2 notes = (InventoryContainer_level2)Level().inventory;
		Assert.True(notes.gameObject.activeInHierarchy);
		Assert.Equal(new[] { false, true, true, true }, Array.ConvertAll(notes.notesObjects, n => n.activeSelf));
		player.playerMenu.ResumeGame();
		Tap(Get<ActiveObject>("safe"));
		Arrive(player);
		Assert.Null(UnityEngine.Object.FindObjectOfType<MiniGame_core>());
		NoScriptErrors();
	}

	// Level 3: a save after the king's fight began leaves his trigger out, so after Continue it does not start the fight again.
	[Fact]
	public void J13_SaveAndLoad_Level3BossTrigger() {
		Player player = StartLevel(3);
		player.playerMenu.useQuestionImage_BACK();
		Vector3 trigger = GameObject.Find("Level3_bossTrigger").transform.position;
		player.playerActions.MoveCharacter(trigger);
		Run(3f);
		player.currentAttackGame.hitEnemy(0, 1000f, false);	// the blow that ends the fight (J32 plays it)
		Run(3f);
		SaveAndContinue(player);
		Assert.Null(GameObject.Find("Level3_bossTrigger"));
		player.playerActions.MoveCharacter(trigger + new Vector3(0f, 0f, -2f));
		Run(2f);
		player.playerActions.MoveCharacter(trigger);
		Run(2f);
		Assert.Null(player.currentAttackGame);
		NoScriptErrors();
	}

	// Level 4: the commander, once summoned, back where he stood and the kills counted; a villager who told the truth stays answered.
	[Fact]
	public void J13_SaveAndLoad_Level4SummonedAndNpc() {
		Player player = StartLevel(4);
		player.playerMenu.useQuestionImage_BACK();
		Run(9f);	// the intro
		for (int i = 0; i < 10; i++) Get<ActiveObject_enemy>("knight" + i).enemyStats.hitMe(100f);	// kills (J30/J31 give them)
		Run(1.6f);
		((LevelManager_level4)Level()).specialCanvas.CloseBoss_Tutorial();
		GameObject commander = GameObject.Find("commander");
		Vector3 stood = commander.transform.position;
		BackToMenu(player).ContinueGame();
		Assert.True(RunUntil(() => (commander = GameObject.Find("commander")) != null));	// as the level is built, before he moves
		Assert.Equal(0f, Vector3.Distance(stood, commander.transform.position), 2);
		Run(3f);
		LevelManager_level4 level = (LevelManager_level4)Level();
		Assert.True(level.usedSavePoint);
		Assert.True(level.objectives.objectives[0].isDone);
		Assert.Null(GameObject.Find("knight0"));

		// The commander killed, the second villager tells the truth (his talk game won); after the next Continue, still told.
		commander.GetComponent<ActiveObject_enemy>().enemyStats.hitMe(100f);
		Run(0.1f);
		Assert.True(RunUntil(() => player.CanMakeAction(false), 5f));
		ActiveObject_npcFinish_Level4 teller = (ActiveObject_npcFinish_Level4)level.npcs[1];
		Program.Tap(teller.gameObject);
		Run(4f);
		UnityEngine.Object.FindObjectOfType<MiniGame_core>().SkipGame();
		Assert.True(level.objectives.objectives[2].isDone);
		level.specialCanvas.CloseImage();
		SaveAndContinue(player);
		level = (LevelManager_level4)Level();
		Assert.True(level.objectives.objectives[2].isDone);
		Assert.True(((ActiveObject_npcFinish_Level4)level.npcs[1]).cedrikHouse.activeSelf);
		Assert.Null(GameObject.Find("commander"));
		NoScriptErrors();
	}

	// Level 8: Cedrik, once he told (his talk game won), after Continue tells again at once, with no game.
	[Fact]
	public void J13_SaveAndLoad_Level8Npc() {
		Player player = StartPlaying(8);
		SpecialLevelCanvas_level8 canvas = UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level8>();
		Program.Tap(canvas.cedrikNPC.gameObject);
		Run(4f);
		UnityEngine.Object.FindObjectOfType<MiniGame_core>().SkipGame();
		canvas.CloseImage();
		SaveAndContinue(player);
		canvas = UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level8>();
		Assert.False(canvas.correctWindow.activeSelf);
		Program.Tap(canvas.cedrikNPC.gameObject);
		Run(4f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<MiniGame_core>());
		Assert.True(canvas.correctWindow.activeSelf);
		Assert.StartsWith("I only wanted more gold.", canvas.correctText.text);
		NoScriptErrors();
	}

	// The autosave timer, and the pause that saves only once 60 s have passed in the level.
	[Fact]
	public void J13_AutosaveAt300sPauseSavesOnlyAfter60s() {
		Player player = StartLevel(1);
		string autosave = SaveFile("sa_autosave.txt");
		Run(30f);
		player.PauseMenu_Button();
		Assert.False(File.Exists(autosave));
		player.PauseMenu_Button();
		Run(268f);
		Assert.False(File.Exists(autosave));
		Run(1.5f);
		Assert.True(File.Exists(autosave));
		Assert.Equal(LevelManager.SAVETYPE_AUTOSAVE, PlayerPrefs.GetInt("SA_SAVETYPE"));
		LevelManager.DeleteSave(true);
		player.PauseMenu_Button();
		Assert.True(File.Exists(autosave));
	}

	[Fact]
	public void J14_Death() {
		Player player = StartLevel1();
		PlayerStats stats = player.playerStats;
		stats.AddMaxArmor(10f);	// the level bonus's armour
		Vector3 checkpointAt = PlayToCheckpoint(player);

		// Into the flame cannon: the armour burns first, then the health, to death; the death window after 1.5 s.
		Walk(Ground("flameCannon"));
		Assert.True(RunUntil(() => stats.armor_Current < 10f));
		Assert.Equal(stats.health_Max, stats.health_Current);
		Assert.True(RunUntil(() => stats.isDead, 30f));
		Assert.Equal(0f, stats.armor_Current);
		Run(1.4f);
		Assert.False(player.playerMenu.windowDeath.activeSelf);
		Run(0.2f);
		Assert.True(player.playerMenu.windowDeath.activeSelf);
		Assert.Equal("You're dead", player.playerMenu.deathTitle.text);

		// Restart: back at the checkpoint, whole, the objects as they were saved.
		player.playerMenu.windowDeath_OK();
		Run(3f);
		Assert.True(Level().usedSavePoint);
		Assert.False(stats.isDead);
		Assert.Equal(0f, Vector3.Distance(checkpointAt, player.transform.position), 0);
		Assert.Equal(10f, stats.armor_Current);
		Assert.Equal(stats.health_Max, stats.health_Current);
		SavedObjectsKept();
		NoScriptErrors();
	}

	[Fact]
	public void J15_LevelDone() {
		Player player = StartLevel(1);
		LevelManager level = Level();
		level.GainExperience(level.maxExperience, false);
		level.doneObjective(0);
		Run(0.9f);
		Assert.False(player.playerMenu.windowLevelDone.activeSelf);
		Run(0.2f);
		Assert.True(player.playerMenu.windowLevelDone.activeSelf);
		Assert.Equal("Level completed", player.playerMenu.levelDoneTitle.text);
		Content_windowLevelDone content = player.playerMenu.content_windowLevelDone;
		Run(3f);
		Assert.Equal(1f, content.rateSlider.value);
		Assert.All(content.stars, s => Assert.True(s.activeSelf));
		Assert.Equal("130", content.experienceValue.text);
		Assert.True(content.buttonNextLevel.activeSelf);
		Assert.Equal(130, PlayerPrefs.GetInt("SA_levelLastExp_1"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_levelLastExp_1"));

		// The level-up left a skill point: the question first, its Back goes on.
		player.playerMenu.levelDone_buttonFunc();
		Assert.Equal("Skill points", player.playerMenu.questionTitle.text);
		player.playerMenu.useQuestion_BACK();
		Run(3f);
		Assert.Equal(4, Application.loadedLevel);
		NoScriptErrors();
	}

	// The bonus experience taken at the experience table's last level: the level slider shows full.
	[Fact]
	public void J15_BonusAtLastLevel() {
		Player player = StartLevel(1);
		player.playerExperience.AddExperience(34000);
		LevelManager level = Level();
		level.GainExperience(level.maxExperience, false);
		level.doneObjective(0);
		Run(4f);
		Content_windowLevelDone content = player.playerMenu.content_windowLevelDone;
		Assert.True(content.buttonExtraXp.activeSelf);
		int xp = player.playerExperience.experience_Current;
		player.playerMenu.levelDone_startExtraExperience();
		player.playerMenu.useQuestion_OK();
		Run(0.5f);
		Assert.Equal(xp + level.maxExperience / 4, player.playerExperience.experience_Current);
		Assert.Equal(1f, content.levelSlider.value);
		Assert.False(content.buttonExtraXp.activeSelf);
		NoScriptErrors();
	}

	// Finishes the level from the level-done window (no experience, no skill points).
	static void FinishLevel(Player player) {
		player.levelManager.EndLevel();
		Run(1f);
		player.playerMenu.levelDone_buttonFunc();
	}

	[Fact]
	public void J15_Level3OpensEndingBookLevel8TheMenuBook() {
		Player player = StartLevel(3);
		FinishLevel(player);
		OutroScript outro = ((LevelManager_level3)player.levelManager).endingBook.GetComponent<OutroScript>();
		Assert.True(outro.gameObject.activeInHierarchy);
		Assert.StartsWith("After finishing your training", outro.outroText.text);

		player = StartLevel(8);
		FinishLevel(player);
		Run(3f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		Assert.Equal(8, menu.levelToLoad);
		Assert.True(menu.windowIntro.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_MainBookOpenLevel"));
	}
}
