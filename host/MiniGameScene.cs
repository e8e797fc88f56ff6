// The mini-games' views, each as far as its core reads it, on the level objects that open them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	// A mini-game prefab with its core on the root.
	public static T Game<T>(string name) where T : MiniGame_core { return Engine.NewPrefab(name).AddComponent<T>(); }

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

	// The tutorial puzzle: nine pieces in a container, each on its holder, and the four arrows.
	public static MiniGame_Puzzle_tutorialCore PuzzleGame() {
		MiniGame_Puzzle_tutorialCore prefab = Game<MiniGame_Puzzle_tutorialCore>("puzzleGame");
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
		Build.Placeholders(prefab, prefab.transform);
		return prefab;
	}

	// Puzzle holders, row by row from the top; piece i starts on holder i.
	public static Vector3 Holder(int h) { return new Vector3((h % 3 - 1) * 1.5f, (1 - h / 3) * 1.5f, 0f); }
}
