// World jobs (J19-J28): objects a level holds, tapped through the radial menu and left to run.
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class WorldTests : GameTest {
	// Drags on the radial menu (screen pixels): away from the edges the menu's options after the centre go up, up-left, left, down-left, down.
	static readonly Vector2 UP = new Vector2(0f, 100f), UP_LEFT = new Vector2(-100f, 100f), DOWN_LEFT = new Vector2(-100f, -100f), DOWN = new Vector2(0f, -100f);

	// The level restarted (the player's own restart), its tutorial skipped.
	static void Restart(Player p) {
		p.RestartLevel();
		Run(3f);
		SkipTutorial(p);
	}

	// Level 4 with its bonus offer declined and its intro over.
	Player Level4() {
		Player p = StartLevel(4);
		p.playerMenu.useQuestionImage_BACK();
		Run(9f);
		Assert.True(p.CanMakeAction(false));
		return p;
	}

	// Where the hero stands unseen beside the standing guard (who faces north).
	static readonly Vector3 BEHIND_GUARD1 = new Vector3(8f, 0f, 12f);

	static ActiveObject Floor() { return Get<ActiveObject>("Floor"); }

	static int Experience(Player p) { return p.levelManager.currentExperience; }

	static float Flat(Vector3 a, Vector3 b) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z)); }

	[Fact]
	public void J19_RadialMenu() {
		Player p = StartLevel1();
		PlayerInterface ui = p.playerInterface;
		ActiveObject shelf = Get<ActiveObject>("shelf");
		Walk(shelf.transform.position + new Vector3(0f, 0f, -3f));
		Arrive(p);

		// A floor tap near the left edge turns the ring: the back (search) option moves from the top to the top right.
		Input.mousePosition = new Vector3(50f, 360f, 0f);
		Floor().SendMessage("OnMouseDown");
		Assert.Equal(new[] { 5, 0, 8, 4 }, ui.activeButtons_imagesPointers[..4]);
		Assert.True(ui.activeButtons_container.gameObject.activeSelf);
		ui.ClearActiveObject();

		// An item: use in the centre, then search (up), stone, move, disarm; dragging up selects search and the hint follows.
		Input.mousePosition = Camera.main.WorldToScreenPoint(shelf.transform.position);
		shelf.SendMessage("OnMouseDown");
		int[] icons = ui.activeButtons_imagesPointers;
		Assert.Equal(new[] { 7, 8, 6, 5, 4 }, new[] { icons[0], icons[1], icons[6], icons[7], icons[8] });
		Assert.True(ui.activeButtons_images_gameObjects[7].activeSelf);
		Input.mousePosition += (Vector3)UP;
		Engine.Step();
		Assert.Equal(1, ui.activeButton_Identifier);
		Assert.Equal(p.translator.buttonWords[8], ui.activeObject_infoText.text);

		// Release: the hero walks to the shelf and searches it on arrival.
		shelf.SendMessage("OnMouseUp");
		Assert.False(ui.activeButtons_container.gameObject.activeSelf);
		Assert.True(p.playerActions.isMoving);
		Assert.Equal(shelf, ui.activeObject_lastFinish);
		Arrive(p);
		Assert.Equal(p.translator.searchWords[7], ui.searchText.text);

		// The hero's own ring: the character window in the centre.
		Tap(p);
		Assert.True(p.playerMenu.windowCharacter.activeSelf);
		p.playerMenu.ResumeGame();

		// Two fingers turning by half a radian turn the camera about the hero by the same angle.
		Vector3 before = p.mainCamera.transform.position - p.transform.position;
		Input.SetTouches(new Touch(0, new Vector2(840f, 360f), TouchPhase.Began), new Touch(1, new Vector2(640f, 360f), TouchPhase.Began));
		Engine.Step();
		Input.SetTouches(new Touch(0, new Vector2(640f + 200f * Mathf.Cos(0.5f), 360f + 200f * Mathf.Sin(0.5f)), TouchPhase.Moved), new Touch(1, new Vector2(640f, 360f), TouchPhase.Stationary));
		Engine.Step();
		Input.SetTouches();
		Engine.Step();
		Vector3 after = p.mainCamera.transform.position - p.transform.position;
		Assert.Equal(0.5f * Mathf.Rad2Deg, Vector3.Angle(new Vector3(before.x, 0f, before.z), new Vector3(after.x, 0f, after.z)), 0.1f);
		Assert.Equal(before.magnitude, after.magnitude, 2);
		Assert.False(ui.rotatingCamera);
		NoScriptErrors();
	}

	[Fact]
	public void J20_Move() {
		Player p = StartLevel1();
		PlayerStats stats = p.playerStats;
		stats.changeStamina(-20f);	// tired, as after a jump
		Vector3 target = new Vector3(2f, 0f, 5f);
		float start = stats.stamina_Current;
		Walk(target);
		Assert.True(p.playerActions.isMoving);
		Run(1f);
		float running = stats.stamina_Current - start;
		Run(3f);
		Assert.False(p.playerActions.isMoving);
		Assert.Equal(0f, Flat(p.transform.position, target), 2);
		Assert.Equal(0f, Vector3.Distance(p.transform.position + p.playerActions.cameraOffsetVector, p.mainCamera.transform.position), 2);
		// Running costs stamina: it comes back slower than while standing.
		start = stats.stamina_Current;
		Run(1f);
		Assert.True(running < (stats.stamina_Current - start) / 2f);

		// A walk into the wall to the east stops at it.
		Vector3 wall = Ground("wall");
		Walk(wall + new Vector3(2f, 0f, 0f));
		Assert.True(RunUntil(() => !p.playerActions.isMoving, 10f));
		Assert.InRange(wall.x - p.transform.position.x, 0f, 0.5f);

		// Sent after the patrolling guard, then to the floor: the end cursor stays where the floor was tapped as the guard walks on.
		Transform guard = GameObject.Find("guard0").transform, cursor = p.playerInterface._tActionStart_cursorEnd_floor;
		Tap(guard.GetComponent<ActiveObject>());
		Walk(target);
		Vector3 mark = cursor.position, guardAt = guard.position;
		Run(0.5f);
		Assert.True(Flat(guardAt, guard.position) > 0.3f);
		Assert.Equal(0f, Vector3.Distance(mark, cursor.position), 2);
		NoScriptErrors();
	}

	[Fact]
	public void J21_DoorsAndKeys() {
		Player p = StartLevel1();
		ActiveObject_doorKey door = Get<ActiveObject_doorKey>("keyDoor");
		GameObject opened = door.colliderOpened, model = door.doorObject;

		// Locked: the hero walks up, says so and no game opens.
		Tap(door);
		Arrive(p);
		Assert.Equal("I need a key", p.playerInterface.searchText.text);
		Assert.Null(Object.FindObjectOfType<MiniGame_core>());

		// The key chest gives the key; then the lock's game opens over the level, and its win opens the door with its clip, sound and experience.
		Tap(Get<ActiveObject>("keyChest"));
		Arrive(p);
		Assert.Equal("I found the key", p.playerInterface.searchText.text);
		Assert.True(door.foundKey);
		Tap(door);
		Arrive(p);
		MiniGame_core game = Object.FindObjectOfType<MiniGame_core>();
		Assert.Equal(door, game.activeObject);
		Assert.True(p.gameCamera.enabled);
		Assert.True(p.enemiesPaused);
		Assert.False(p.playerInterface.playerInterfaceContainer.gameObject.activeSelf);
		game.UseButtonSkip();	// won by an ad
		p.playerMenu.useQuestion_OK();
		Engine.Step();
		Assert.True(opened.activeSelf);
		Assert.True(model.GetComponent<Animation>().IsPlaying("open"));
		Assert.Equal("Door 1 (metal open)", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.Equal(5, Experience(p));
		Assert.True(door == null);
		Assert.False(p.gameCamera.enabled);
		Run(2f);
		Assert.True(model.GetComponent<Animation>() == null);	// removed once the clip is over
		NoScriptErrors();
	}

	[Fact]
	public void J22_Usable() {
		Player p = StartLevel1();
		ActiveObject_usable chest = Get<ActiveObject_usable>("chest");
		ActiveObject_usableBridge lever = Get<ActiveObject_usableBridge>("lever");
		GameObject platforms = lever.platforms, rubble = lever.destroyableObjects[0];
		Assert.False(platforms.activeSelf);

		// A chest: tapped, walked to and opened gives its text, sound and experience once.
		Tap(chest);
		Arrive(p);
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		Assert.Equal("Event 9", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.Equal(4, Experience(p));
		Assert.True(chest.ShinyEffect == null);
		chest.UseAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);
		Assert.Equal(4, Experience(p));

		// The bridge lever slides the block into place, then shows the platforms and clears the rubble.
		lever.UseAction();
		Run(0.5f);
		Assert.False(platforms.activeSelf);
		Run(0.7f);
		Assert.Equal(lever.targetMoveObject.position, lever.moveObject.transform.position);
		Assert.True(platforms.activeSelf);
		Assert.True(rubble == null);

		// The teleport takes the hero to the second sector.
		Get<ActiveObject_usable>("teleport").UseAction();
		Assert.Equal(GameObject.Find("teleportTarget").transform.position, p.transform.position);
		NoScriptErrors();
	}

	// A bridge lever set to go once used: the block still slides, the platforms show and the rubble clears before it goes.
	[Fact]
	public void J22_BridgeDestroyedAfter() {
		StartLevel1();
		ActiveObject_usableBridge lever = Get<ActiveObject_usableBridge>("lever");
		GameObject platforms = lever.platforms, rubble = lever.destroyableObjects[0];
		lever.destroyAfter = true;
		lever.UseAction();
		Run(1.2f);
		Assert.Equal(lever.targetMoveObject.position, lever.moveObject.transform.position);
		Assert.True(platforms.activeSelf);
		Assert.True(rubble == null);
		Run(1f);
		Assert.True(lever == null);
		NoScriptErrors();
	}

	[Fact]
	public void J22_DoorIcons() {
		Player p = Level4();
		ActiveDoors_Icon gateIcon = Get<ActiveDoors_Icon>("finishDoorIcon"), hatchIcon = Get<ActiveDoors_Icon>("teleportDoorIcon");
		Vector3 cellar = GameObject.Find("teleportTarget").transform.position;

		// A door in view shows its icon over itself.
		Engine.Step();
		Assert.True(gateIcon.gameObject.activeSelf);
		Vector3 over = p.mainCamera.WorldToScreenPoint(gateIcon.activeObject.transform.position + new Vector3(0f, 1.25f, 0f));
		Assert.Equal(0f, Vector2.Distance(over, gateIcon.transform.position), 1);

		// The gate's icon opens it and completes its objective; the hatch's takes the hero (and his camera) away, out of its view.
		gateIcon.UseDoors();
		Assert.True(p.levelManager.objectives.objectives[((ActiveObject_usableDoorFinish)gateIcon.activeObject).targetObjectiveID].isDone);
		hatchIcon.UseDoors();
		Run(0.5f);
		Assert.Equal(cellar, p.transform.position);
		Assert.False(hatchIcon.gameObject.activeSelf);
		Assert.Equal(0f, Vector3.Distance(p.transform.position + p.playerActions.cameraOffsetVector, p.mainCamera.transform.position), 2);
		NoScriptErrors();
	}

	// The level's finish: the treasure opened ends level 1 with its experience kept and level 2 open.
	[Fact]
	public void J22_FinishEndsLevel() {
		Player p = StartLevel1();
		Tap(Get<ActiveObject>("treasure"));
		Arrive(p);
		Assert.True(p.levelManager.objectives.objectives[0].isDone);
		Run(5f);
		Assert.True(p.playerMenu.windowLevelDone.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("SA_levelLastExp_1"));
		p.playerMenu.levelDone_buttonFunc();
		Run(3f);
		Assert.Equal(2, p.levelManager.levelID);
		NoScriptErrors();
	}

	[Fact]
	public void J23_Search() {
		Player p = StartLevel1();
		Action<int> host = Engine.sceneBuilder;
		Engine.sceneBuilder = n => {
			Random.seed = 1;	// the loot bag's roll as the level is built: 2 experience
			host(n);
		};
		Restart(p);
		ActiveObject shelf = Get<ActiveObject>("shelf"), loot = Get<ActiveObject>("loot");
		Walk(Ground("loot") + new Vector3(2f, 0f, -3f));
		Arrive(p);

		// The loot bag searched: its roll's experience, then it is empty.
		loot.SearchAction();
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		int gold = Experience(p);
		Assert.Equal(2, gold);
		loot.SearchAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);

		// A shelf hiding an instant purse: its experience at once, the purse gone and the shelf empty after.
		Walk(shelf.transform.position + new Vector3(0f, 0f, -3f));
		Arrive(p);
		Tap(shelf, UP);
		Arrive(p);
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		Assert.Equal(gold + 6, Experience(p));
		Assert.Equal("Coins", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.Null(shelf.searchObject);
		Assert.Empty(Object.FindObjectsOfType<Instant_Experience>());
		shelf.SearchAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);

		// A statue that looks usable only tells about itself.
		Tap(Get<ActiveObject>("statue"));
		Arrive(p);
		Assert.Equal(p.translator.searchWords[41], p.playerInterface.searchText.text);
		Assert.Equal(gold + 6, Experience(p));
		NoScriptErrors();
	}

	[Fact]
	public void J24_Jump() {
		Player p = StartLevel1();
		PlayerActions actions = p.playerActions;
		ActiveObject_hole hole = Get<ActiveObject_hole>("hole");
		Transform near = GameObject.Find("jumpNear").transform;

		// Jump (the centre option): the hero walks to the nearer edge, spends stamina and is carried across by its tween.
		Tap(hole);
		float stamina = p.playerStats.stamina_Max;
		RunUntil(() => actions.isJumping);
		Assert.Equal(0f, Flat(p.transform.position, near.position), 1);
		Assert.Equal(stamina - 20f, p.playerStats.stamina_Current, 0);
		Assert.False(actions.playerController.enabled);
		Assert.False(p.CanMakeAction(false));
		Run(1.2f);
		Assert.False(actions.isJumping);
		Assert.True(actions.playerController.enabled);
		Assert.Equal(0f, Vector3.Distance(GameObject.Find("jumpNearLanding").transform.position, p.transform.position), 1);
		Assert.True(p.CanMakeAction(false));

		// Too tired to jump back: he says so and stays.
		p.playerStats.changeStamina(15f - p.playerStats.stamina_Current);
		hole.JumpAcross();
		Assert.Equal(p.translator.systemWords[9], p.playerInterface.searchText.text);
		Assert.False(actions.isJumping);

		// The jump point gone mid-jump: the jump ends where he is and a tap on the floor walks him again.
		p.playerStats.changeStamina(p.playerStats.stamina_Max);
		hole.JumpAcross();
		Assert.True(actions.isJumping);
		Engine.Step();
		Object.Destroy(GameObject.Find("jumpFar"));
		Run(0.2f);
		Assert.False(actions.isJumping);
		Vector3 target = p.transform.position + new Vector3(0f, 0f, -2f);
		Walk(target);
		Arrive(p);
		Assert.Equal(0f, Flat(p.transform.position, target), 1);
		NoScriptErrors();
	}

	[Fact]
	public void J25_Traps() {
		Player p = StartLevel1();
		ActiveObject_trap trap = Get<ActiveObject_trap>("trap");

		// Disarm (the centre option): the hero walks up and the disarm game opens; a tap while the pointer is in the field wins it
		// and removes the trap for experience.
		Tap(trap);
		Arrive(p);
		MiniGame_Disarm_core disarm = Object.FindObjectOfType<MiniGame_Disarm_core>();
		Assert.Equal(trap, disarm.activeObject);
		Assert.True(p.gameCamera.enabled);
		Assert.True(RunUntil(() => disarm.wskaznikInField));
		disarm.TryDisarm();
		Engine.Step();
		Assert.Equal("Success", p.playerInterface.messageText.text);
		Assert.Equal(8, Experience(p));
		Assert.False(trap.isActive);
		Assert.Equal(Type_activeObject.floor, trap.typeOfObject);
		Assert.True(trap.destroyableObjects[0] == null);
		Assert.False(p.gameCamera.enabled);
		Assert.Null(Object.FindObjectOfType<MiniGame_Disarm_core>());

		// Again: walking onto the trap's plate fires it once and stops the hero.
		Restart(p);
		float life = Life(p);
		Walk(Ground("trap") + new Vector3(0f, 0f, -2f));
		Arrive(p);
		Walk(Ground("trap") + new Vector3(0f, 0f, 2f));
		Arrive(p);
		Assert.Equal(life - 10f, Life(p));
		Assert.False(p.playerActions.isMoving);
		NoScriptErrors();
	}

	// A disarm tap while the pointer is outside the field fails: the trap fires on the hero and is spent.
	[Fact]
	public void J25_DisarmMissFiresTrap() {
		Player p = StartLevel1();
		ActiveObject_trap trap = Get<ActiveObject_trap>("trap");
		float life = Life(p);
		Tap(trap);
		Arrive(p);
		MiniGame_Disarm_core disarm = Object.FindObjectOfType<MiniGame_Disarm_core>();
		Assert.True(RunUntil(() => !disarm.wskaznikInField));
		disarm.TryDisarm();
		Engine.Step();
		Assert.Equal(p.translator.systemWords[13], p.playerInterface.messageText.text);
		Assert.Equal(life - 10f, Life(p));
		Assert.Equal(0, Experience(p));
		Assert.False(trap.isActive);
		Assert.Null(Object.FindObjectOfType<MiniGame_Disarm_core>());
		NoScriptErrors();
	}

	[Fact]
	public void J25_Hazards() {
		Player p = StartLevel1();
		TrapKolce spikes = Get<TrapKolce>("spikes");
		FlameCanon cannon = Get<FlameCanon>("flameCannon");
		float life = Life(p);

		// Spikes: the hero walks onto them; at their rise they hit him once and stop him, and again at the next rise after a warning.
		Walk(Ground("spikes"));
		Assert.True(RunUntil(() => Life(p) < life));
		Assert.Equal(life - 5f, Life(p));
		Assert.False(p.playerActions.isMoving);
		Assert.True(RunUntil(() => spikes.warningObject.activeSelf));
		Assert.Equal(life - 5f, Life(p));
		Assert.True(RunUntil(() => Life(p) < life - 5f));
		Assert.Equal(life - 10f, Life(p));

		// A flame cannon: it burns the hero inside its reach while it flames, and not in between.
		Walk(Ground("flameCannon"));
		life = Life(p);
		Assert.True(RunUntil(() => Life(p) < life));
		Assert.True(cannon.lightObject.activeSelf);
		RunUntil(() => !cannon.lightObject.activeSelf);
		life = Life(p);
		Run(1f);
		Assert.Equal(life, Life(p));
		Run(1f);
		Assert.True(Life(p) < life);

		// A spear sticking out of the wall wounds the hero walking into it and stops him.
		Walk(Ground("spear") + new Vector3(-1f, 0f, 0f));
		RunUntil(() => p.transform.position.x < -11f);	// out of the flames' reach
		life = Life(p);
		Assert.True(RunUntil(() => !p.playerActions.isMoving));
		Assert.Equal(life - 7f, Life(p), 1f);
		NoScriptErrors();
	}

	// The pit: walked into, it pulls the hero down into the abyss, whose floor kills him and unlocks achievement 8, "Into the abyss".
	[Fact]
	public void J25_Abyss() {
		Player p = StartLevel1();
		Walk(Ground("pit"));
		Assert.True(RunUntil(() => p.playerStats.isDead, 15f));
		Assert.True(p.transform.position.y < -4f);
		Assert.True(p.playerAchievements.LookIfDone(8));
		Run(1.6f);
		Assert.Equal("You're dead", p.playerMenu.deathTitle.text);
		NoScriptErrors();
	}

	[Fact]
	public void J26_Throws() {
		Player p = StartLevel1();
		ActiveObject_enemy standing = Get<ActiveObject_enemy>("guard1"), patrolling = Get<ActiveObject_enemy>("guard0");
		Walk(BEHIND_GUARD1);
		Arrive(p);

		// A stone (up left on the floor's menu) lands where the floor was tapped; its noise sends the guard within reach there.
		float stamina = p.playerStats.stamina_Current;
		Vector3 spot = standing.transform.position + new Vector3(0f, 0f, -2f);
		Tap(Floor(), UP_LEFT, spot);
		Assert.Equal(stamina - 10f, p.playerStats.stamina_Current, 0);
		Run(2f);
		Assert.Empty(Object.FindObjectsOfType<Stone>());
		Assert.True(standing.isGoingToNoise);
		Assert.Equal(0f, Flat(standing.noiseCenter, spot), 0);
		Assert.False(patrolling.isGoingToNoise);

		// The knife thrown once the throws' delay is over wounds him; then none is left: he says so.
		Run(0.5f);
		float health = standing.enemyStats.health_Current;
		p.playerActions.ThrowDagger(standing.transform.position);
		Assert.Equal(0, p.playerStats.dagger_Current);
		Run(2.5f);
		Assert.Empty(Object.FindObjectsOfType<Dagger>());
		Assert.True(standing.enemyStats.health_Current < health);
		p.playerActions.ThrowDagger(standing.transform.position);
		Assert.Equal(p.translator.systemWords[14], p.playerInterface.searchText.text);
		NoScriptErrors();
	}

	[Fact]
	public void J26_ShadowStrike() {
		Player p = StartLevel(1);
		p.playerExperience.AddExperience(2200);
		for (int i = 0; i < 8; i++) p.AddPointToSkillTree(PlayerExperience.SKILLTREE_ID_ASSASSINATIONS);
		Assert.True(p.playerStats.shadowStrikeUnlocked);
		Restart(p);	// the buff bar starts the level full
		ActiveObject_enemy guard = Get<ActiveObject_enemy>("guard1");
		Walk(BEHIND_GUARD1);
		Arrive(p);

		// Shadow strike (down on a guard's menu): the buff is spent, the hero turns into a shadow that runs to the guard.
		Tap(guard, DOWN);
		Assert.Equal(0f, p.playerStats.buff_Current);
		Assert.False(p.gameObject.activeSelf);
		Assert.True(p.playerActions.isShadowStrikeActive);
		ShadowPlayer shadow = Object.FindObjectOfType<ShadowPlayer>();
		Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), ps => ps.isPlaying);
		float way = Vector3.Distance(shadow.transform.position, guard.transform.position);
		Run(0.5f);
		Assert.True(Vector3.Distance(shadow.transform.position, guard.transform.position) < way - 1f);
		Assert.False(p.gameObject.activeSelf);

		// At the guard the hero reappears behind the shadow and strikes: the assassination starts.
		Assert.True(RunUntil(() => p.gameObject.activeSelf));
		Assert.True(shadow == null || !shadow.gameObject.activeInHierarchy);
		Assert.True(Flat(p.transform.position, guard.transform.position) <= 0.5f);
		Assert.False(p.playerActions.isShadowStrikeActive);
		Assert.True(p.playerActions.playerController.enabled);
		MiniGame_Attack_core strike = p.currentAttackGame;
		Assert.True(strike.isAssasinationGame);
		Assert.Equal(guard, strike.activeObject);
		NoScriptErrors();
	}

	[Fact]
	public void J27_ExperienceDaggers() {
		Player p = StartLevel1();
		SpecialLevelCanvas canvas = Object.FindObjectOfType<SpecialLevelCanvas>();

		// Walking over the first: it flies into the hero, counts 1/2, keeps the best count verified and gives its experience.
		Walk(Ground("expDagger0"));
		Arrive(p);
		Run(1f);
		Assert.Equal("1/2", p.playerInterface.messageText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_daggerPoints_1"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_daggerPoints_1"));
		Assert.Equal(5, Experience(p));
		Assert.Single(Object.FindObjectsOfType<DaggerPoint>());
		Assert.False(canvas.curiosityObject.activeSelf);

		// The last one opens the level's curiosity page over the paused game; its link saves the level and opens the first page.
		Walk(Ground("expDagger1"));
		Arrive(p);
		Run(1f);
		Assert.Equal("2/2", p.playerInterface.messageText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("SA_daggerPoints_1"));
		Assert.Equal(10, Experience(p));
		Assert.True(canvas.curiosityObject.activeSelf);
		Assert.Equal(p.translator.GetCuriosityText(1)[0], canvas.curiosityTitle.text);
		Assert.True(p.isPaused);
		canvas.LinkCuriosity();
		Assert.True(ES2.Exists("sa_checkpoint.txt"));
		Assert.Equal("http://history.example/", Application.lastOpenedURL);
		canvas.LinkCuriosity();
		Assert.Equal("https://www.youtube.com/user/ExampleHistoryVideo", Application.lastOpenedURL);
		canvas.CloseCuriosity();
		Assert.False(p.isPaused);
		NoScriptErrors();
	}

	[Fact]
	public void J28_Sectors() {
		Player p = StartLevel1();
		GameObject sector1 = p.levelManager.levelSectors[1];
		ActiveObject_enemy guard = Get<ActiveObject_enemy>("guard2");
		Run(2f);

		// The level starts with only its first sector; the second and its guard are hidden.
		Assert.False(sector1.activeSelf);
		Assert.False(guard.gameObject.activeInHierarchy);

		// Passing the switch shows the second sector with its guard.
		Walk(GameObject.Find("levelSwitch").transform.position + new Vector3(-1f, 0f, 0f));
		Arrive(p);
		Assert.True(sector1.activeSelf);
		Assert.True(guard.gameObject.activeInHierarchy);

		// The trigger on the way sends its guard to its post, once.
		Walk(GameObject.Find("enemyTrigger").transform.position + new Vector3(-1f, 0f, 0f));
		Arrive(p);
		Assert.Null(GameObject.Find("enemyTrigger"));
		Assert.True(guard.isGoingToNoise);
		Assert.Equal(0f, Flat(GameObject.Find("alarmPost").transform.position, guard.noiseCenter), 2);

		// On his way he crosses the border into the first sector and becomes one of its enemies.
		Assert.Equal(1, guard.subLevelID);
		Assert.True(RunUntil(() => guard.subLevelID == 0));

		// Back east, the second switch last on the way: the second sector hidden again, with its guard.
		Walk(GameObject.Find("levelSwitchBack").transform.position + new Vector3(1f, 0f, 0f));
		Arrive(p);
		Assert.False(sector1.activeSelf);
		Assert.False(guard.gameObject.activeInHierarchy);
		NoScriptErrors();
	}

	[Fact]
	public void J28_MovingEnvironment() {
		Player p = StartLevel1();
		Walk(GameObject.Find("levelSwitch").transform.position + new Vector3(-1f, 0f, 0f));	// the second sector shown
		Arrive(p);
		Transform fog = GameObject.Find("fog").transform, birds = GameObject.Find("birds").transform, bird = GameObject.Find("bird").transform;
		Vector3 fogHome = new Vector3(-25f, 2f, 0f), birdsHome = new Vector3(-25f, 4f, -5f);

		// Both drift from one random point near their place to the next, on and on, the birds facing their way.
		Vector3 fogWas = fog.position, birdsWere = birds.position;
		for (int i = 0; i < 6; i++) {
			Run(1.5f);
			Vector3 fogAt = fog.position - fogHome, birdsAt = birds.position - birdsHome;
			Assert.True(Mathf.Abs(fogAt.x) <= 1f && Mathf.Abs(fogAt.z) <= 1f && fogAt.y == 0f && fog.position != fogWas);
			Assert.True(Mathf.Abs(birdsAt.x) <= 1f && Mathf.Abs(birdsAt.z) <= 1f && birdsAt.y == 0f && birds.position != birdsWere);
			fogWas = fog.position;
			birdsWere = birds.position;
		}
		Vector3 from = birds.position;
		Engine.Step();	// a frame inside a leg: the birds face the way they move
		Assert.True(RunUntil(() => {
			bool facing = birds.position != from && Vector3.Angle(bird.forward, birds.position - from) < 1f;
			from = birds.position;
			return facing;
		}, 1f));
		NoScriptErrors();
	}
}
