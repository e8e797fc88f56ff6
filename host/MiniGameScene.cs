// The mini-games' views, each as far as its core reads it, on the level objects that open them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	const int MINI_GAME_XP = 20;	// what each object gives once, through its afterSucces(true)
	const int SAFE_DIGITS = 4;	// one wheel per level-2 note
	const int TALK_BUTTONS = 4;
	const int TALK_STEPS = 7;	// MiniGame_Talk_core.ENDING_NUMBER: the longest sequence shown
	// Level 2's quests (Translator): 0 the parts of the code (the notes), 1 the prison key (the prison guard), 2 the passage to the crypt.
	const int LEVEL2_NOTES_QUEST = 0;
	const int LEVEL2_PASSAGE_QUEST = 2;

	// Level 1 east of the spawn: an object per mini-game (the door and the trap with the puzzle and disarm games are the
	// world's). Level 2: the safe and the four notes whose digits open it. Levels 4 and 8: the NPCs' talk game.
	static partial void BuildMiniGames(int levelID, LevelManager lm, Transform sector) {
		switch (lm) {
		case LevelManager_level2:
			// The safe's door is the hidden passage to the crypt.
			ActiveObject_usableFinish safe = Usable<ActiveObject_usableFinish>("safe", sector, new Vector3(6f, 0f, 0f), SafeGame());
			safe.targetObjectiveID = LEVEL2_PASSAGE_QUEST;
			safe.gameObject.AddComponent<SaveElement_Usable>();
			for (int i = 0; i < SAFE_DIGITS; i++) {
				ActiveObject_usableNote_level2 note = Usable<ActiveObject_usableNote_level2>("note" + i, sector, new Vector3(8f, 0f, 3f * i - 4.5f), null);
				note.noteID = i;
				note.targetObjectiveID = LEVEL2_NOTES_QUEST;
				note.gameObject.AddComponent<SaveElement_Usable>();	// on a load the note is back in the inventory
			}
			return;
		case LevelManager_level4 l4:
			Talkers(l4.npcs);
			return;
		case LevelManager_level8 l8:
			Talkers(l8.npcs);
			return;
		}
		if (levelID != 1) return;
		Usable<ActiveObject_usable>("craneChest", sector, new Vector3(6f, 0f, -6f), CraneGame());
		Usable<ActiveObject_usable>("weightsChest", sector, new Vector3(6f, 0f, -3f), WeightsGame());
		Usable<ActiveObject_usable>("drawingChest", sector, new Vector3(6f, 0f, 3f), DrawingGame());
		Usable<ActiveObject_usable>("ballChest", sector, new Vector3(6f, 0f, 6f), BallGame<MiniGame_GyroscopeBall_core>());
		Usable<ActiveObject_usable>("tutorialBallChest", sector, new Vector3(6f, 0f, 9f), BallGame<MiniGame_GyroscopeBall_tutorialCore>());
	}

	// An object whose use opens the game (none: used at once), giving XP once.
	static T Usable<T>(string name, Transform sector, Vector3 at, MiniGame_core game) where T : ActiveObject_usable {
		T usable = Thing<T>(name, sector, Type_activeObject.item, at, false);
		usable.experienceToAdd = MINI_GAME_XP;
		usable.activeGames = game ? new[] { game.gameObject } : new GameObject[0];
		return usable;
	}

	static void Talkers(ActiveObject_npc[] npcs) {
		GameObject talk = TalkGame().gameObject;
		foreach (ActiveObject_npc npc in npcs) npc.activeGames = new[] { talk };
	}

	// A mini-game prefab with its core on the root.
	public static T Game<T>(string name) where T : MiniGame_core { return Engine.NewPrefab(name).AddComponent<T>(); }

	// The help container with its text inside, so that the text hides with it; the core's other references are placeholders.
	static T Helped<T>(T prefab) where T : MiniGame_core {
		UiFields(prefab, UiField(prefab, "helpContainer", prefab.transform).transform, "helpText");
		Build.Placeholders(prefab, prefab.transform);
		return prefab;
	}

	public static MiniGame_Disarm_forceField ForceField(MiniGame_Disarm_core game, Transform bar, float x) {
		MiniGame_Disarm_forceField field = Build.Add<MiniGame_Disarm_forceField>(x < 0f ? "leftField" : "rightField", bar);
		field.transform.localPosition = new Vector3(x, 0f, 0f);
		field.wskaznikObject = game.wskaznikObject;
		Trigger2D(field.gameObject, new Vector2(20f, 20f));
		return field;
	}

	public static void Trigger2D(GameObject go, Vector2 size) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
	}

	// The disarm bar: the pointer between the two force fields, and the active field laid along it.
	public static MiniGame_Disarm_core DisarmGame() {
		MiniGame_Disarm_core prefab = Game<MiniGame_Disarm_core>("trapGame");
		Transform bar = Build.Obj("bar", prefab.transform).transform;
		bar.localScale = new Vector3(0.01f, 0.01f, 1f);	// a canvas: 100 units to the metre
		prefab.backgroundField = Build.Ui("background", bar).GetComponent<RectTransform>();
		prefab.backgroundField.sizeDelta = new Vector2(200f, 20f);
		prefab.wskaznikObject = Build.Obj("pointer", bar);
		prefab.wskaznikObject.transform.localPosition = new Vector3(-90f, 0f, 0f);
		prefab.wskaznikObject.AddComponent<Rigidbody2D>();
		prefab.wskaznikObject.AddComponent<BoxCollider2D>().size = new Vector2(4f, 20f);
		prefab.leftField = ForceField(prefab, bar, -110f);
		prefab.rightField = ForceField(prefab, bar, 110f);
		// The active field: an upright filled image on a track turned a quarter to lie along the bar, its trigger inside.
		Transform track = Build.Obj("track", bar).transform;
		track.localPosition = new Vector3(-100f, 0f, 0f);
		track.localRotation = Quaternion.Euler(0f, 0f, -90f);
		prefab.activeField = Build.Add<Image>("activeField", track).gameObject;
		prefab.activeField.GetComponent<RectTransform>().sizeDelta = new Vector2(20f, 200f);
		prefab.activeFieldCollider = Build.Ui("activeFieldCollider", prefab.activeField.transform).GetComponent<RectTransform>();
		Trigger2D(prefab.activeFieldCollider.gameObject, new Vector2(20f, 1f));
		prefab.activeFieldCollider.gameObject.AddComponent<MiniGame_Disarm_activeField>().coreScript = prefab;
		Build.Placeholders(prefab, prefab.transform);
		return prefab;
	}

	// The sliding puzzle (or its tutorial variant, timed for its achievement): nine pieces in a container, each on its holder, and the four arrows.
	public static T PuzzleGame<T>() where T : MiniGame_Puzzle_core {
		T prefab = Game<T>("puzzleGame");
		prefab.elementsInRow = 3;
		prefab.puzzleContainer = Build.Obj("puzzleContainer", prefab.transform);
		prefab.puzzlesGameObjects = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			GameObject piece = Build.Obj("piece" + i, prefab.puzzleContainer.transform);
			piece.transform.localPosition = Holder(i);
			piece.AddComponent<MeshRenderer>();
			piece.AddComponent<MiniGame_Puzzle_piece>();
			prefab.puzzlesGameObjects[i] = piece;
		}
		prefab.nawigationArrows = Build.Objs("arrow", prefab.transform, 4);
		return Helped(prefab);
	}

	// Puzzle holders, row by row from the top; piece i starts on holder i.
	public static Vector3 Holder(int h) { return new Vector3((h % 3 - 1) * 1.5f, (1 - h / 3) * 1.5f, 0f); }

	// The safe: a slot per note of level 2 and a wheel per digit.
	static MiniGame_Sejf_core SafeGame() {
		MiniGame_Sejf_core prefab = Game<MiniGame_Sejf_core>("safeGame");
		prefab.notesObjects = Build.Objs("note", prefab.transform, SAFE_DIGITS);
		prefab.notesTexts = prefab.notesObjects.Select((n, i) => Build.Text("noteText" + i, n.transform)).ToArray();
		for (int i = 0; i < SAFE_DIGITS; i++) {
			MiniGame_Sejf_wybierajlo wheel = Build.Add<MiniGame_Sejf_wybierajlo>("wheel" + i, prefab.transform);
			wheel.transform.localPosition = new Vector3(2f * i - 3f, 0f, 0f);
			wheel.transform.localRotation = Quaternion.Euler(270f, 14f, 0f);	// at rest on digit 1
			wheel.coreScript = prefab;
			wheel.myID = i;
		}
		return Helped(prefab);
	}

	// The scales: a beam whose ends carry the two pans (each showing its weight), and five weights below.
	static MiniGame_Odwazniki_core WeightsGame() {
		MiniGame_Odwazniki_core prefab = Game<MiniGame_Odwazniki_core>("weightsGame");
		Transform root = prefab.transform;
		prefab.zapadkaObject = Build.Obj("beam", root);
		prefab.zapadkaObject.transform.localPosition = new Vector3(0f, 2f, 0f);
		prefab.connectors = new Transform[2];
		prefab.connected = new Transform[2];
		prefab.waypoints = new Transform[2];
		prefab.weightText = new GameObject[2];
		for (int s = 0; s < 2; s++) {
			float x = s == 0 ? -3f : 3f;
			prefab.connectors[s] = Build.Obj("beamEnd" + s, prefab.zapadkaObject.transform).transform;
			prefab.connectors[s].localPosition = new Vector3(0f, -x, 0f);	// the beam turned (270, 90, 0) lays its y along -x
			prefab.connected[s] = Build.Obj("pan" + s, root).transform;
			prefab.weightText[s] = Build.Add<TextMesh>("panWeight" + s, prefab.connected[s]).gameObject;
			prefab.weightText[s].transform.localPosition = new Vector3(0f, 1f, 0f);
			prefab.waypoints[s] = Build.Obj("abovePan" + s, root).transform;
			prefab.waypoints[s].localPosition = new Vector3(x, 4f, 0f);
		}
		prefab._tMainOdwazniki = Build.Obj("weights", root).transform;
		prefab.odwazniki = new MiniGame_Odwazniki_odwaznik[5];
		for (int i = 0; i < 5; i++) {
			MiniGame_Odwazniki_odwaznik w = Build.Add<MiniGame_Odwazniki_odwaznik>("weight" + i, prefab._tMainOdwazniki);
			w.transform.localPosition = new Vector3(i - 2f, -2f, 0f);
			w.coreScript = prefab;
			w.myID = i;
			w.weightTextObject = Build.Add<TextMesh>("weightValue" + i, w.transform).gameObject;
			w.waypoints = prefab.connected.Select(pan => Build.Obj("onPan" + i, pan).transform).ToArray();
			prefab.odwazniki[i] = w;
		}
		return Helped(prefab);
	}

	// The drawing: four points in a row on the image, the collider that follows the finger, the line prefab.
	static MiniGame_Drawing_core DrawingGame() {
		MiniGame_Drawing_core prefab = Game<MiniGame_Drawing_core>("drawingGame");
		prefab.gameObject.AddComponent<Lean.LeanTouch>();	// the fingers the drawing reads
		prefab.timeToAnswer = 10f;
		prefab.targetPercent = 0.75f;
		prefab.mainImage = Build.Obj("mainImage", prefab.transform);
		for (int i = 0; i < 4; i++) {
			MiniGame_Drawing_point point = Build.Add<MiniGame_Drawing_point>("point" + i, prefab.mainImage.transform);
			point.transform.localPosition = new Vector3(2f * i - 3f, 0f, -4f);	// 6 in front of the game camera, where strokes are drawn
			SphereCollider c = point.gameObject.AddComponent<SphereCollider>();
			c.radius = 0.3f;
			c.isTrigger = true;
		}
		prefab.drawingCollider = Build.Obj("drawingCollider", prefab.transform);
		prefab.drawingCollider.transform.localPosition = new Vector3(0f, 5f, -4f);
		prefab.drawingCollider.AddComponent<SphereCollider>().radius = 0.2f;
		prefab.drawingCollider.AddComponent<Rigidbody>().isKinematic = true;
		prefab.lineRendererPrefab = Engine.NewPrefab("line");
		prefab.lineRendererPrefab.AddComponent<LineRenderer>();
		return Helped(prefab);
	}

	// The talk: four buttons and a slot per shown step.
	static MiniGame_Talk_core TalkGame() {
		MiniGame_Talk_core prefab = Game<MiniGame_Talk_core>("talkGame");
		prefab.activeButtonImages = Build.Many<Image>("talkButton", prefab.transform, TALK_BUTTONS);
		prefab.normalColor = Color.white;
		prefab.correctColor = Color.green;
		prefab.chooseColor = Color.yellow;
		prefab.sequenceImages_bg = Build.Objs("sequenceBg", prefab.transform, TALK_STEPS);
		prefab.sequenceImages_ok = Build.Objs("sequenceOk", prefab.transform, TALK_STEPS);
		prefab.messageText = Build.Text("talkText", prefab.transform);
		Build.Placeholders(prefab, prefab.transform);
		return prefab;
	}

	// The crane: the sideways key block, an upright block in its way, and the exit's trigger beyond.
	static MiniGame_Suwnica_core CraneGame() {
		MiniGame_Suwnica_core prefab = Game<MiniGame_Suwnica_core>("craneGame");
		Block<MiniGame_Suwnica_key>(prefab, "keyBlock", 0f, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		Block<MiniGame_Suwnica_block>(prefab, "block", 2f, RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		MiniGame_Suwnica_exit exit = Build.Add<MiniGame_Suwnica_exit>("exit", prefab.transform);
		exit.transform.localPosition = new Vector3(4f, 0f, 0f);
		exit.coreScript = prefab;
		exit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		return prefab;
	}

	// A block on its axis: still until a finger takes it, then stopped by the others; the crane's plane has no gravity.
	static void Block<T>(MiniGame_Suwnica_core game, string name, float x, RigidbodyConstraints axis) where T : MiniGame_Suwnica_block {
		T block = Build.Add<T>(name, game.transform);
		block.transform.localPosition = new Vector3(x, 0f, 0f);
		block.coreScript = game;
		Rigidbody body = block.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		body.constraints = axis;
		block.gameObject.AddComponent<BoxCollider>();
	}

	// The ball game: the ball on a platform the finger turns; off its right end the ball drops into the win box, off its left
	// end onto the death floor.
	static T BallGame<T>() where T : MiniGame_GyroscopeBall_core {
		T prefab = Game<T>("ballGame");
		prefab._tLockRotation = Build.Obj("platform", prefab.transform).transform;
		prefab._tLockRotation.gameObject.AddComponent<BoxCollider>().size = new Vector3(4f, 0.2f, 1f);
		GameObject ball = Build.Add<MiniGame_GyroscopeBall_zapadka>("ball", prefab.transform).gameObject;
		ball.transform.localPosition = new Vector3(0f, 0.3f, 0f);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.2f;
		MiniGame_GyroscopeBall_win win = Build.Add<MiniGame_GyroscopeBall_win>("winBox", prefab.transform);
		win.transform.localPosition = new Vector3(3.1f, -1.5f, 0f);
		win.gameObject.AddComponent<BoxCollider>().size = new Vector3(3f, 0.6f, 1f);
		win.mainGameScript = prefab;
		MiniGame_GyroscopeBall_death death = Build.Add<MiniGame_GyroscopeBall_death>("deathFloor", prefab.transform);
		death.transform.localPosition = new Vector3(0f, -5f, 0f);
		death.gameObject.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 1f);
		death.mainGameScript = prefab;
		Build.Placeholders(prefab, prefab.transform);
		return prefab;
	}
}
