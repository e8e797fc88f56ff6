// Level-specific jobs (J42-J47): the tutorial, and what levels 2, 3, 4, 5, 7 and 8 add to the common level.
using UnityEngine;
using Xunit;

public class LevelSpecificTests : GameTest {
	const int LEVEL2_NOTES = 4;	// the notes of level 2's safe code (the host's notes inventory)

	// After a level's end: the loading scene, the menu, and its book opened by the camera's clip.
	static MainMenu BackToMenuBook() {
		Run(4f);
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_MainBookOpenLevel", 0));
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		Assert.True(menu.windowIntro.activeSelf);
		return menu;
	}

	// Tap an object and give the hero time to walk there and act.
	static void TapAndWalk(ActiveObject obj) {
		Program.Tap(obj.gameObject);
		Run(4f);
	}

	// A tap on the floor walks the hero to the floor's pivot, into the level's boss trigger, which stops the game with its window.
	static void WalkIntoBossTrigger(Player p) {
		Program.Tap(GameObject.Find("Floor"));
		Assert.True(RunUntil(() => p.isPaused, 10f));
	}

	// A finger held where the board's button opens the tutorial's radial menu, then lifted on the centre slot.
	static void HoldAndRelease(Tutorial t, System.Action openRadial) {
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.SetTouches(new Touch(0, Input.mousePosition, TouchPhase.Began));
		openRadial();
		Engine.Step();
		Assert.True(t.activeButtons_Container.activeSelf);
		Assert.True(t.activeButtons[0].activeSelf);
		Input.SetTouches();
		Engine.Step();
		Assert.False(t.activeButtons_Container.activeSelf);
	}

	// Level 8 as its NPCs hold it: each talk plays a talk game.
	Player StartLevel8(out SpecialLevelCanvas_level8 canvas) {
		Player p = StartPlaying(8);
		canvas = Object.FindObjectOfType<SpecialLevelCanvas_level8>();
		return p;
	}

	// Tap the NPC, walk to him, and win his talk game.
	static void TalkTo(ActiveObject_npc npc) {
		TapAndWalk(npc);
		Object.FindObjectOfType<MiniGame_core>().SkipGame();
	}

	// Cedrik's plea, then the leader's two lines up to the final choice.
	static void DialoguesToChoice(Player p, SpecialLevelCanvas_level8 c8) {
		TalkTo(c8.cedrikNPC);
		Assert.True(c8.correctWindow.activeSelf);
		Assert.StartsWith("I only wanted more gold.", c8.correctText.text);
		Assert.True(p.isPaused);
		c8.CloseImage();
		Assert.False(c8.correctWindow.activeSelf);
		Assert.False(p.isPaused);

		TalkTo(c8.finishNPC);
		Assert.StartsWith("I bring you the traitor.", c8.correctText.text);
		c8.CloseImage();
		Assert.StartsWith("As I suspected, it was his fault all along!", c8.correctText.text);
		c8.CloseImage();
		Assert.False(c8.correctWindow.activeSelf);
		Assert.True(c8.answerWindow.activeSelf);
		Assert.Equal("Mete out justice to Cedrik", c8.answer1Text.text);
		Assert.Equal("Leave Cedrik to the villagers", c8.answer2Text.text);
	}

	[Fact]
	public void J42_Tutorial() {
		Player p = StartLevel(1);
		Tutorial t = p.levelManager.tutorial;
		Assert.True(p.isTutorialEnabled);
		Assert.Equal(0, t.actualBoard);
		Assert.True(t.boards[0].gameObject.activeSelf);
		Assert.Equal("Welcome Assassin", TextOf("tutorialText0"));
		Assert.False(t.activeButtons_Container.activeSelf);

		// The level's standing guard and trap, which the boards point at.
		ActiveObject_enemy enemy = GameObject.Find("guard1").GetComponent<ActiveObject_enemy>();
		ActiveObject_trap trap = GameObject.Find("trap").GetComponent<ActiveObject_trap>();

		// Each board in order, doing what it asks.
		for (int b = 0; b < t.boards.Length; b++) {
			Assert.Equal(b, t.actualBoard);
			Assert.True(t.boards[b].gameObject.activeSelf);
			switch (b) {
			case 2:	// the radial menu on the enemy: the hero walks to him (the tutorial hidden) and the assassination starts
				HoldAndRelease(t, ((TutorialBoard_AssassinateStart)t.boards[b]).StartAssassinate);
				Assert.False(t.tutorialObject.activeSelf);
				Assert.True(RunUntil(() => p.currentAttackGame != null));
				break;
			case 3:	// hidden while the assassination plays; its end brings the next board
				Assert.False(t.tutorialObject.activeSelf);
				Assert.True(p.currentAttackGame.isAssasinationGame);
				p.currentAttackGame.hitEnemy(0, 1000f, false);
				Run(1.5f);
				Assert.True(enemy == null);
				break;
			case 16:	// the radial menu on the trap: the hero walks to it and its disarm game opens
				HoldAndRelease(t, ((TutorialBoard_Disarm)t.boards[b]).Disarm);
				Assert.True(RunUntil(() => Object.FindObjectOfType<MiniGame_Disarm_core>() != null, 20f));	// from the guard in the north to the trap in the west
				break;
			case 17:	// hidden while the disarm game plays; its win brings the next board
				Assert.False(t.tutorialObject.activeSelf);
				Object.FindObjectOfType<MiniGame_Disarm_core>().SkipGame();
				Assert.False(trap.isActive);
				break;
			case 26:	// the radial menu on the hero opens the character window
				HoldAndRelease(t, ((TutorialBoard_Character)t.boards[b]).StartCharacter);
				Assert.True(p.playerMenu.windowCharacter.activeSelf);
				break;
			case 27: t.OpenQuestWindow(); break;
			case 28: t.OpenSkillsWindow(); break;
			case 29: t.TurnOffExtraWindows_goToNextBoard(); break;
			default: t.GoToNextBoard(); break;
			}
			if (b + 1 < t.boards.Length) Assert.False(t.boards[b].gameObject.activeSelf);
		}

		// The last board's button ends the tutorial.
		Run(0.1f);
		Assert.True(t == null);
		Assert.False(p.isTutorialEnabled);
		Assert.Null(GameObject.Find("TutorialLayer"));
		Assert.Equal(1f, Time.timeScale);
		NoScriptErrors();
	}

	[Fact]
	public void J42_Tutorial_RadialAcceptsOnlyItsSlot() {
		Player p = StartLevel(1);
		Tutorial t = p.levelManager.tutorial;
		TutorialBoard_AssassinateStart board = (TutorialBoard_AssassinateStart)t.boards[2];
		t.GoToNextBoard();
		t.GoToNextBoard();
		// The finger dragged onto another ring slot and lifted there: nothing is accepted, the board stays.
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		Input.SetTouches(new Touch(0, Input.mousePosition, TouchPhase.Began));
		board.StartAssassinate();
		Engine.Step();
		Input.mousePosition += new Vector3(0f, -200f, 0f);
		Engine.Step();
		Input.SetTouches();
		Engine.Step();
		Assert.False(t.activeButtons_Container.activeSelf);
		Assert.Equal(2, t.actualBoard);
		Assert.False(p.playerActions.isMoving);
		Assert.True(t.tutorialObject.activeSelf);
		// Lifted on the centre, its target slot: the hero goes.
		HoldAndRelease(t, board.StartAssassinate);
		Assert.True(p.playerActions.isMoving);
		NoScriptErrors();
	}

	[Fact]
	public void J42_Tutorial_SkipFromPauseMenu() {
		Player p = StartLevel(1);
		p.PauseMenu_Button();
		Assert.True(p.playerMenu.skipTutorialButton.activeSelf);
		Assert.False(p.levelManager.tutorial.tutorialObject.activeSelf);
		p.playerMenu.SkipTutorial();
		Assert.True(p.playerMenu.windowQuestion.activeSelf);
		p.playerMenu.useQuestion_OK();
		Run(0.1f);
		Assert.False(p.isTutorialEnabled);
		Assert.False(p.isPaused);
		Assert.Null(GameObject.Find("TutorialLayer"));
		Assert.Null(Object.FindObjectOfType<Tutorial>());
		NoScriptErrors();
	}

	[Fact]
	public void J43_Level2() {
		Player p = StartLevel(2);
		LevelManager_level2 lm = (LevelManager_level2)p.levelManager;
		InventoryContainer_level2 notes = (InventoryContainer_level2)lm.inventory;

		// The tip button pulses on unscaled time, even under the level's bonus offer.
		float alpha = lm.outsideImage.color.a;
		Run(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotEqual(alpha, lm.outsideImage.color.a);
		// Declining the offer resumes through the rotation hint.
		p.playerMenu.useQuestionImage_BACK();
		Assert.True(lm.RotationInfo.activeSelf);
		Assert.Equal("Use 2 fingers to rotate camera around your character", lm.RotationDesc_text.text);
		lm.SkipRotateTip();
		Run(0.1f);
		Assert.False(lm.RotationInfo.activeSelf);
		Assert.False(p.isPaused);
		Assert.True(lm.EI.activeSelf);

		// The tip opens the map page of the inventory.
		lm.ShowTip();
		Assert.True(p.playerMenu.windowInventory.activeSelf);
		Assert.True(notes.subWindows[1].activeSelf);
		p.playerMenu.ResumeGame();

		// Each note found shows its digit in place of its map piece; the last one finishes the notes' objective and ends the tip. The hero
		// walks east to each and takes it, from the northern one southwards, out of the prison guard's sight.
		for (int i = LEVEL2_NOTES - 1; i >= 0; i--) {
			Assert.False(lm.objectives.objectives[0].isDone);
			Program.Tap(GameObject.Find("note" + i));
			Assert.True(RunUntil(() => p.isPaused, 15f));
			Assert.True(notes.subWindows[2].activeSelf);
			Assert.True(notes.notesObjects[i].activeSelf);
			Assert.False(notes.mapObjects[i].activeSelf);
			Assert.Equal(notes.notesValues[i].ToString(), notes.notesTexts[i].text);
			Assert.InRange(notes.notesValues[i], 1, 9);
			p.playerMenu.ResumeGame();
			Run(0.1f);
			Assert.Equal(i > 0, lm.EI.activeSelf);
		}
		Assert.True(lm.objectives.objectives[0].isDone);

		// The boss-2 trigger on the way north warns of the fight once.
		WalkIntoBossTrigger(p);
		Assert.True(p.playerMenu.windowInfo.activeSelf);
		Assert.Equal("Combat", TextOf("infoTitle"));
		Assert.Equal("Get ready to fight the prison guard", TextOf("infoText"));
		Assert.Null(GameObject.Find("Boss2_trigger"));
		p.playerMenu.useInfo_OK();
		Assert.False(p.isPaused);
		NoScriptErrors();
	}

	[Fact]
	public void J44_Level3() {
		Player p = StartLevel(3);
		LevelManager_level3 lm = (LevelManager_level3)p.levelManager;
		p.playerMenu.useQuestionImage_BACK();

		// The hero carries his light.
		Light light = p.GetComponentInChildren<Light>();
		Assert.Equal(p.transform, light.transform.parent);
		Assert.Equal(1.5f, light.transform.localPosition.y);

		// A plain skeleton outside the king's fight, assassinated: his own death effects.
		Enemy_skeletonGrunt grunt = GameObject.Find("skeleton0").GetComponent<Enemy_skeletonGrunt>();
		grunt.UseAttack();
		Assert.True(RunUntil(() => { PlayWell(); return grunt.enemyStats.isDead; }, 5f));
		Assert.Equal("Phantom 2", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.True(RunUntil(() => p.currentAttackGame == null, 3f));

		// The crypt: the king behind the boss trigger, the exit (the last objective) shown by its trigger.
		Level3_bossTrigger bossTrigger = GameObject.Find("Level3_bossTrigger").GetComponent<Level3_bossTrigger>();
		ActiveObject_usableFinish exit = GameObject.Find("Level3_exitTrigger").GetComponent<Level3_exitTrigger>().exitObject.GetComponent<ActiveObject_usableFinish>();
		Run(0.1f);
		Assert.False(bossTrigger.doorColliderToShow.activeSelf);
		Assert.False(exit.gameObject.activeSelf);

		// Walking into the boss trigger starts the king's fight, and a second later the door closes behind.
		p.playerActions.MoveCharacter(bossTrigger.transform.position);
		Run(2f);
		Assert.False(p.currentAttackGame.isAssasinationGame);
		Run(1f);
		Assert.True(bossTrigger.closeDoor.GetComponent<Animation>().IsPlaying("close-out"));
		Assert.True(bossTrigger.doorColliderToShow.activeSelf);
		Assert.True(bossTrigger == null);
		p.currentAttackGame.hitEnemy(0, 1000f, false);	// the blow that ends the fight (J32 plays it)
		Run(3f);
		Assert.True(lm.objectives.objectives[0].isDone);

		// The exit shows only while the hero stands in its trigger.
		p.playerActions.MoveCharacter(new Vector3(0f, 0f, -3f));
		Run(4f);
		Assert.True(exit.gameObject.activeSelf);
		p.playerActions.MoveCharacter(new Vector3(0f, 0f, 1f));
		Run(3f);
		Assert.False(exit.gameObject.activeSelf);
		p.playerActions.MoveCharacter(new Vector3(0f, 0f, -3f));
		Run(3f);
		TapAndWalk(exit);
		Run(2f);
		Assert.True(p.playerMenu.windowLevelDone.activeSelf);

		// After the level, the ending book: its text, then its buttons at its clip's event.
		p.playerMenu.levelDone_buttonFunc();
		OutroScript outro = lm.endingBook.GetComponent<OutroScript>();
		Assert.True(lm.endingBook.activeSelf);
		Assert.StartsWith("After finishing your training, you are now an official members of the Shadow Assassins brotherhood.", outro.outroText.text);
		Assert.False(outro.okButton.activeSelf);
		Run(5.1f);
		Assert.True(outro.okButton.activeSelf);

		// OK returns to the menu, which opens the book on chapter 2 with level 4 chosen.
		outro.OkButton();
		Assert.Equal(LevelManager.CHAPTER1_LEVEL_MIN, PlayerPrefs.GetInt("SA_MainBookOpenLevel", 0));
		MainMenu menu = BackToMenuBook();
		Assert.Equal(LevelManager.CHAPTER1_LEVEL_MIN, menu.levelToLoad);
		Assert.Equal(2, Object.FindObjectOfType<MegaBookBuilder>().GetCurrentPage());
		NoScriptErrors();
	}

	[Fact]
	public void J45_Level4() {
		Player p = StartLevel(4);
		LevelManager_level4 lm = (LevelManager_level4)p.levelManager;
		SpecialLevelCanvas_level4 c4 = lm.specialCanvas;
		ActiveObject_npc[] villagers = lm.npcs;

		// The intro: the starting camera flies in, the hero jumps down, the camera comes back; no action meanwhile.
		Assert.False(p.mainCamera.enabled);
		Assert.True(lm.ExtraCanMakeAction());
		p.playerMenu.useQuestionImage_BACK();
		Run(5.2f);
		Assert.True(p.playerActions.isJumping);
		Run(1f);
		Assert.True(Vector3.Distance(lm.jumpPoint.targetPoint.position, p.transform.position) < 0.01f);
		Assert.False(p.mainCamera.enabled);
		Run(2.2f);
		Assert.True(p.mainCamera.enabled);
		Assert.True(p.playerInterface.mainInterfaceContainer.gameObject.activeSelf);
		Assert.False(lm.ExtraCanMakeAction());
		Assert.True(lm.startingContainer == null);

		// First dialog set: the villagers only send the hero away.
		TapAndWalk(villagers[0]);
		Assert.Contains(p.playerInterface.searchText.text, new[] { "I won't tell you anything as long as those punks are here!", "Leave! I don't want to have any trouble" });
		Assert.False(c4.correctWindow.activeSelf);

		// Ten kills: the count, then the commander is summoned and his tutorial opens.
		GameObject commander = lm.bossSummon.summoningElements[0];
		for (int i = 1; i <= 10; i++) {
			GameObject.Find("knight" + (i - 1)).GetComponent<ActiveObject_enemy>().enemyStats.hitMe(100f);	// a blow that kills (J30/J31 give it)
			Run(0.1f);
			if (i < 10) Assert.Equal(i + "/10", p.playerInterface.messageText.text);
		}
		Assert.True(lm.objectives.objectives[0].isDone);
		Assert.True(commander.activeSelf);
		Run(1.5f);
		Assert.True(c4.bossTutorial.activeSelf);
		Assert.Equal("Be careful not to press the red shields. They will deal you damage", c4.bossTutorial_text.text);
		Assert.True(p.isPaused);
		c4.CloseBoss_Tutorial();
		Assert.False(c4.bossTutorial.activeSelf);
		Assert.False(p.isPaused);

		// The commander beaten (J32 plays the fight): his objective; then the villagers talk: the first to tell finishes their objective and points the arrow to Cedrik's house.
		commander.GetComponent<Boss_04_commander>().enemyStats.hitMe(100f);
		Run(0.1f);
		Assert.True(lm.objectives.objectives[1].isDone);
		Assert.True(RunUntil(() => p.CanMakeAction(false), 5f));	// the camera back from his fight, if he reached the hero
		Assert.All(villagers, v => Assert.False(v.alreadyTalk));
		TalkTo(villagers[1]);
		Assert.True(c4.correctWindow.activeSelf);
		Assert.StartsWith("Maybe you'll be interested... I heard that this dumbo Cedrik", c4.correctText.text);
		Assert.True(lm.objectives.objectives[2].isDone);
		Assert.True(villagers[0].alreadyTalk);
		ActiveObject_npcFinish_Level4 teller = (ActiveObject_npcFinish_Level4)villagers[1];
		Assert.True(teller.cedrikHouse.activeSelf);
		Assert.True(teller.cedrikSign.activeSelf);
		c4.CloseImage();
		Assert.False(p.isPaused);
		Run(0.1f);
		ArrowObject arrow = p.GetComponentInChildren<ArrowObject>();
		Assert.True(arrow.gameObject.activeSelf);
		Vector3 toHouse = (teller.cedrikHouse.transform.position - arrow.transform.position).normalized;
		Assert.True(Vector3.Dot(arrow.transform.forward, toHouse) > 0.99f);

		// The doors' icons show over them in view; the finish door ends its objective, the teleport door moves the hero.
		ActiveObject_usableDoorFinish finish = GameObject.Find("finishDoor").GetComponent<ActiveObject_usableDoorFinish>();
		ActiveObject_usableDoorTeleport teleport = GameObject.Find("teleportDoor").GetComponent<ActiveObject_usableDoorTeleport>();
		Assert.True(finish.signObject.myGO.activeSelf);
		Assert.True(teleport.signObject.myGO.activeSelf);
		finish.signObject.UseDoors();
		Assert.True(lm.objectives.objectives[3].isDone);
		teleport.signObject.UseDoors();
		Assert.True(Vector3.Distance(teleport.targetTransform.position, p.transform.position) < 0.01f);
		Assert.False(teleport.signObject.myGO.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void J46_Levels5And7() {
		// Level 5: the boss trigger opens the boss tutorial, which pauses until closed.
		Player p = StartPlaying(5);
		SpecialLevelCanvas_level5 c5 = Object.FindObjectOfType<SpecialLevelCanvas_level5>();
		Assert.False(c5.bossTutorialLayer.activeSelf);
		WalkIntoBossTrigger(p);
		Assert.True(c5.bossTutorialLayer.activeSelf);
		Assert.Equal("In this battle beware of the colors shown on special buttons !", c5.bossTutorialText[0].text);
		Assert.True(p.isPaused);
		c5.CloseBossTutorial();
		Assert.False(c5.bossTutorialLayer.activeSelf);
		Assert.False(p.isPaused);
		Assert.Null(Object.FindObjectOfType<Boss5_trigger>());
		NoScriptErrors();

		// Level 7: Cedric's question, then his boss tutorial.
		p = StartPlaying(7);
		SpecialLevelCanvas_level7 c7 = Object.FindObjectOfType<SpecialLevelCanvas_level7>();
		WalkIntoBossTrigger(p);
		Assert.True(c7.correctWindow.activeSelf);
		Assert.Equal("What are you doing here?! Impossible! What do you want?! GUARDS!!!", c7.correctText.text);
		Assert.True(p.isPaused);
		c7.CloseImage();
		Assert.False(c7.correctWindow.activeSelf);
		Assert.True(c7.bossTutorialLayer.activeSelf);
		Assert.Equal("Stun and immobilize the enemy by pressing the right combination", c7.bossTutorialText.text);
		Assert.True(p.isPaused);
		c7.CloseBossTutorial();
		Assert.False(p.isPaused);

		// Killing Cedric unstunned opens the fail window (Boss_07_cedric); its OK restarts the level as a death does.
		PlayerPrefs.SetInt("SA_SAVETYPE", LevelManager.SAVETYPE_AUTOSAVE);
		c7.OpenFailWindow();
		Assert.True(c7.failLayer.activeSelf);
		Assert.Equal("Failure", c7.failTitle.text);
		Assert.Equal("Try not to kill Cedric", c7.failText.text);
		Assert.True(p.isPaused);
		LevelManager before = p.levelManager;
		c7.CloseFailWindow();
		Assert.Equal(0, PlayerPrefs.GetInt("SA_SAVETYPE", -1));
		Run(1.2f);
		Assert.Equal(Scenes.LOADING, Application.loadedLevel);
		Run(2f);
		Assert.Equal(7 + LevelManager.LOADING_LEVEL_OFFSET, Application.loadedLevel);
		Assert.True(p.levelManager != before && p.levelManager.levelID == 7);
		NoScriptErrors();
	}

	[Fact]
	public void J47_Level8() {
		Player p = StartLevel8(out SpecialLevelCanvas_level8 c8);
		DialoguesToChoice(p, c8);

		// Justice: the camera moves in, the hero kills Cedrik, walks out, and the level is done.
		c8.ChooseAnswer(0);
		Assert.False(c8.answerWindow.activeSelf);
		Assert.False(p.isPaused);
		Assert.True(c8.specialCamera.activeSelf);
		Run(6f);
		Assert.True(c8.cedrikAnimator.GetBool("isDead"));
		Assert.True(p.playerAchievements.LookIfDone(PlayerAchievements.AID_11_ANGEL_OF_DEATH));
		Assert.True(p.levelManager.objectives.objectives[0].isDone);
		Assert.True(p.mainCamera.enabled);
		Run(1.5f);
		Assert.True(p.playerMenu.windowLevelDone.activeSelf);

		// Level done returns to the menu's book, with level 8 chosen.
		p.playerMenu.levelDone_buttonFunc();
		MainMenu menu = BackToMenuBook();
		Assert.Equal(8, menu.levelToLoad);
		NoScriptErrors();
	}

	[Fact]
	public void J47_Level8_MercyEnding() {
		Player p = StartLevel8(out SpecialLevelCanvas_level8 c8);
		DialoguesToChoice(p, c8);
		// Leaving Cedrik to the villagers: one more line, then the hero walks out past him.
		c8.ChooseAnswer(1);
		Assert.True(c8.correctWindow.activeSelf);
		Assert.Equal("You deal with Cedrik. I won't judge him", c8.correctText.text);
		c8.CloseImage();
		Run(6f);
		Assert.True(c8.cedrikCollider.isTrigger);
		Assert.False(c8.cedrikAnimator.GetBool("isDead"));
		Assert.True(p.playerAchievements.LookIfDone(PlayerAchievements.AID_10_ANGEL_OF_MERCY));
		Assert.False(p.playerAchievements.LookIfDone(PlayerAchievements.AID_11_ANGEL_OF_DEATH));
		Assert.True(p.levelManager.objectives.objectives[0].isDone);
		NoScriptErrors();
	}
}
