// The levels' world objects (level 1, west of the spawn): doors and a key, usables, search, a hole, a trap and hazards, experience daggers, a checkpoint and a second sector with its switches, trigger and guard; a wall and a pit to the east.
using UnityEngine;

public static partial class Scenes {
	const float SECTOR1_X = -25f;	// the second sector, far west
	static readonly Vector3 PIT = new Vector3(6f, 0f, -12f);	// south-east, reached from the spawn in a straight walk
	const float PIT_HOLE = 4f;	// the hole's side; the pulling trigger a metre narrower, the abyss's floor 6 m below

	static partial void BuildWorld(int levelID, LevelManager lm, Transform sector) {
		if (levelID != 1) return;
		Door<ActiveObject_door, MiniGame_Puzzle_tutorialCore>("door", sector, new Vector3(-6f, 1f, 4f));
		ActiveObject_doorKey keyDoor = Door<ActiveObject_doorKey, MiniGame_Puzzle_core>("keyDoor", sector, new Vector3(-9f, 1f, 4f));
		// The key: a chest that, opened, unlocks the key door (no objective of its own).
		ActiveObject_usableKeyFinish key = Thing<ActiveObject_usableKeyFinish>("keyChest", sector, Type_activeObject.item, new Vector3(-12f, 0.5f, 4f), true);
		key.targetObjectiveID = -1;
		key.foundDescriptionID = 35;	// "I found the key"
		key.target_activeObject = new ActiveObject[] { keyDoor };
		key.gameObject.AddComponent<SaveElement_Usable>();	// on a load it hands the key to the door again

		// A chest opened for a message, a sound and experience, kept by the save.
		ActiveObject_usable chest = Thing<ActiveObject_usable>("chest", sector, Type_activeObject.item, new Vector3(-6f, 0.5f, -2f), true);
		chest.foundDescriptionID = 7;
		chest.afterFoundDescriptionID = 29;
		chest.soundEffect = "Event 9";
		chest.experienceToAdd = 4;
		chest.ShinyEffect = Build.Obj("shine", chest.transform);
		chest.gameObject.AddComponent<SaveElement_Usable>();

		// The bridge lever: it slides the block into place, then shows the platforms and clears the rubble.
		ActiveObject_usableBridge lever = Thing<ActiveObject_usableBridge>("lever", sector, Type_activeObject.item, new Vector3(-9f, 0.5f, -2f), true);
		lever.moveObject = Point("bridgeBlock", new Vector3(-9f, 0f, -4f), sector).gameObject;
		lever.targetMoveObject = Point("bridgeTarget", new Vector3(-11f, 0f, -4f), sector);
		lever.platforms = Build.Obj("bridgePlatforms", sector);
		lever.destroyableObjects = new[] { Build.Obj("rubble", sector) };
		lever.gameObject.AddComponent<SaveElement_Bridge>();

		// The teleport into the second sector.
		ActiveObject_usableDoorTeleport teleport = Thing<ActiveObject_usableDoorTeleport>("teleport", sector, Type_activeObject.item, new Vector3(-12f, 0.5f, -2f), true);
		teleport.targetTransform = Point("teleportTarget", new Vector3(SECTOR1_X, 0f, 0f), sector);

		// Search: a shelf hiding an instant purse, a loot bag rolled at its start, and a statue that only tells about itself.
		ActiveObject shelf = Thing<ActiveObject>("shelf", sector, Type_activeObject.item, new Vector3(-15f, 0.5f, 4f), true);
		shelf.showSearchMessage = true;
		shelf.identifierSearchMessage = 7;
		shelf.experienceToAdd = 6;
		shelf.searchObject = Build.Obj("purse", shelf.transform, false);
		Instant_Experience purse = shelf.searchObject.AddComponent<Instant_Experience>();
		purse.parentObject = shelf;
		purse.newSearchMessage = 29;
		purse.soundEffect = "Coins";
		Thing<ActiveObject_dropable>("loot", sector, Type_activeObject.item, new Vector3(-15f, 0f, 1f), true);
		ActiveObject_fakeUsable statue = Thing<ActiveObject_fakeUsable>("statue", sector, Type_activeObject.item, new Vector3(-15f, 0.5f, -2f), true);
		statue.showSearchMessage = true;
		statue.fakeDescriptionIdentifier = 41;

		// A hole with a jump point on each edge.
		ActiveObject_hole hole = Thing<ActiveObject_hole>("hole", sector, Type_activeObject.hole, new Vector3(-7f, -0.5f, 8f), false);
		hole.target_defaultMovement = new[] { Jump("jumpFar", sector, new Vector3(-7f, 0f, 10f), new Vector3(-7f, 0f, 6f)), Jump("jumpNear", sector, new Vector3(-7f, 0f, 6f), new Vector3(-7f, 0f, 10f)) };

		// The trap with its disarm game and its plate; the tutorial's traps board points at it.
		ActiveObject_trap trap = Thing<ActiveObject_trap>("trap", sector, Type_activeObject.trap, new Vector3(-6f, 0f, -4f), true);
		trap.trapGame = DisarmGame().gameObject;
		trap.trapPower = 10f;
		trap.experienceToAdd = 8;
		trap.forceValue = 1f;
		trap.massValue = 1f;
		trap.fieldSize = 0.3f;
		trap.particleEffect = Engine.NewPrefab("blast");
		trap.destroyableObjects = new[] { Build.Obj("trapSpikes", trap.transform) };
		trap.gameObject.AddComponent<SaveElement_Trap>();
		TrapCollider plate = Trigger<TrapCollider>("trapPlate", trap.transform, Vector3.zero, new Vector3(0.6f, 1f, 0.6f));
		plate.parentTrapObject = trap.gameObject;
		Tutorial tutorial = lm.GetComponent<Tutorial>();
		if (tutorial) {
			((TutorialBoard_Disarm)tutorial.boards[16]).target = trap;
			GameObject hero = GameObject.FindGameObjectWithTag("Player");
			if (hero) ((TutorialBoard_Character)tutorial.boards[26]).target = hero.GetComponent<ActiveObject>();	// the hero's own ring
		}

		// Hazards on their cycles in a row south-west, each reached from the spawn point in a straight walk past the trap: spikes,
		// a flame cannon, and a spear sticking out of a wall. Each hurts enough, kept at, to kill the hero.
		TrapKolce spikes = Thing<TrapKolce>("spikes", sector, Type_activeObject.floor, new Vector3(-7f, -0.4f, -10f), false);
		spikes.timeOffset = 1.5f;
		spikes.timeInterval = 2f;
		spikes.trapPower = 5f;
		spikes.warningObject = Build.Obj("warning", spikes.transform);
		spikes.trapAnimation = Build.Anim(spikes.gameObject, Build.Clip("kolce", 0.1f));
		Trigger<TrapKolce_Trigger>("spikesArea", spikes.transform, Vector3.zero, Vector3.one).kolce = spikes;
		FlameCanon cannon = Thing<FlameCanon>("flameCannon", sector, Type_activeObject.floor, new Vector3(-10f, 0f, -10f), false);
		cannon.timeOffset = 2f;
		cannon.timeInterval = 1f;
		cannon.trapPower = 25f;	// per second of flame
		cannon.particle = Build.Add<ParticleSystem>("flames", cannon.transform);
		cannon.lightObject = Build.Add<Light>("glow", cannon.transform).gameObject;
		cannon.lightObject.AddComponent<Animator>();
		Trigger<FlameCanon_Trigger>("reach", cannon.transform, Vector3.zero, new Vector3(1f, 3f, 1f)).flameCanon = cannon;
		TrapSpear spear = Build.Add<TrapSpear>("spear", sector);
		spear.trapPower = 7f;
		spear.transform.position = new Vector3(-13f, 0.9f, -10f);
		spear.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 1f);
		spear.gameObject.AddComponent<Rigidbody>().useGravity = false;	// a body, so the hero walking into it collides

		// The treasure of level 1's only quest south of the hazards: opened, it finishes the level.
		ActiveObject_usableFinish treasure = Thing<ActiveObject_usableFinish>("treasure", sector, Type_activeObject.item, new Vector3(-6f, 0.5f, -16f), true);
		treasure.targetObjectiveID = 0;
		treasure.experienceToAdd = 10;

		// Experience daggers, north-west; walking over one picks it up.
		for (int i = 0; i < 2; i++) {
			DaggerPoint d = Trigger<DaggerPoint>("expDagger" + i, sector, new Vector3(-10f - 3f * i, 0.5f, 8f), Vector3.one);
			d.tag = "ExperienceDagger";
			d.experienceToAdd = 5;
			d.gameObject.AddComponent<SaveElement_DaggerPoint>();
		}

		// A checkpoint across the way south-west, to the hazards and the treasure (not to the objects before it).
		Trigger<SaveCheckpoint>("checkpoint", sector, new Vector3(-9f, 0f, -7f), new Vector3(14f, 2f, 0.5f));

		// The second sector: shown by its switch, hidden at the start with its guard, who its trigger sends to a post.
		GameObject sector1 = Build.Obj("Sector1");
		lm.levelSectors = new[] { lm.levelSectors[0], sector1 };
		LevelSwitch sw = Trigger<LevelSwitch>("levelSwitch", sector, new Vector3(-18f, 0f, 0f), new Vector3(0.5f, 2f, 20f));
		sw.levelManager = lm;
		sw.sectors_turnOn = new[] { 1 };
		sw.sectors_turnOff = new int[0];
		ActiveObject_enemy guard = Enemy<ActiveObject_enemy>(Build.Obj("guard2", sector1.transform), new Vector3(SECTOR1_X, 0f, 6f), 100f, Waypoint(new Vector3(SECTOR1_X, 0f, 6f)));
		guard.subLevelID = 1;
		guard.gameObject.AddComponent<SaveElement_Enemy>();
		ActiveObject_enemy[] enemies = lm.enemiesContainer.enemies;
		System.Array.Resize(ref enemies, enemies.Length + 1);
		enemies[enemies.Length - 1] = guard;
		lm.enemiesContainer.enemies = enemies;
		// Scenery drifting about its place: fog, and birds facing their way.
		Fog fog = Build.Add<Fog>("fog", sector1.transform);
		fog.transform.position = new Vector3(SECTOR1_X, 2f, 0f);
		fog.minOX = fog.minOZ = 1f;
		fog.speed = 2f;
		MovingEnvironment birds = Build.Add<MovingEnvironment>("birds", sector1.transform);
		birds.transform.position = new Vector3(SECTOR1_X, 4f, -5f);
		birds.minOX = birds.minOZ = 1f;
		birds.speed = 2f;
		birds.myTransforms = new[] { Build.Obj("bird", birds.transform).transform };
		EnemyTrigger alarm = Trigger<EnemyTrigger>("enemyTrigger", sector1.transform, new Vector3(SECTOR1_X + 3f, 0f, 0f), new Vector3(0.5f, 2f, 4f));
		alarm.targetWaypoint = Point("alarmPost", new Vector3(-16f, 0f, 10f), sector1.transform);	// over the border, out of sight of the trigger
		alarm.enemies = new[] { guard };
		// The border: a guard crossing it joins the first sector's enemies (its body lets the agent-driven guards touch it).
		LevelEnemiesSwitch border = Trigger<LevelEnemiesSwitch>("enemiesBorder", sector, new Vector3(-19f, 0f, 0f), new Vector3(0.5f, 2f, 40f));
		border.subLevelID = 0;
		border.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		// Last on the way back east (first on the way west, where the sector is still hidden): it hides the second sector again.
		LevelSwitch back = Trigger<LevelSwitch>("levelSwitchBack", sector, new Vector3(-16.5f, 0f, 0f), new Vector3(0.5f, 2f, 20f));
		back.levelManager = lm;
		back.sectors_turnOn = new int[0];
		back.sectors_turnOff = new[] { 1 };

		// A wall to the east that stops a walk into it.
		CollisionStopPlayer wall = Build.Add<CollisionStopPlayer>("wall", sector);
		wall.transform.position = new Vector3(12f, 1f, 4f);
		wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 2f, 2f);

		// The pit south-east: a hole through the floor, the trigger over it that pulls the hero down (on the floor's layer, so that
		// a tap there walks him in), and the abyss below, a floor whose top kills him.
		Hole(sector.Find("Floor").gameObject, PIT, PIT_HOLE);
		GameObject pit = Trigger<CollisionReactGravity>("pit", sector, PIT, new Vector3(PIT_HOLE - 1f, 2f, PIT_HOLE - 1f)).gameObject;
		pit.layer = 8;
		DeathReactGravity abyss = Build.Add<DeathReactGravity>("abyss", sector);
		abyss.transform.position = PIT + new Vector3(0f, -6f, 0f);
		abyss.gameObject.AddComponent<BoxCollider>().size = new Vector3(PIT_HOLE, 1f, PIT_HOLE);
		BoxCollider deadly = abyss.gameObject.AddComponent<BoxCollider>();
		deadly.center = new Vector3(0f, 1f, 0f);
		deadly.size = new Vector3(PIT_HOLE, 1f, PIT_HOLE);
		deadly.isTrigger = true;
	}

	// A square hole of the given size through the floor: its box becomes the strips south and north of the hole, and two more
	// boxes fill beside it.
	static void Hole(GameObject floor, Vector3 at, float size) {
		BoxCollider box = floor.GetComponent<BoxCollider>();
		Bounds b = box.bounds;
		float h = size / 2f;
		float[][] pieces = {
			new[] { b.min.x, b.max.x, b.min.z, at.z - h }, new[] { b.min.x, b.max.x, at.z + h, b.max.z },
			new[] { b.min.x, at.x - h, at.z - h, at.z + h }, new[] { at.x + h, b.max.x, at.z - h, at.z + h },
		};
		for (int i = 0; i < pieces.Length; i++) {
			float[] p = pieces[i];
			BoxCollider piece = i == 0 ? box : floor.AddComponent<BoxCollider>();
			piece.center = new Vector3((p[0] + p[1]) / 2f, b.center.y, (p[2] + p[3]) / 2f) - floor.transform.position;
			piece.size = new Vector3(p[1] - p[0], b.size.y, p[3] - p[2]);
		}
	}

	// A door with a sliding puzzle as its lock.
	static T Door<T, TLock>(string name, Transform parent, Vector3 at) where T : ActiveObject_door where TLock : MiniGame_Puzzle_core {
		T door = Door<T>(name, parent, at);
		door.activeGames = new[] { PuzzleGame<TLock>().gameObject };
		return door;
	}

	// A door (opened at once), its model opening by its clip, the collider that opens the way, and the save element that opens it again on a load.
	static T Door<T>(string name, Transform parent, Vector3 at) where T : ActiveObject_door {
		T door = Thing<T>(name, parent, Type_activeObject.item, at, true);
		door.activeGames = new GameObject[0];
		door.gameObject.AddComponent<SaveElement>();
		if (door is ActiveObject_doorKey key) {
			key.messageBeforeKey = 39;	// "I need a key"
			key.messageAfterKey = 40;	// "It's open"
		}
		door.type_material = Type_material.metal;
		door.experienceToAdd = 5;
		door.doorObject = Build.Obj(name + "Model", parent);
		Build.Anim(door.doorObject, Build.Clip("open", 1f));
		door.doorAnimationName = "open";
		door.shouldDestroyAfter = true;
		door.doorObject.AddComponent<DoorDestroyAfterAnimation>();
		door.colliderOpened = Build.Obj(name + "Opened", parent, false);
		return door;
	}

	// An object of the level: the script on a box at a point, with (if asked) the spot a step south where the hero stands to act on it.
	public static T Thing<T>(string name, Transform parent, Type_activeObject type, Vector3 at, bool approach) where T : ActiveObject {
		T o = Build.Add<T>(name, parent);
		o.typeOfObject = type;
		o.transform.position = at;
		o.gameObject.AddComponent<BoxCollider>();
		if (approach) o.target_defaultMovement = new[] { Point(name + "Spot", new Vector3(at.x, 0f, at.z - 1f), o.transform) };
		return o;
	}

	public static Transform Point(string name, Vector3 at, Transform parent = null) {
		Transform t = Build.Obj(name, parent).transform;
		t.position = at;
		return t;
	}

	// A script on a trigger box of the given size at a point.
	static T Trigger<T>(string name, Transform parent, Vector3 at, Vector3 size) where T : Component {
		T t = Build.Add<T>(name, parent);
		if (at != Vector3.zero) t.transform.position = at;
		BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return t;
	}

	// A jump point: where the hero takes off, where he lands, and the tween that carries him there and ends the jump.
	static Transform Jump(string name, Transform parent, Vector3 from, Vector3 to) {
		JumpPoint j = Build.Add<JumpPoint>(name, parent);
		j.transform.position = from;
		j.targetPoint = Point(name + "Landing", to, parent);
		GameObject e = Build.Obj(name + "Event", j.transform);
		j.eventPoint = Tween(e, iTweenEvent.TweenType.MoveTo, "position", j.targetPoint, "time", 1f, "onstart", "startJumping", "onstarttarget", j.gameObject,
			"oncomplete", "StopJumping", "oncompletetarget", j.gameObject);
		return j.transform;
	}
}
