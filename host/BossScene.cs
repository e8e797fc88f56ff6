// The levels' bosses with their triggers and special buttons, the hammer's armour, level 3's crypt and skeleton, and level 4's knights and doors.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes {
	// Each boss stands north of the spawn, facing the trigger where `tap Floor` takes the hero (the floor's pivot).
	static readonly Vector3 BOSS_TRIGGER = new Vector3(0f, 0f, FLOOR_PIVOT_AHEAD);
	static readonly Vector3 BOSS_AT = new Vector3(0f, 0f, 7f);
	const int KEY_FOUND_MESSAGE = 35;	// searchWords: "I found the key"
	const int LEVEL2_KEY_QUEST = 1;	// "Find the key to the prison"
	const int LEVEL4_COMMANDER_QUEST = 1;	// "Get rid of the Guard Commander"
	const int LEVEL4_HOUSE_QUEST = 3;	// "Check Cedrik the merchant's house"
	const int LEVEL3_EXIT_QUEST = 1;	// "Find the way out from the Crypt"
	const int LEVEL4_KNIGHTS = 10;	// LevelManager_level4.MAX_ENEMIES_TO_KILL
	const float SPECIAL_DURATION = 3f;
	const float GUARD_SHIELD = 5f;	// time for fifteen typed taps (the host settles 0.2 s after each command)
	const float COMMANDER_SHIELD = 1f;

	static partial void BuildBosses(int levelID, LevelManager lm, Transform sector) {
		switch (levelID) {
		case 2:
			Boss_02_prisonGuard guard = Boss<Boss_02_prisonGuard>("prisonGuard", lm, 30f);
			guard.specialAttackPrefab = TapShield();
			guard.specialAttackDuration = GUARD_SHIELD;
			guard.target_activeObject = new ActiveObject[] { Door<ActiveObject_doorKey>("cellDoor", sector, new Vector3(-6f, 0f, 0f)) };
			guard.afterKillMessage = KEY_FOUND_MESSAGE;
			guard.targetObjectiveID = LEVEL2_KEY_QUEST;
			Trigger<Boss2_trigger>("Boss2_trigger", sector, BOSS_TRIGGER, new Vector3(2f, 2f, 2f));
			break;
		case 3:
			Level3Crypt(lm, sector);
			break;
		case 4:
			Level4Knights((LevelManager_level4)lm, sector);
			break;
		case 5:
			Boss_05_hammer hammer = Boss<Boss_05_hammer>("hammer", lm, 300f);
			hammer.specialAttackPrefab_Correct = HammerButton<MiniGame_Attack_boss05Button_Correct>("hammerSwipe").gameObject;
			hammer.specialAttackPrefab_Fake = HammerButton<MiniGame_Attack_boss05Button_Fake>("hammerFalseSwipe").gameObject;
			hammer.specialAttackDuration = SPECIAL_DURATION;
			hammer.armorPrefab = Engine.NewPrefab("armorItem");
			hammer.armorPrefab.AddComponent<EquipmentItem_Prefab>().eqID = PlayerEquipment.HEALTH_ARMOR_LEVEL_1;
			Trigger<Boss5_trigger>("Boss5_trigger", sector, BOSS_TRIGGER, new Vector3(2f, 2f, 2f)).specialCanvas = UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level5>();
			break;
		case 7:
			Boss_07_cedric cedric = Boss<Boss_07_cedric>("cedric", lm, 100f);
			cedric.specialAttackPrefab = NumbersSpecial();
			cedric.specialAttackDuration = 10f;
			Trigger<Boss7_trigger>("Boss7_trigger", sector, BOSS_TRIGGER, new Vector3(2f, 2f, 2f)).specialCanvas = UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level7>();
			break;
		}
	}

	// A boss (or a level's enemy) facing the hero's way in, appended to the level's enemies.
	static T Boss<T>(string name, LevelManager lm, float health, Vector3? at = null, bool active = true) where T : ActiveObject_enemy {
		T boss = Enemy<T>(Build.Obj(name, null, active), at ?? BOSS_AT, health);
		boss.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		lm.enemiesContainer.enemies = lm.enemiesContainer.enemies.Append(boss).ToArray();
		return boss;
	}

	// Level 3: the skeleton king behind his trigger (which closes the door behind the hero), his guards' spawn place, a plain
	// skeleton, and the exit (the last objective) shown only while the hero stands in its trigger, south of the spawn.
	static void Level3Crypt(LevelManager lm, Transform sector) {
		Boss_03_skeletonKing king = Boss<Boss_03_skeletonKing>("skeletonKing", lm, 200f);
		king.specialAttackPrefab = SwipeSpecial();
		king.specialAttackDuration = 5f;
		king.spawnPlaces = new[] { Build.Obj("spawnPlace", sector).transform };
		king.spawnPlaces[0].position = BOSS_AT + new Vector3(1f, 0f, -1f);
		king.guardPrefab = Engine.NewPrefab("skeletonGuard");
		Enemy<Boss_03_skeletonGuard>(king.guardPrefab, Vector3.zero, 1f);
		Level3_bossTrigger trigger = Trigger<Level3_bossTrigger>("Level3_bossTrigger", sector, BOSS_TRIGGER, new Vector3(2f, 2f, 2f));
		trigger.gameObject.AddComponent<SaveElement_Level3Boss>();	// a save after the fight began leaves the trigger out
		trigger.bossObject = king.gameObject;
		trigger.doorColliderToShow = Build.Obj("doorCollider", sector);
		trigger.closeDoor = Build.Obj("bossDoor", sector);
		trigger.closeDoor.transform.position = new Vector3(0f, 0f, 1.5f);
		Build.Anim(trigger.closeDoor, Build.Clip("close-out", 2f));

		ActiveObject_usableFinish exit = Thing<ActiveObject_usableFinish>("exit", sector, Type_activeObject.item, new Vector3(0f, 0f, -4f), true);
		exit.targetObjectiveID = LEVEL3_EXIT_QUEST;
		exit.experienceToAdd = 20;
		Trigger<Level3_exitTrigger>("Level3_exitTrigger", sector, exit.transform.position, new Vector3(4f, 2f, 4f)).exitObject = exit.gameObject;
		// A plain skeleton east of the spawn, outside the king's fight.
		Boss<Enemy_skeletonGrunt>("skeleton0", lm, LEVEL1_GUARD_HEALTH, new Vector3(8f, 0f, -2f)).gameObject.AddComponent<SaveElement_Enemy>();
	}

	// Level 4: the ten knights the kill counter counts (in a row far north, out of each other's sight), the commander that
	// bossSummon brings within sight of the jump target (his kill marks his objective), and the finish and teleport doors with their icons beside the jump target.
	static void Level4Knights(LevelManager_level4 l4, Transform sector) {
		for (int i = 0; i < LEVEL4_KNIGHTS; i++) Boss<ActiveObject_enemy>("knight" + i, l4, 10f, new Vector3(8f * i - 36f, 0f, 20f)).gameObject.AddComponent<SaveElement_Enemy>();
		Boss_04_commander commander = Boss<Boss_04_commander>("commander", l4, 30f, new Vector3(0f, 0f, 8f), false);
		commander.specialAttackPrefab = TapShield();
		commander.specialAttackDuration = COMMANDER_SHIELD;
		ActiveObject_usableFinish quest = Thing<ActiveObject_usableFinish>("commanderQuest", commander.transform, Type_activeObject.item, commander.transform.position, true);
		quest.targetObjectiveID = LEVEL4_COMMANDER_QUEST;
		commander.target_activeObject = new ActiveObject[] { quest };
		l4.bossSummon.summoningElements = new[] { commander.gameObject };
		Build.Add<SaveElement_Summoned>("commanderSave", sector).mySummonedObject = commander;	// on its own holder: a save finds only active elements

		Door<ActiveObject_usableDoorFinish>("finishDoor", l4, sector, new Vector3(2f, 0f, 4f)).targetObjectiveID = LEVEL4_HOUSE_QUEST;
		ActiveObject_usableDoorTeleport teleport = Door<ActiveObject_usableDoorTeleport>("teleportDoor", l4, sector, new Vector3(-2f, 0f, 4f));
		teleport.targetTransform = Build.Obj("teleportTarget", sector).transform;
		teleport.targetTransform.position = new Vector3(-20f, 0f, 20f);
	}

	// A level-4 door and its icon (named "<door>Icon") on the special canvas.
	static T Door<T>(string name, LevelManager_level4 l4, Transform sector, Vector3 pos) where T : ActiveObject_usable {
		T door = Thing<T>(name, sector, Type_activeObject.item, pos, true);
		ActiveDoors_Icon icon = Build.Ui(name + "Icon", l4.specialCanvas.transform).AddComponent<ActiveDoors_Icon>();
		icon.activeObject = door;
		typeof(T).GetField("signObject").SetValue(door, icon);
		typeof(T).GetField("myRenderer").SetValue(door, door.gameObject.AddComponent<MeshRenderer>());
		return door;
	}

	static GameObject Blood() { return TimedPrefab<MiniGame_attack_blood>("blood", "DestroyThis").gameObject; }

	// Prison guard and commander: a shield tapped fifteen times, else a heavy blow when it runs out.
	static GameObject TapShield() {
		MiniGame_Attack_boss02Button b = TimedPrefab<MiniGame_Attack_boss02Button>("tapShield", "AttackPlayer");
		b.clickCounterText = Build.Text("clickCounter", b.transform);
		b.bloodPrefab = Blood();
		return b.gameObject;
	}

	// Hammer: an arrow to swipe along (the true button) or against (the false one) before it runs out.
	static T HammerButton<T>(string name) where T : Component {
		T b = TimedPrefab<T>(name, "AttackPlayer");
		typeof(T).GetField("_tArrow").SetValue(b, Build.Obj("arrow", b.transform).transform);
		typeof(T).GetField("bloodPrefab").SetValue(b, Blood());
		return b;
	}

	// Skeleton king: four arrows to swipe before its counter runs out (UseMiss).
	static GameObject SwipeSpecial() {
		GameObject prefab = Engine.NewPrefab("swipeSpecial");
		prefab.AddComponent<RectTransform>();
		MiniGame_Attack_boss03Button b = prefab.AddComponent<MiniGame_Attack_boss03Button>();
		b.swipeText = Build.Text("swipeText", prefab.transform);
		b.infoGO = Build.Text("swipeInfo", prefab.transform).gameObject;
		b.swipeContainers = Build.Objs("swipe", prefab.transform, 4);
		b.swipeArrows = new Transform[4];	// read by `swipeArrowN.get_localEulerAngles`: z 0 right, 90 up, 180 left, 270 down
		for (int i = 0; i < 4; i++) b.swipeArrows[i] = Build.Obj("swipeArrow" + i, b.swipeContainers[i].transform).transform;
		MiniGame_Attack_boss03Counter counter = Build.Add<MiniGame_Attack_boss03Counter>("counter", prefab.transform);
		counter.buttonCore = b;
		b.counterAnimator = counter.gameObject.AddComponent<Animator>();
		b.counterAnimator.AddState("timer", Build.Clip("counter", 1f, "UseMiss", 1f));
		return prefab;
	}

	// Cedric's stun: six numbered buttons to tap in order before the counter runs out.
	static GameObject NumbersSpecial() {
		MiniGame_Attack_boss07Special s = TimedPrefab<MiniGame_Attack_boss07Special>("numbersSpecial", "MissEnemy");
		s.counterAnimator = s.GetComponent<Animator>();
		s.infoText = Build.Text("numbersInfo", s.transform);
		s.buttonTexts = Build.Many<UnityEngine.UI.Text>("number", s.transform, 6);
		s.buttonObjects = Array.ConvertAll(s.buttonTexts, t => t.gameObject);
		return s.gameObject;
	}
}
