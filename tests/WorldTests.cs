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

	// The level restarted (the player's own restart), its scene now also holding the given objects, built with it so they are
	// there when its manager and containers wake.
	static void Restart(Player p, System.Action<LevelManager> content = null) {
		System.Action<int> host = Engine.sceneBuilder;
		int scene = Application.loadedLevel;
		if (content != null) Engine.sceneBuilder = n => {
			host(n);
			if (n == scene) content(Object.FindObjectOfType<LevelManager>());
		};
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

	static ActiveObject Floor() { return GameObject.Find("Floor").GetComponent<ActiveObject>(); }

	// An object of the level: the script on a box at a point, with the spot the hero walks to before acting on it.
	static T Thing<T>(Type_activeObject type, Vector3 at, Vector3? approach = null) where T : ActiveObject {
		T o = Build.Add<T>(typeof(T).Name);
		o.typeOfObject = type;
		o.transform.position = at;
		o.gameObject.AddComponent<BoxCollider>();
		if (approach.HasValue) o.target_defaultMovement = new[] { Point("approach", approach.Value) };
		return o;
	}

	static Transform Point(string name, Vector3 at, Transform parent = null) {
		Transform t = Build.Obj(name, parent).transform;
		t.position = at;
		return t;
	}

	// The smallest mini-game a door, usable or trap opens: the core alone (a trap's disarm game adds its parts).
	static GameObject MiniGame<T>(string name) where T : MiniGame_core {
		GameObject prefab = Engine.NewPrefab(name);
		prefab.AddComponent<T>();
		return prefab;
	}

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

	static void RunUntil(System.Func<bool> done, float seconds = 10f) {
		for (float t = 0f; t < seconds && !done(); t += Engine.frameStep) Engine.Step();
	}

	// A jump point: where the hero takes off, where he lands, and the tween that carries him there and ends the jump.
	static JumpPoint Jump(Vector3 from, Vector3 to) {
		JumpPoint j = Build.Add<JumpPoint>("jumpPoint");
		j.transform.position = from;
		j.targetPoint = Point("landing", to);
		j.eventPoint = Build.Obj("eventPoint", j.transform).AddComponent<iTweenEvent>();
		j.eventPoint.type = iTweenEvent.TweenType.MoveTo;
		j.eventPoint.values["position"] = j.targetPoint;
		j.eventPoint.values["time"] = 1f;
		j.eventPoint.values["onstart"] = "startJumping";
		j.eventPoint.values["onstarttarget"] = j.gameObject;
		j.eventPoint.values["oncomplete"] = "StopJumping";
		j.eventPoint.values["oncompletetarget"] = j.gameObject;
		return j;
	}

	// The disarm game as far as its PrepareGame reads it: the pointer on its body between two force fields, the active field and the bar.
	static GameObject DisarmGame() {
		GameObject prefab = MiniGame<MiniGame_Disarm_core>("disarmGame");
		MiniGame_Disarm_core game = prefab.GetComponent<MiniGame_Disarm_core>();
		game.wskaznikObject = Build.Obj("pointer", prefab.transform);
		game.wskaznikObject.AddComponent<Rigidbody2D>();
		game.leftField = Build.Add<MiniGame_Disarm_forceField>("leftField", prefab.transform);
		game.rightField = Build.Add<MiniGame_Disarm_forceField>("rightField", prefab.transform);
		game.leftField.wskaznikObject = game.rightField.wskaznikObject = game.wskaznikObject;
		game.activeField = Build.Add<UnityEngine.UI.Image>("activeField", prefab.transform).gameObject;
		game.activeFieldCollider = Build.Ui("activeFieldCollider", game.activeField.transform).GetComponent<RectTransform>();
		game.backgroundField = Build.Ui("background", prefab.transform).GetComponent<RectTransform>();
		game.closeButton = Build.Ui("closeButton", prefab.transform);
		return prefab;
	}

	static ActiveObject_trap Trap(Vector3 at, GameObject game) {
		ActiveObject_trap trap = Thing<ActiveObject_trap>(Type_activeObject.trap, at, at + new Vector3(0f, 0f, -1f));
		trap.trapGame = game;
		trap.trapPower = 10f;
		trap.experienceToAdd = 8;
		trap.particleEffect = Engine.NewPrefab("blast");
		trap.destroyableObjects = new[] { Build.Obj("spikes", trap.transform) };
		return trap;
	}

	static float Life(Player p) { return p.playerStats.health_Current + p.playerStats.armor_Current; }

	static BoxCollider Trigger(Component on, Vector3 size) {
		BoxCollider box = on.gameObject.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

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

	// A switch across the way at z: entering it shows and hides sectors.
	static LevelSwitch Switch(LevelManager lm, float z, int[] on, int[] off) {
		LevelSwitch sw = Build.Add<LevelSwitch>("levelSwitch");
		sw.transform.position = new Vector3(0f, 0f, z);
		Trigger(sw, new Vector3(4f, 2f, 0.5f));
		sw.levelManager = lm;
		sw.sectors_turnOn = on;
		sw.sectors_turnOff = off;
		return sw;
	}

	static float Flat(Vector3 a, Vector3 b) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z)); }

	[Fact]
	public void J19_RadialMenu() {
		Player p = Level1();
		PlayerInterface ui = p.playerInterface;
		ActiveObject chest = null;
		Engine.Build(() => {
			chest = Thing<ActiveObject>(Type_activeObject.item, new Vector3(2f, 0.5f, 3f), new Vector3(2f, 0f, 2f));
			chest.showSearchMessage = true;
			chest.identifierSearchMessage = 7;
		});

		// A floor tap near the left edge turns the ring: the back (search) option moves from the top to the top right.
		Input.mousePosition = new Vector3(50f, 360f, 0f);
		Floor().SendMessage("OnMouseDown");
		Assert.Equal(new[] { 5, 0, 8, 4 }, ui.activeButtons_imagesPointers[..4]);
		Assert.True(ui.activeButtons_container.gameObject.activeSelf);
		ui.ClearActiveObject();

		// An item: use in the centre, then search (up), stone, move, disarm; dragging up selects search and the hint follows.
		Input.mousePosition = Camera.main.WorldToScreenPoint(chest.transform.position);
		chest.SendMessage("OnMouseDown");
		int[] icons = ui.activeButtons_imagesPointers;
		Assert.Equal(new[] { 7, 8, 6, 5, 4 }, new[] { icons[0], icons[1], icons[6], icons[7], icons[8] });
		Assert.True(ui.activeButtons_images_gameObjects[7].activeSelf);
		Input.mousePosition += (Vector3)UP;
		Engine.Step();
		Assert.Equal(1, ui.activeButton_Identifier);
		Assert.Equal(p.translator.buttonWords[8], ui.activeObject_infoText.text);

		// Release: the hero walks to the chest and searches it on arrival.
		chest.SendMessage("OnMouseUp");
		Assert.False(ui.activeButtons_container.gameObject.activeSelf);
		Assert.True(p.playerActions.isMoving);
		Assert.Equal(chest, ui.activeObject_lastFinish);
		Run(2f);
		Assert.False(p.playerActions.isMoving);
		Assert.Equal(p.translator.searchWords[7], ui.searchText.text);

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
		ActiveObject_doorKey door = null;
		GameObject opened = null, model = null;
		Animation doorAnim = null;
		Engine.Build(() => {
			door = Thing<ActiveObject_doorKey>(Type_activeObject.item, new Vector3(0f, 1f, 4f), new Vector3(0f, 0f, 3f));
			door.activeGames = new[] { MiniGame<MiniGame_core>("lockpickGame") };
			door.type_material = Type_material.metal;
			door.experienceToAdd = 5;
			door.messageBeforeKey = 40;
			door.messageAfterKey = 41;
			door.doorObject = model = Build.Obj("doorModel");
			doorAnim = Build.Anim(door.doorObject, Build.Clip("open", 1f));
			door.doorAnimationName = "open";
			door.shouldDestroyAfter = true;
			door.doorObject.AddComponent<DoorDestroyAfterAnimation>();
			door.colliderOpened = opened = Build.Obj("colliderOpened", null, false);
		});

		// Locked: the hero walks up, says so and no game opens.
		Tap(door);
		Run(2f);
		Assert.Equal(p.translator.searchWords[40], p.playerInterface.searchText.text);
		Assert.Null(Object.FindObjectOfType<MiniGame_core>());

		// With the key the lockpick game opens over the level; its win opens the door with its clip, sound and experience.
		door.unlockKey();
		Tap(door);
		Run(0.5f);
		Assert.Equal(p.translator.searchWords[41], p.playerInterface.searchText.text);
		MiniGame_core game = Object.FindObjectOfType<MiniGame_core>();
		Assert.Equal(door, game.activeObject);
		Assert.True(p.gameCamera.enabled);
		Assert.True(p.enemiesPaused);
		Assert.False(p.playerInterface.playerInterfaceContainer.gameObject.activeSelf);
		Win(game);
		Assert.True(opened.activeSelf);
		Assert.True(doorAnim.IsPlaying("open"));
		Assert.Equal("Door 1 (metal open)", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.Equal(5, Experience(p));
		Assert.True(door == null);
		Assert.False(p.gameCamera.enabled);
		Assert.True(p.playerInterface.playerInterfaceContainer.gameObject.activeSelf);
		Run(2f);
		Assert.True(model.GetComponent<Animation>() == null);	// removed once the clip is over
		NoScriptErrors();
	}

	[Fact]
	public void J22_Usable() {
		Player p = Level1();
		ActiveObject_usable chest = null;
		ActiveObject_usableBridge lever = null;
		ActiveObject_usableKeyFinish keyChest = null;
		ActiveObject_doorKey exit = null;
		GameObject shine = null, block = null, platforms = null, rubble = null;
		Engine.Build(() => {
			chest = Thing<ActiveObject_usable>(Type_activeObject.item, new Vector3(2f, 0.5f, 3f), new Vector3(2f, 0f, 2f));
			chest.activeGames = new[] { MiniGame<MiniGame_core>("chestGame") };
			chest.foundDescriptionID = 7;
			chest.afterFoundDescriptionID = 29;
			chest.soundEffect = "Event 9";
			chest.experienceToAdd = 4;
			chest.ShinyEffect = shine = Build.Obj("shine", chest.transform);

			lever = Thing<ActiveObject_usableBridge>(Type_activeObject.item, new Vector3(-2f, 0.5f, 2f));
			lever.moveObject = block = Build.Obj("block");
			lever.targetMoveObject = Point("blockTarget", new Vector3(-4f, 0f, 6f));
			lever.platforms = platforms = Build.Obj("platforms");
			lever.destroyableObjects = new[] { rubble = Build.Obj("rubble") };

			exit = Thing<ActiveObject_doorKey>(Type_activeObject.item, new Vector3(0f, 1f, 9f));
			keyChest = Thing<ActiveObject_usableKeyFinish>(Type_activeObject.item, new Vector3(3f, 0.5f, 0f));
			keyChest.targetObjectiveID = 0;
			keyChest.target_activeObject = new ActiveObject[] { exit };
		});
		Assert.False(platforms.activeSelf);

		// A chest behind a mini-game: tapped, walked to, played and won gives its text, sound and experience once.
		Tap(chest);
		Run(1.5f);
		Win(Object.FindObjectOfType<MiniGame_core>());
		Assert.Equal(p.translator.searchWords[7], p.playerInterface.searchText.text);
		Assert.Equal("Event 9", DarkTonic.MasterAudio.MasterAudio.LastSoundName);
		Assert.Equal(4, Experience(p));
		Assert.True(shine == null);
		chest.UseAction();
		Assert.Null(Object.FindObjectOfType<MiniGame_core>());
		Assert.Equal(p.translator.searchWords[29], p.playerInterface.searchText.text);
		Assert.Equal(4, Experience(p));

		// The bridge lever slides the block into place, then shows the platforms and clears the rubble.
		lever.UseAction();
		Run(0.5f);
		Assert.False(platforms.activeSelf);
		Run(0.7f);
		Assert.Equal(new Vector3(-4f, 0f, 6f), block.transform.position);
		Assert.True(platforms.activeSelf);
		Assert.True(rubble == null);

		// The key chest completes the level's objective and unlocks the exit door.
		keyChest.UseAction();
		Assert.True(p.levelManager.objectives.objectives[0].isDone);
		Assert.True(exit.foundKey);
		Run(1.5f);
		Assert.True(p.playerMenu.windowLevelDone.activeSelf);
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
			hatch.targetTransform = Point("cellar", new Vector3(20f, 0f, 20f));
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
		ActiveObject shelf = null;
		ActiveObject_fakeUsable statue = null;
		Engine.Build(() => {
			shelf = Thing<ActiveObject>(Type_activeObject.item, new Vector3(3f, 0.5f, 0f));
			shelf.showSearchMessage = true;
			shelf.identifierSearchMessage = 7;
			shelf.experienceToAdd = 6;
			shelf.searchObject = Build.Obj("purse", shelf.transform, false);
			Instant_Experience purse = shelf.searchObject.AddComponent<Instant_Experience>();
			purse.parentObject = shelf;
			purse.newSearchMessage = 29;
			purse.soundEffect = "Coins";
			statue = Thing<ActiveObject_fakeUsable>(Type_activeObject.item, new Vector3(-3f, 0.5f, 0f));
			statue.showSearchMessage = true;
			statue.fakeDescriptionIdentifier = 41;
		});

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
		Tap(statue);
		Run(4f);
		Assert.Equal(p.translator.searchWords[41], p.playerInterface.searchText.text);
		Assert.Equal(9, Experience(p));
		NoScriptErrors();
	}

	[Fact]
	public void J24_Jump() {
		Player p = Level1();
		PlayerActions actions = p.playerActions;
		ActiveObject_hole chasm = null;
		JumpPoint near = null, far = null;
		Engine.Build(() => {
			chasm = Thing<ActiveObject_hole>(Type_activeObject.hole, new Vector3(0f, -0.5f, 5f));
			near = Jump(new Vector3(0f, 0f, 3f), new Vector3(0f, 0f, 7f));
			far = Jump(new Vector3(0f, 0f, 7f), new Vector3(0f, 0f, 3f));
			chasm.target_defaultMovement = new[] { far.transform, near.transform };
		});

		// Jump (the centre option): the hero walks to the nearer edge, spends stamina and is carried across by its tween.
		Tap(chasm);
		float stamina = p.playerStats.stamina_Max;
		RunUntil(() => actions.isJumping);
		Assert.Equal(0f, Flat(p.transform.position, near.transform.position), 1);
		Assert.Equal(stamina - 20f, p.playerStats.stamina_Current, 0);
		Assert.False(actions.playerController.enabled);
		Assert.False(p.CanMakeAction(false));
		Run(1.2f);
		Assert.False(actions.isJumping);
		Assert.True(actions.playerController.enabled);
		Assert.Equal(0f, Vector3.Distance(new Vector3(0f, 0f, 7f), p.transform.position), 1);
		Assert.True(p.CanMakeAction(false));

		// Too tired to jump back: he says so and stays.
		p.playerStats.changeStamina(15f - p.playerStats.stamina_Current);
		chasm.JumpAcross();
		Assert.Equal(p.translator.systemWords[9], p.playerInterface.searchText.text);
		Assert.False(actions.isJumping);
		NoScriptErrors();
	}

	[Fact]
	public void J25_Traps() {
		Player p = Level1();
		GameObject game = DisarmGame();
		ActiveObject_trap won = null, lost = null, stepped = null;
		Engine.Build(() => {
			won = Trap(new Vector3(2f, 0f, 3f), game);
			lost = Trap(new Vector3(-2f, 0f, 3f), game);
			stepped = Trap(new Vector3(0f, 0f, 6f), null);
			TrapCollider plate = Build.Add<TrapCollider>("plate", stepped.transform);
			plate.parentTrapObject = stepped.gameObject;
			Trigger(plate, new Vector3(6f, 1f, 1f));
		});
		float life = Life(p);

		// Disarm (the centre option): the hero walks up and the disarm game opens; its win removes the trap for experience.
		Tap(won);
		Run(2.5f);
		MiniGame_Disarm_core disarm = Object.FindObjectOfType<MiniGame_Disarm_core>();
		Assert.Equal(won, disarm.activeObject);
		Assert.True(p.gameCamera.enabled);
		disarm.onWin();
		Engine.Step();
		Assert.Equal("Success", p.playerInterface.messageText.text);
		Assert.Equal(8, Experience(p));
		Assert.False(won.isActive);
		Assert.Equal(Type_activeObject.floor, won.typeOfObject);
		Assert.Empty(won.target_defaultMovement);
		Assert.True(won.destroyableObjects[0] == null);
		Assert.False(p.gameCamera.enabled);
		Assert.Null(Object.FindObjectOfType<MiniGame_Disarm_core>());

		// A tap off the field loses: the trap goes off in the hero's face, no experience.
		lost.DisarmAction();
		Object.FindObjectOfType<MiniGame_Disarm_core>().TryDisarm();
		Engine.Step();
		Assert.Equal("Failure", p.playerInterface.messageText.text);
		Assert.Equal(life - 10f, Life(p));
		Assert.Equal(8, Experience(p));
		Assert.False(lost.isActive);
		Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "blast(Clone)");

		// Walking onto a trap's plate fires it once and stops the hero.
		Walk(p, new Vector3(0f, 0f, 9f));
		Run(3f);
		Assert.Equal(life - 20f, Life(p));
		Assert.False(p.playerActions.isMoving);
		Assert.True(p.transform.position.z < 7f);
		Walk(p, new Vector3(0f, 0f, 4f));
		Run(3f);
		Assert.Equal(life - 20f, Life(p));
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
		Assert.True(Object.FindObjectOfType<ParticleSystem>().isPlaying);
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
		Player p = StartLevel(1);
		Restart(p, lm => {
			for (int i = 0; i < 2; i++) {
				DaggerPoint d = Build.Add<DaggerPoint>("expDagger", GameObject.Find("Sector0").transform);
				d.tag = "ExperienceDagger";
				d.transform.position = new Vector3(0f, 0.5f, 2f + 3f * i);
				d.experienceToAdd = 5;
				d.gameObject.AddComponent<SphereCollider>().isTrigger = true;
			}
		});
		SkipTutorial(p);
		SpecialLevelCanvas canvas = Object.FindObjectOfType<SpecialLevelCanvas>();

		// Walking over the first: it flies into the hero, counts 1/2, keeps the best count verified and gives its experience.
		Walk(p, new Vector3(0f, 0f, 3f));
		Run(2f);
		Assert.Equal("1/2", p.playerInterface.messageText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_daggerPoints_1"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_daggerPoints_1"));
		Assert.Equal(5, Experience(p));
		Assert.Single(Object.FindObjectsOfType<DaggerPoint>());
		Assert.False(canvas.curiosityObject.activeSelf);

		// The last one opens the level's curiosity page over the paused game; its link saves the level and opens the first page.
		Walk(p, new Vector3(0f, 0f, 6f));
		Run(2f);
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
		Player p = StartLevel(1);
		ActiveObject_enemy[] guards = new ActiveObject_enemy[3];
		GameObject[] sectors = null;
		EnemyTrigger alarm = null;
		Restart(p, lm => {
			sectors = new[] { lm.levelSectors[0], Build.Obj("Sector1"), Build.Obj("Sector2") };
			lm.levelSectors = sectors;
			for (int i = 0; i < 3; i++) {
				guards[i] = Guard(new Vector3(i == 1 ? 3f : -3f, 0f, 2f + 4f * i));
				guards[i].subLevelID = i;
			}
			lm.enemiesContainer.enemies = guards;
			Switch(lm, 3f, new[] { 1 }, new int[0]);
			Switch(lm, 6f, new[] { 2 }, new[] { 1 });
			alarm = Trigger(Build.Add<EnemyTrigger>("alarm", sectors[2].transform), new Vector3(4f, 2f, 0.5f)).GetComponent<EnemyTrigger>();
			alarm.transform.position = new Vector3(0f, 0f, 7.5f);
			alarm.targetWaypoint = Point("alarmPost", new Vector3(5f, 0f, 10f));
			alarm.enemies = new[] { guards[0], guards[2] };
		});
		SkipTutorial(p);
		Run(2f);

		// The level starts with only its first sector and that sector's guard.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(sectors, s => s.activeSelf));
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(guards, g => g.gameObject.activeSelf));

		// Passing a switch shows the next sector with its guard; the next switch swaps it for the one after.
		Walk(p, new Vector3(0f, 0f, 4.5f));
		Run(3f);
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(sectors, s => s.activeSelf));
		Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(guards, g => g.gameObject.activeSelf));
		Walk(p, new Vector3(0f, 0f, 8.5f));
		Run(3f);
		Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(sectors, s => s.activeSelf));
		Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(guards, g => g.gameObject.activeSelf));

		// The alarm on the way sends its guards to its post, once.
		Assert.True(alarm == null);
		Assert.Equal(new Vector3(5f, 0f, 10f), guards[0].noiseCenter);
		Assert.True(guards[2].isGoingToNoise);
		Assert.False(guards[1].isGoingToNoise);

		// A guard walking through a sector border takes that sector's number.
		Engine.Build(() => {
			LevelEnemiesSwitch border = Trigger(Build.Add<LevelEnemiesSwitch>("border"), new Vector3(4f, 2f, 0.5f)).GetComponent<LevelEnemiesSwitch>();
			border.transform.position = new Vector3(-3f, 0f, 4f);
			border.subLevelID = 1;
		});
		guards[0].GetComponent<NavMeshAgent>().SetDestination(new Vector3(-3f, 0f, 6f));
		Run(2f);
		Assert.Equal(1, guards[0].subLevelID);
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
