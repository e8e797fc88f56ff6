// Scenes 3..10, levels 1..8: the level manager with its objectives and inventory window prefabs, enemies, a sector with the spawn point and floor, the special canvas and level 1's tutorial.
using System;
using System.Collections.Generic;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	// Per level 1..8 (index 0 unused): MainMenu.levelMax_experience, and the quests Translator writes (objective i shows questDescriptions[i]).
	static readonly int[] LEVEL_MAX_EXPERIENCE = { 0, 130, 285, 200, 250, 335, 405, 305, 20 };
	static readonly int[] LEVEL_QUESTS = { 0, 1, 3, 2, 4, 1, 1, 2, 1 };
	// Level 2's inventory: the equipment, map and notes sub-windows (ShowTip opens 1, a found note 2), and the notes of the safe code.
	const int LEVEL2_SUBWINDOWS = 3;
	const int LEVEL2_NOTES = 4;
	// Level 4's intro: the camera flight, the hero's jump, the camera back (LevelManager_level4.endStartJumping: 2 s) make STARTING_ANIMATION_TIME.
	const float INTRO_FLIGHT = 5f;
	const float INTRO_JUMP = 1f;
	const int LEVEL4_VILLAGERS = 2;
	const int LEVEL4_VILLAGERS_QUEST = 2;	// "Ask villagers who is responsible..." (0 the ten kills, 1 the commander)
	// Level 1's tutorial boards by the first of their Translator.tutorialWords (67 words, boardTexts[i] = tutorialWords[i]);
	// board 14 is the gyroscope ball's "latch stuck" board (MiniGame_GyroscopeBall_core).
	static readonly int[] TUTORIAL_BOARDS = { 0, 4, 6, 8, 10, 13, 15, 17, 18, 20, 22, 24, 26, 27, 28, 30, 32, 34, 36, 38, 40, 42, 43, 44, 46, 48, 50, 52, 56, 59, 65 };
	const int TUTORIAL_WORDS = 67;
	// The boards other than plain ones (which go on by their buttons): "Assassination" opens the radial menu on an enemy, then
	// "Combat" waits hidden until the assassination game ends; "Traps" opens it on a trap, then "Disarming traps" waits out the
	// disarm game; "Character window" opens it on the hero.
	static readonly Dictionary<int, Type> TUTORIAL_BOARD_KINDS = new Dictionary<int, Type> {
		{ 2, typeof(TutorialBoard_AssassinateStart) }, { 3, typeof(TutorialBoard_Blank) },
		{ 16, typeof(TutorialBoard_Disarm) }, { 17, typeof(TutorialBoard_Blank) }, { 26, typeof(TutorialBoard_Character) },
	};
	const int TUTORIAL_ICONS = 13;	// Tutorial.activeButtons_pointers codes 1..12, slot 0 unused
	const float OUTRO_CLIP = 5f;	// level 3's ending book shows its OK button when its clip ends
	const float FLOOR_PIVOT_AHEAD = 3f;	// the floor's pivot, this far in front of the spawn point

	static partial void BuildLevel(int levelID) {
		GameObject go = Build.Obj("LevelManager");
		go.tag = "LevelManager";	// TutorialBoard, ActiveObject_enemy and SaveElement_DaggerPoint find it by tag
		LevelManager lm = levelID switch {
			2 => go.AddComponent<LevelManager_level2>(),
			3 => go.AddComponent<LevelManager_level3>(),
			4 => go.AddComponent<LevelManager_level4>(),
			8 => go.AddComponent<LevelManager_level8>(),
			_ => go.AddComponent<LevelManager>(),
		};
		lm.levelID = levelID;
		lm.chapterID = levelID < LevelManager.CHAPTER1_LEVEL_MIN ? 0 : 1;
		lm.maxExperience = LEVEL_MAX_EXPERIENCE[levelID];
		lm.objectivesWindow = ObjectivesWindow(LEVEL_QUESTS[levelID]);
		lm.inventoryWindow = InventoryWindow(levelID == 2);
		lm.enemiesContainer = Build.Add<EnemiesContainer>("EnemiesContainer");
		Build.Add<PlaylistController>("PlaylistController_normal");	// Player.OnAwakeLevel starts the level music on it

		// One sector holding the spawn point and, under it, the floor a tap walks the hero on (its top at the spawn point's height).
		GameObject sector = Build.Obj("Sector0");
		lm.levelSectors = new[] { sector };
		Build.Obj("PlayerSpawnPoint", sector.transform).tag = "PlayerSpawnPoint";
		ActiveObject floor = Build.Add<ActiveObject>("Floor", sector.transform);
		floor.typeOfObject = Type_activeObject.floor;
		floor.gameObject.layer = 8;	// PlayerInterface.SetActiveObject raycasts layer 8 only
		floor.transform.localPosition = new Vector3(0f, 0f, FLOOR_PIVOT_AHEAD);	// `tap Floor` lands ahead of the hero, so the tap walks him there
		BoxCollider box = floor.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, -0.5f, -FLOOR_PIVOT_AHEAD);
		box.size = new Vector3(100f, 1f, 100f);

		Transform canvas = Build.Ui("LevelCanvas").transform;
		SpecialLevelCanvas special = SpecialCanvas(levelID, lm);
		switch (lm) {
		case LevelManager_level2 l2:
			// The pulsing tip button: its outer image on the button, the inner one inside.
			GameObject tip = UiField(l2, "_tButton", UiField(l2, "EI", canvas).transform);
			l2._tButton.position = new Vector3(Screen.width - 60f, Screen.height - 60f, 0f);	// top right: Start makes the tip's touch area from it
			l2.outsideImage = tip.AddComponent<Image>();
			UiField(l2, "insideImage", tip.transform);
			UiFields(l2, UiField(l2, "RotationInfo", canvas).transform, "RotationDesc_title", "RotationDesc_text");
			break;
		case LevelManager_level3 l3:
			l3.playerLight = Engine.NewPrefab("playerLight");
			l3.playerLight.AddComponent<Light>();
			OutroScript outro = UiField(l3, "endingBook", canvas).AddComponent<OutroScript>();
			outro.nextLevelToLoad = LevelManager.CHAPTER1_LEVEL_MIN;	// the menu book opens at chapter 2
			UiFields(outro, outro.transform, "outroImage", "outroText", "okButton");
			Build.Anim(outro.gameObject, Build.Clip("outro", OUTRO_CLIP, "showExtraButtons", OUTRO_CLIP)).playAutomatically = true;
			break;
		case LevelManager_level4 l4:
			Level4Intro(l4, sector.transform);
			l4.specialCanvas = (SpecialLevelCanvas_level4)special;
			l4.arrowToDestroy = l4.specialCanvas.arrowObject_GO;
			l4.bossSummon = Build.Add<SummoningContainer>("bossSummon");
			Level4Villagers(l4, sector.transform);
			break;
		case LevelManager_level8 l8:
			SpecialLevelCanvas_level8 c8 = (SpecialLevelCanvas_level8)special;
			c8.finishNPC = Npc<ActiveObject_npcFinish_Level8>("villageLeader", sector.transform, new Vector3(3f, 0f, 3f));
			c8.cedrikNPC = Npc<ActiveObject_npcCedrik_Level8>("cedrik", sector.transform, new Vector3(-3f, 0f, 3f));
			l8.npcs = new ActiveObject_npc[] { c8.finishNPC, c8.cedrikNPC };	// the leader's dialog, then Cedrik's
			c8._tCedrik = c8.cedrikNPC.transform;
			c8.cedrikAnimator = c8.cedrikNPC.gameObject.AddComponent<Animator>();
			c8.cedrikCollider = c8.cedrikNPC.gameObject.AddComponent<BoxCollider>();	// made a trigger when the hero goes for him
			break;
		}
		Build.Placeholders(special, special.transform);
		if (levelID == 1) BuildTutorial(go, canvas);
		// What each level holds for its jobs, after the tutorial, whose boards point at some of it.
		BuildEnemies(levelID, lm, sector.transform);
		BuildWorld(levelID, lm, sector.transform);
		BuildMiniGames(levelID, lm, sector.transform);
		BuildBosses(levelID, lm, sector.transform);
	}

	static partial void BuildEnemies(int levelID, LevelManager lm, Transform sector);
	static partial void BuildWorld(int levelID, LevelManager lm, Transform sector);
	static partial void BuildMiniGames(int levelID, LevelManager lm, Transform sector);
	static partial void BuildBosses(int levelID, LevelManager lm, Transform sector);

	// The objectives window prefab: one Objective per quest, each with its text and its (hidden) done mark.
	static GameObject ObjectivesWindow(int quests) {
		GameObject window = UiPrefab("objectivesWindow");
		ObjectivesContainer container = window.AddComponent<ObjectivesContainer>();
		container.objectives = Build.Many<Objective>("objective", window.transform, quests);
		for (int i = 0; i < quests; i++) {
			Objective o = container.objectives[i];
			o.translationID = i;
			o.objectiveText = Build.Text("objectiveText" + i, o.transform);
			o.doneObject = Build.Ui("objectiveDone" + i, o.transform, false);	// doneObjective counts the shown marks
		}
		return window;
	}

	// The inventory window prefab: the equipment sub-window with a slot and a text per equipment type; level 2 adds its map and notes.
	static GameObject InventoryWindow(bool level2) {
		GameObject window = UiPrefab("inventoryWindow");
		InventoryContainer inventory = level2 ? window.AddComponent<InventoryContainer_level2>() : window.AddComponent<InventoryContainer>();
		inventory.subWindows = Build.Objs("subWindow", window.transform, level2 ? LEVEL2_SUBWINDOWS : 1);
		Transform equipment = inventory.subWindows[0].transform;
		inventory.equipmentSlots = Array.ConvertAll(Build.Objs("equipmentSlot", equipment, PlayerEquipment.ITEM_TYPE_COUNT), s => s.transform);
		inventory.equipmentTexts = Build.Many<Text>("equipmentText", equipment, PlayerEquipment.ITEM_TYPE_COUNT);
		if (inventory is InventoryContainer_level2 notes) {
			Transform map = notes.subWindows[1].transform;
			notes.textMapDescription = Build.Text("textMapDescription", map);
			notes.mapObjects = Build.Objs("mapObject", map, LEVEL2_NOTES);
			notes.notesObjects = Build.Objs("notesObject", notes.subWindows[2].transform, LEVEL2_NOTES);
			notes.notesTexts = new Text[LEVEL2_NOTES];
			for (int i = 0; i < LEVEL2_NOTES; i++) notes.notesTexts[i] = Build.Text("notesText" + i, notes.notesObjects[i].transform);
		}
		return window;
	}

	// The canvas tagged "SpecialLevelCanvas" (NPCs, daggers' curiosity page, boss tutorials), its windows' texts inside the windows.
	static SpecialLevelCanvas SpecialCanvas(int levelID, LevelManager lm) {
		GameObject go = Build.Ui("SpecialLevelCanvas");
		go.tag = "SpecialLevelCanvas";
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);	// screen-sized: icons over doors and NPCs scale screen points by it
		SpecialLevelCanvas canvas;
		switch (levelID) {
		case 4:
			SpecialLevelCanvas_level4 c4 = go.AddComponent<SpecialLevelCanvas_level4>();
			c4.levelManager = (LevelManager_level4)lm;
			UiField(c4, "arrowObject_GO", go.transform).AddComponent<ArrowObject>();
			c4.arrowObject_GO.SetActive(false);	// shown when the finish NPC points the way
			UiFields(c4, UiField(c4, "bossTutorial", go.transform).transform, "bossTutorial_text");
			canvas = c4;
			break;
		case 5:
			SpecialLevelCanvas_level5 c5 = go.AddComponent<SpecialLevelCanvas_level5>();
			c5.levelManager = lm;
			c5.bossTutorialText = Build.Many<Text>("bossTutorialText", UiField(c5, "bossTutorialLayer", go.transform).transform, 3);	// GetLevel5_tutorialStrings
			canvas = c5;
			break;
		case 7:
			SpecialLevelCanvas_level7 c7 = go.AddComponent<SpecialLevelCanvas_level7>();
			c7.levelManager = lm;
			UiFields(c7, UiField(c7, "bossTutorialLayer", go.transform).transform, "bossTutorialText");
			UiFields(c7, UiField(c7, "failLayer", go.transform).transform, "failTitle", "failText");
			canvas = c7;
			break;
		case 8:
			SpecialLevelCanvas_level8 c8 = go.AddComponent<SpecialLevelCanvas_level8>();
			c8.levelManager = (LevelManager_level8)lm;
			UiFields(c8, UiField(c8, "answerWindow", go.transform).transform, "answer1Text", "answer2Text", "answerImage");
			canvas = c8;
			break;
		default:
			canvas = go.AddComponent<SpecialLevelCanvas>();
			break;
		}
		UiFields(canvas, UiField(canvas, "correctWindow", go.transform).transform, "correctText", "correctImage");
		UiFields(canvas, UiField(canvas, "curiosityObject", go.transform).transform, "curiosityTitle", "curiosityText");
		return canvas;
	}

	// Level 4's intro, chained by tween ends: the starting camera's flight ends in endStartCameraMoving_0, the hero's jump
	// (its event point carries him to the jump target) in endStartJumping, whose camera move back ends the intro.
	static void Level4Intro(LevelManager_level4 l4, Transform sector) {
		l4.startingContainer = Build.Obj("startingContainer");
		l4.startingCamera = Build.Obj("startingCamera", l4.startingContainer.transform);
		l4.eventPoint = Tween(l4.startingCamera, iTweenEvent.TweenType.MoveBy, "amount", new Vector3(0f, 0f, 10f), "time", INTRO_FLIGHT, "oncomplete", "endStartCameraMoving_0", "oncompletetarget", l4.gameObject);
		l4.jumpPoint = Build.Add<JumpPoint>("jumpPoint", l4.startingContainer.transform);
		l4.jumpPoint.targetPoint = Build.Obj("jumpTarget", sector).transform;
		l4.jumpPoint.targetPoint.position = new Vector3(0f, 0f, 3f);
		GameObject eventPoint = Build.Obj("jumpEventPoint", l4.jumpPoint.transform);
		l4.jumpPoint.eventPoint = Tween(eventPoint, iTweenEvent.TweenType.MoveTo, "position", l4.jumpPoint.targetPoint, "time", INTRO_JUMP, "oncomplete", "endStartJumping", "oncompletetarget", l4.gameObject);
	}

	static iTweenEvent Tween(GameObject go, iTweenEvent.TweenType type, params object[] args) {
		iTweenEvent e = go.AddComponent<iTweenEvent>();
		e.type = type;
		for (int i = 0; i + 1 < args.Length; i += 2) e.values[(string)args[i]] = args[i + 1];
		return e;
	}

	// Level 4's villagers, whose dialog sets the level manager deals at Awake and after the commander: the first to tell the truth
	// finishes the villagers' objective, shows Cedrik's house (where the canvas arrow points) and its sign, and summons the rogues.
	static void Level4Villagers(LevelManager_level4 l4, Transform sector) {
		GameObject house = Build.Obj("cedrikHouse", sector, false);
		house.transform.position = new Vector3(0f, 0f, -10f);
		GameObject sign = Build.Obj("cedrikSign", sector, false);
		SummoningContainer rogues = Build.Add<SummoningContainer>("rogueSummon", sector);
		ActiveObject_npcFinish_Level4[] villagers = new ActiveObject_npcFinish_Level4[LEVEL4_VILLAGERS];
		for (int i = 0; i < villagers.Length; i++) {
			villagers[i] = Npc<ActiveObject_npcFinish_Level4>("villager" + i, sector, new Vector3(4f * i - 2f, 0f, 6f));
			villagers[i].targetObjectiveID = LEVEL4_VILLAGERS_QUEST;
			villagers[i].cedrikHouse = house;
			villagers[i].cedrikSign = sign;
			villagers[i].rogueSummon = rogues;
		}
		foreach (ActiveObject_npcFinish_Level4 v in villagers) v.connectedNPC = Array.FindAll(villagers, o => o != v);
		l4.npcs = villagers;
		l4.specialCanvas.arrowObject_GO.GetComponent<ArrowObject>().targetTransform = house.transform;
	}

	static T Npc<T>(string name, Transform parent, Vector3 position) where T : ActiveObject_npc {
		T npc = Build.Add<T>(name, parent);
		npc.typeOfObject = Type_activeObject.npc;
		npc.transform.position = position;
		npc.gameObject.AddComponent<SaveElement_Npc>();
		return npc;
	}

	// A tutorial board of its kind by what it asks (TUTORIAL_BOARD_KINDS); the ones that point at a level object carry the marker
	// placed over it. Their targets (the enemy, the trap, the hero) are the level's.
	static TutorialBoard TutorialBoardOf(int b, Transform layer) {
		Type kind = TUTORIAL_BOARD_KINDS.TryGetValue(b, out Type k) ? k : typeof(TutorialBoard);
		TutorialBoard board = (TutorialBoard)Build.Ui("board" + b, layer).AddComponent(kind);
		FieldInfo marker = kind.GetField("objectToMoveThere");
		if (marker != null) marker.SetValue(board, Build.Ui("marker", board.transform).GetComponent<RectTransform>());
		return board;
	}

	// Level 1's tutorial on the level manager: the "TutorialLayer" with its boards (each holding its words) and its own radial menu.
	static void BuildTutorial(GameObject levelManager, Transform canvas) {
		Tutorial tutorial = levelManager.AddComponent<Tutorial>();
		Transform layer = UiField(tutorial, "tutorialObject", canvas).transform;
		layer.name = "TutorialLayer";	// LevelManager.LoadLevel destroys it by name when a save skips the tutorial
		UiField(tutorial, "tutorialSystemButton", layer);
		tutorial.boards = new TutorialBoard[TUTORIAL_BOARDS.Length];
		for (int b = 0; b < TUTORIAL_BOARDS.Length; b++) tutorial.boards[b] = TutorialBoardOf(b, layer);
		tutorial.boardTexts = new Text[TUTORIAL_WORDS];
		for (int b = 0, w = 0; b < TUTORIAL_BOARDS.Length; b++) {
			tutorial.boards[b].gameObject.SetActive(false);
			int end = b + 1 < TUTORIAL_BOARDS.Length ? TUTORIAL_BOARDS[b + 1] : TUTORIAL_WORDS;
			for (; w < end; w++) tutorial.boardTexts[w] = Build.Text("tutorialText" + w, tutorial.boards[b].transform);
		}
		Transform ring = UiField(tutorial, "activeButtons_Container", layer).transform;
		tutorial.activeButtons = Array.ConvertAll(Build.Many<Image>("tutorialActiveButton", ring, RING_SLOTS), im => im.gameObject);
		tutorial.activeButtons_images_gameObjects = new GameObject[TUTORIAL_ICONS];
		for (int i = 1; i < TUTORIAL_ICONS; i++) tutorial.activeButtons_images_gameObjects[i] = Build.Add<Image>("tutorialActiveButtonImage" + i, ring).gameObject;
	}
}
