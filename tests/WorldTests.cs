// World jobs (J19-J28): objects a level holds, tapped through the radial menu and left to run.
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : GameTest {
	// Drags on the radial menu (screen pixels): away from the edges the menu's options after the centre go up, up-left, left, down-left, down.
	static readonly Vector2 UP = new Vector2(0f, 100f), UP_LEFT = new Vector2(-100f, 100f), DOWN_LEFT = new Vector2(-100f, -100f), DOWN = new Vector2(0f, -100f);

	// Level 1 with its tutorial skipped from the pause menu.
	Player Level1() { return SkipTutorial(StartLevel(1)); }

	static Player SkipTutorial(Player p) {
		p.PauseMenu_Button(false);
		p.playerMenu.SkipTutorial();
		p.playerMenu.useQuestion_OK();
		Run(0.5f);
		return p;
	}

	// The level restarted (the player's own restart).
	static void Restart(Player p) {
		p.RestartLevel();
		Run(3f);
	}

	// Level 4 with its bonus offer declined and its intro over.
	Player Level4() {
		Player p = StartLevel(4);
		p.playerMenu.useQuestionImage_BACK();
		Run(9f);
		Assert.True(p.CanMakeAction(false));
		return p;
	}

	// A tap: the pointer on the object's screen point (or on a world point), OnMouseDown, a frame, the drag, a frame, OnMouseUp.
	static void Tap(Component target, Vector2 drag = default, Vector3? at = null) {
		Input.mousePosition = Camera.main.WorldToScreenPoint(at ?? target.transform.position);
		target.SendMessage("OnMouseDown");
		Engine.Step();
		Input.mousePosition += (Vector3)drag;
		Engine.Step();
		target.SendMessage("OnMouseUp");
	}

	static void Walk(Player p, Vector3 to) { Tap(Floor(), default, to); }

	// A level object by name.
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	// A level-2 note as the level will hold it (see J22_Level2Notes).
	static T Thing<T>(Type_activeObject type, Vector3 at, Vector3? approach = null) where T : ActiveObject {
		return Scenes.Thing<T>(typeof(T).Name, null, type, at, approach.HasValue);
	}

	static ActiveObject Floor() { return GameObject.Find("Floor").GetComponent<ActiveObject>(); }




	// A mini-game's win, as every game ends one: the object's afterSucces(true), then the game closes.
	static void Win(MiniGame_core game) {
		game.activeObject.afterSucces(true);
		game.closeGame(true);
		Engine.Step();
	}

	static int Experience(Player p) { return p.levelManager.currentExperience; }

	// What a fallen enemy leaves (the player's droppable prefab, as ActiveObject_enemy drops it), its loot roll (0..99) fixed by the seed.
	static ActiveObject_dropable Drop(Player p, Vector3 at, int rollFrom, int rollTo) {
		int seed = -1, roll;
		do {
			Random.seed = ++seed;
			roll = Random.Range(0, 100);
		} while (roll < rollFrom || roll >= rollTo);
		Random.seed = seed;
		return ((GameObject)Object.Instantiate(p.droppableItem, at, Quaternion.identity)).GetComponent<ActiveObject_dropable>();
	}





	static float Life(Player p) { return p.playerStats.health_Current + p.playerStats.armor_Current; }

	// A guard as a level holds him (minimal: no behaviour tree): on layer 10 with his agent, animator, body, box, icon and stats.
	static ActiveObject_enemy Guard(Vector3 at) {
		GameObject go = Build.Obj("guard");
		go.layer = 10;
		go.transform.position = at;
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.9f, 0f);
		box.size = new Vector3(1.2f, 1.8f, 1.2f);
		ActiveObject_enemy guard = go.AddComponent<ActiveObject_enemy>();
		guard.typeOfObject = Type_activeObject.enemy;
		guard.enemyGO = go;
		guard.enemyIcon = Build.Add<SpriteRenderer>("icon", go.transform).gameObject;
		guard.enemyStats.health_Max = 200f;	// more than a knife takes
		guard.experienceToAdd = 10;
		return guard;
	}


	// Until the hero has walked where he was sent (and acted there).
	static void Arrive(Player p) {
		Engine.Step();
		RunUntil(() => !p.playerActions.isMoving, 20f);
		Run(0.5f);
	}

	static BoxCollider Trigger(Component on, Vector3 size) {
		BoxCollider box = on.gameObject.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	// A level object's point on the floor.
	static Vector3 Ground(string name) { return Vector3.Scale(GameObject.Find(name).transform.position, new Vector3(1f, 0f, 1f)); }

	static float Flat(Vector3 a, Vector3 b) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z)); }

	[Fact]
	public void J19_RadialMenu() {
		Player p = Level1();
		PlayerInterface ui = p.playerInterface;
		ActiveObject shelf = Get<ActiveObject>("shelf");
		Walk(p, shelf.transform.position + new Vector3(0f, 0f, -3f));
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
		Player p = Level1();
		PlayerStats stats = p.playerStats;
		stats.changeStamina(-20f);	// tired, as after a jump
		Vector3 target = new Vector3(2f, 0f, 5f);
		float start = stats.stamina_Current;
		Walk(p, target);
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
		NoScriptErrors();
	}

	[Fact]
	public void J21_DoorsAndKeys() {
		Player p = Level1();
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
		Win(game);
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
		Player p = Level1();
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

	[Fact]
	public void J22_DoorIcons() {
		Player p = Level4();
		Transform canvas = GameObject.FindGameObjectWithTag("SpecialLevelCanvas").transform;
		ActiveObject_usableDoorFinish gate = null;
		ActiveObject_usableDoorTeleport hatch = null;
		Engine.Build(() => {
			gate = Thing<ActiveObject_usableDoorFinish>(Type_activeObject.item, new Vector3(2f, 0f, 4f));
			gate.myRenderer = gate.gameObject.AddComponent<MeshRenderer>();
			gate.targetObjectiveID = 1;
			gate.signObject = Build.Ui("gateIcon", canvas).AddComponent<ActiveDoors_Icon>();
			gate.signObject.activeObject = gate;
			hatch = Thing<ActiveObject_usableDoorTeleport>(Type_activeObject.item, new Vector3(-2f, 0f, 4f));
			hatch.myRenderer = hatch.gameObject.AddComponent<MeshRenderer>();
			hatch.targetTransform = Scenes.Point("cellar", new Vector3(20f, 0f, 20f));
			hatch.signObject = Build.Ui("hatchIcon", canvas).AddComponent<ActiveDoors_Icon>();
			hatch.signObject.activeObject = hatch;
		});
		ActiveDoors_Icon gateIcon = gate.signObject, hatchIcon = hatch.signObject;
		Assert.False(gateIcon.gameObject.activeSelf);

		// A door in view shows its icon over itself; one out of view hides it.
		Engine.Step();
		Assert.True(gateIcon.gameObject.activeSelf);
		Vector3 over = p.mainCamera.WorldToScreenPoint(gate.transform.position + new Vector3(0f, 1.25f, 0f));
		Assert.Equal(0f, Vector2.Distance(over, gateIcon.transform.position), 1);
		hatch.myRenderer.isVisible = false;
		Engine.Step();
		Assert.False(hatchIcon.gameObject.activeSelf);

		// The gate's icon opens it and completes its objective; the hatch's takes the hero to the cellar.
		gateIcon.UseDoors();
		Assert.True(p.levelManager.objectives.objectives[1].isDone);
		hatchIcon.UseDoors();
		Assert.Equal(new Vector3(20f, 0f, 20f), p.transform.position);
		Assert.False(hatchIcon.gameObject.activeSelf);
		Run(0.5f);
		Assert.Equal(new Vector3(20f, 0f, 20f), p.transform.position);
		Assert.Equal(0f, Vector3.Distance(p.transform.position + p.playerActions.cameraOffsetVector, p.mainCamera.transform.position), 2);
		NoScriptErrors();
	}

	[Fact]
	public void J23_Search() {
		Player p = Level1();
		PlayerStats stats = p.playerStats;
		ActiveObject_dropable dagger = Drop(p, new Vector3(2f, 0f, 3f), 95, 100), gold = Drop(p, new Vector3(-2f, 0f, 3f), 82, 95), empty = Drop(p, new Vector3(0f, 0f, 5f), 0, 55);
		ActiveObject shelf = Get<ActiveObject>("shelf");

		// A drop searched from the menu: a dagger, the pouch raised to hold it.
		Tap(dagger, UP);
		Run(3f);
		Assert.Equal(p.translator.searchWords[68], p.playerInterface.searchText.text);
		Assert.Equal(2, stats.dagger_Current);
		Assert.Equal(2, stats.dagger_Max);
		dagger.SearchAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);
		Assert.Equal(2, stats.dagger_Current);

		// Gold is worth its roll in experience; an empty drop says so.
		gold.SearchAction();
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		Assert.Equal(3, Experience(p));
		empty.SearchAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);
		Assert.Equal(3, Experience(p));

		// A shelf hiding an instant purse: its experience at once, the purse gone and the shelf empty after.
		shelf.SearchAction();
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		Assert.Equal(9, Experience(p));
		Assert.Equal("Coins", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Engine.Step();
		Assert.Null(shelf.searchObject);
		Assert.Empty(Object.FindObjectsOfType<Instant_Experience>());
		shelf.SearchAction();
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);

		// A statue that looks usable only tells about itself.
		Tap(Get<ActiveObject>("statue"));
		Arrive(p);
		Assert.Equal(p.translator.searchWords[41], p.playerInterface.searchText.text);
		Assert.Equal(9, Experience(p));
		NoScriptErrors();
	}

	[Fact]
	public void J24_Jump() {
		Player p = Level1();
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
		NoScriptErrors();
	}

	[Fact]
	public void J25_Traps() {
		Player p = Level1();
		ActiveObject_trap trap = Get<ActiveObject_trap>("trap");
		float life = Life(p);

		// Disarm (the centre option): the hero walks up and the disarm game opens; its win removes the trap for experience.
		Tap(trap);
		Arrive(p);
		MiniGame_Disarm_core disarm = Object.FindObjectOfType<MiniGame_Disarm_core>();
		Assert.Equal(trap, disarm.activeObject);
		Assert.True(p.gameCamera.enabled);
		disarm.onWin();
		Engine.Step();
		Assert.Equal("Success", p.playerInterface.messageText.text);
		Assert.Equal(8, Experience(p));
		Assert.False(trap.isActive);
		Assert.Equal(Type_activeObject.floor, trap.typeOfObject);
		Assert.Empty(trap.target_defaultMovement);
		Assert.True(trap.destroyableObjects[0] == null);
		Assert.False(p.gameCamera.enabled);
		Assert.Null(Object.FindObjectOfType<MiniGame_Disarm_core>());

		// Again: walking onto the trap's plate fires it once and stops the hero.
		Restart(p);
		SkipTutorial(p);
		life = Life(p);
		Walk(p, Ground("trap") + new Vector3(0f, 0f, -2f));
		Arrive(p);
		Walk(p, Ground("trap") + new Vector3(0f, 0f, 2f));
		Arrive(p);
		Assert.Equal(life - 10f, Life(p));
		Assert.False(p.playerActions.isMoving);
		NoScriptErrors();
	}

	[Fact]
	public void J25_Hazards() {
		Player p = Level1();
		TrapKolce spikes = null;
		Engine.Build(() => {
			spikes = Thing<TrapKolce>(Type_activeObject.floor, new Vector3(0f, -0.4f, 2f));
			spikes.timeOffset = 1.5f;
			spikes.timeInterval = 2f;
			spikes.trapPower = 5f;
			spikes.warningObject = Build.Obj("warning", spikes.transform);
			spikes.trapAnimation = Build.Anim(spikes.gameObject, Build.Clip("kolce", 0.1f));
			Trigger(Build.Add<TrapKolce_Trigger>("spikesArea", spikes.transform), Vector3.one).GetComponent<TrapKolce_Trigger>().kolce = spikes;
		});
		float life = Life(p);

		// Spikes: the hero stands on them; they warn, rise and hit him once per rise.
		Walk(p, new Vector3(0f, 0f, 2f));
		Run(2f);
		Assert.True(spikes.warningObject.activeSelf);
		Assert.Equal(life, Life(p));
		Run(1.2f);
		Assert.False(spikes.warningObject.activeSelf);
		Assert.Equal(life - 5f, Life(p));
		Run(2f);
		Assert.Equal(life - 5f, Life(p));

		// A spear flying into the hero wounds him.
		life = Life(p);
		Engine.Build(() => {
			TrapSpear spear = Build.Add<TrapSpear>("spear");
			spear.trapPower = 7f;
			spear.transform.position = new Vector3(0f, 0.9f, 6f);
			spear.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 1f);
			spear.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, -8f);
		});
		Run(1f);
		Assert.Equal(life - 7f, Life(p));

		// A flame cannon: it burns the hero inside its reach by the second while it flames, and not in between.
		FlameCanon canon = null;
		Engine.Build(() => {
			canon = Thing<FlameCanon>(Type_activeObject.floor, new Vector3(3f, 1f, 2f));
			canon.timeOffset = 2f;
			canon.timeInterval = 1f;
			canon.trapPower = 10f;
			canon.particle = Build.Add<ParticleSystem>("flames", canon.transform);
			canon.lightObject = Build.Add<Light>("glow", canon.transform).gameObject;
			canon.lightObject.AddComponent<Animator>();
			Trigger(Build.Add<FlameCanon_Trigger>("reach", canon.transform), new Vector3(1f, 3f, 1f)).GetComponent<FlameCanon_Trigger>().flameCanon = canon;
		});
		life = Life(p);
		Walk(p, new Vector3(3f, 0f, 2f));
		Run(3f);	// at 3.0 s: off since 2.2 s
		Assert.False(canon.particle.isPlaying);
		Assert.Equal(life, Life(p));
		Run(1f);	// 4.0 s: flaming since 3.2 s, burning since 3.4 s
		Assert.True(canon.particle.isPlaying);
		Assert.True(canon.lightObject.activeSelf);
		Assert.Equal(life - 6f, Life(p), 1f);
		Run(1f);	// 5.0 s: off since 4.6 s
		Assert.False(canon.lightObject.activeSelf);
		Assert.Equal(life - 12f, Life(p), 1f);
		NoScriptErrors();
	}

	[Fact]
	public void J26_Throws() {
		Player p = Level1();
		ActiveObject_enemy near = null, far = null, target = null;
		Engine.Build(() => {
			near = Guard(new Vector3(-2f, 0f, 4f));
			far = Guard(new Vector3(4f, 0f, 8f));
			target = Guard(new Vector3(3f, 0f, 0f));
		});
		float stamina = p.playerStats.stamina_Current;

		// A stone (up left on the floor's menu) lands where the floor was tapped; its noise sends the guards within reach there.
		Vector3 spot = new Vector3(0f, 0f, 3f);
		Tap(Floor(), UP_LEFT, spot);
		Assert.Equal(stamina - 10f, p.playerStats.stamina_Current, 0);
		Run(2f);
		Assert.Empty(Object.FindObjectsOfType<Stone>());
		Assert.True(near.isGoingToNoise);
		Assert.Equal(0f, Flat(near.noiseCenter, spot), 0);
		Assert.False(far.isGoingToNoise);
		Assert.False(target.isGoingToNoise);

		// A knife (down left on a guard's menu) flies at him and wounds him.
		Tap(target, DOWN_LEFT);
		Assert.Equal(0, p.playerStats.dagger_Current);
		Run(1f);
		Assert.Empty(Object.FindObjectsOfType<Dagger>());
		Assert.InRange(target.enemyStats.health_Current, 200f - p.playerStats.dagger_power.max, 200f - p.playerStats.dagger_power.min);
		Assert.True(target.isHitByThrowable);

		// No knife left: he says so.
		Run(2f);
		p.playerActions.ThrowDagger(far.transform.position);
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
		SkipTutorial(p);
		ActiveObject_enemy guard = null;
		Engine.Build(() => guard = Guard(new Vector3(3f, 0f, 2f)));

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
		RunUntil(() => p.gameObject.activeSelf);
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
		Player p = Level1();
		SpecialLevelCanvas canvas = Object.FindObjectOfType<SpecialLevelCanvas>();

		// Walking over the first: it flies into the hero, counts 1/2, keeps the best count verified and gives its experience.
		Walk(p, Ground("expDagger0"));
		Arrive(p);
		Run(1f);
		Assert.Equal("1/2", p.playerInterface.messageText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_daggerPoints_1"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_daggerPoints_1"));
		Assert.Equal(5, Experience(p));
		Assert.Single(Object.FindObjectsOfType<DaggerPoint>());
		Assert.False(canvas.curiosityObject.activeSelf);

		// The last one opens the level's curiosity page over the paused game; its link saves the level and opens the first page.
		Walk(p, Ground("expDagger1"));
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
		Player p = Level1();
		GameObject sector1 = p.levelManager.levelSectors[1];
		ActiveObject_enemy guard = Get<ActiveObject_enemy>("guard2");
		Run(2f);

		// The level starts with only its first sector; the second and its guard are hidden.
		Assert.False(sector1.activeSelf);
		Assert.False(guard.gameObject.activeInHierarchy);

		// Passing the switch shows the second sector with its guard.
		Walk(p, GameObject.Find("levelSwitch").transform.position + new Vector3(-1f, 0f, 0f));
		Arrive(p);
		Assert.True(sector1.activeSelf);
		Assert.True(guard.gameObject.activeInHierarchy);

		// The trigger on the way sends its guard to its post, once.
		Walk(p, GameObject.Find("enemyTrigger").transform.position + new Vector3(-1f, 0f, 0f));
		Arrive(p);
		Assert.Null(GameObject.Find("enemyTrigger"));
		Assert.True(guard.isGoingToNoise);
		Assert.Equal(0f, Flat(GameObject.Find("alarmPost").transform.position, guard.noiseCenter), 2);
		NoScriptErrors();
	}

	[Fact]
	public void J28_MovingEnvironment() {
		Level1();
		Random.seed = 7;
		Fog fog = null;
		MovingEnvironment birds = null;
		Transform bird = null;
		Engine.Build(() => {
			fog = Build.Add<Fog>("fog");
			fog.transform.position = new Vector3(0f, 2f, 10f);
			fog.minOX = fog.minOZ = 1f;
			fog.speed = 2f;
			birds = Build.Add<MovingEnvironment>("birds");
			birds.transform.position = new Vector3(5f, 4f, 5f);
			birds.minOX = birds.minOZ = 1f;
			birds.speed = 2f;
			birds.myTransforms = new[] { bird = Build.Obj("bird", birds.transform).transform };
		});

		// Both drift from one random point near their start to the next, on and on, the birds facing their way.
		Vector3 fogWas = fog.transform.position, birdsWere = birds.transform.position;
		for (int i = 0; i < 6; i++) {
			Run(1.5f);
			Vector3 fogAt = fog.transform.position, birdsAt = birds.transform.position;
			Assert.True(Mathf.Abs(fogAt.x) <= 1f && Mathf.Abs(fogAt.z - 10f) <= 1f && fogAt.y == 2f && fogAt != fogWas);
			Assert.True(Mathf.Abs(birdsAt.x - 5f) <= 1f && Mathf.Abs(birdsAt.z - 5f) <= 1f && birdsAt.y == 4f && birdsAt != birdsWere);
			fogWas = fogAt;
			birdsWere = birdsAt;
		}
		Engine.Step();	// a frame inside a leg (seed 7): the birds face the way they move
		Vector3 from = birds.transform.position;
		Engine.Step();
		Assert.Equal(0f, Vector3.Angle(bird.forward, birds.transform.position - from), 1f);
		NoScriptErrors();
	}
}
