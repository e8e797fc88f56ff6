// The host's scene builders: each scene holds the objects, references and array sizes that the game's code reads.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	public const int BOOT = 0;
	public const int LOADING = 1;
	public const int MENU = 2;

	// Starts a session in dataPath on scene 0, as the player does at launch.
	public static void Start(string dataPath) {
		Engine.Reset(dataPath);
		Engine.sceneBuilder = BuildScene;
		// The project's script execution order: the level manager wakes after the level's objects, so that the save it loads
		// in Awake puts them in their saved state after their own Awake.
		Engine.executionOrder[typeof(LevelManager)] = 1;
		Engine.LoadLevelNow(BOOT);
	}

	public static void BuildScene(int level) {
		switch (level) {
		case BOOT: Boot(); break;
		case LOADING: Loading(); break;
		case MENU: Menu(); break;
		default: Level(level - 2); break;
		}
	}

	// Scene 0: the store's event objects and the first loading text; ClearVariablesScene moves on to the menu.
	static void Boot() {
		Build.Obj("CoreEvents");
		Build.Obj("StoreEvents");
		Build.Text("LoadingText", Build.Ui("Canvas").transform);
		Build.Obj("ClearVariablesScene").AddComponent<ClearVariablesScene>();
	}

	// Scene 1: the loading screen between levels.
	static void Loading() {
		Transform canvas = Build.Ui("Canvas").transform;
		LoadingTranslate lt = Build.Obj("LoadingTranslate").AddComponent<LoadingTranslate>();
		lt.loadingText = Build.Text("LoadingText", canvas);
		lt.tipText = Build.Text("TipText", canvas);
	}

	static partial void BuildMenu();
	static partial void BuildLevel(int levelID);

	static void Menu() { BuildMenu(); }
	static void Level(int levelID) { BuildLevel(levelID); }
}
