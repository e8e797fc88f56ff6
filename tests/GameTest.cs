// Test base: each test gets its own data folder and a fresh engine; the game starts as the host starts it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable {
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Debug.sink = s => { };
		// The game picks its language from the system's at launch; tests start in English whatever the machine's LANG.
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
	}

	public void Dispose() {
		try {
			Directory.Delete(dataDir, true);
		} catch (IOException) {
		}
	}

	// Launch: scene 0 as the host boots it.
	protected void Boot() { Scenes.Start(dataDir); }

	protected static void Run(float seconds) { Engine.Run(seconds); }

	// Launch, the menu, then the level through the menu's own start and the loading scene. Chapter 2 is
	// bought first, as a purchase does: only the test's own call gives the store a balance.
	protected Player StartLevel(int levelID, bool buyChapter2 = true) {
		Boot();
		Run(4f);
		if (buyChapter2 && levelID >= LevelManager.CHAPTER1_LEVEL_MIN) Soomla.Store.StoreInventory.GiveItem("chapter_1", 1);
		MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
		Player player = menu.player;
		menu.levelToLoad = levelID;
		menu.StartLevel();
		Run(3f);
		return player;
	}

	// The level ready to play: its bonus offer declined and, on level 2, the rotation tip skipped.
	protected Player StartPlaying(int levelID) {
		Player player = StartLevel(levelID);
		if (player.playerMenu.windowQuestionImage.activeSelf) player.playerMenu.useQuestionImage_BACK();
		if (player.levelManager is LevelManager_level2 level2) level2.SkipRotateTip();
		return player;
	}

	// Level 1 with its tutorial skipped from the pause menu, as a player skips it.
	protected Player StartLevel1() { return SkipTutorial(StartLevel(1)); }

	protected static Player SkipTutorial(Player player) {
		player.PauseMenu_Button(false);
		player.playerMenu.SkipTutorial();
		player.playerMenu.useQuestion_OK();
		Run(0.5f);
		return player;
	}

	// A tap: the pointer on the object's screen point (or on a world point), OnMouseDown, a frame, the drag, a frame, OnMouseUp.
	protected static void Tap(Component target, Vector2 drag = default, Vector3? at = null) {
		Input.mousePosition = Camera.main.WorldToScreenPoint(at ?? target.transform.position);
		target.SendMessage("OnMouseDown");
		Engine.Step();
		Input.mousePosition += (Vector3)drag;
		Engine.Step();
		target.SendMessage("OnMouseUp");
	}

	// A tap on the floor at a point: the hero walks there.
	protected static void Walk(Vector3 to) { Tap(Get<ActiveObject>("Floor"), default, to); }

	// Until the hero has walked where he was sent (and acted there).
	protected static void Arrive(Player p) {
		Engine.Step();
		RunUntil(() => !p.playerActions.isMoving, 20f);
		Run(0.5f);
	}

	// A level object by name, and its point on the floor.
	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static Vector3 Ground(string name) { return Vector3.Scale(GameObject.Find(name).transform.position, new Vector3(1f, 0f, 1f)); }

	protected static float Life(Player p) { return p.playerStats.health_Current + p.playerStats.armor_Current; }

	// Runs frames until the condition holds (false if it never does within the time).
	protected static bool RunUntil(Func<bool> done, float seconds = 10f) {
		for (float t = 0f; t < seconds; t += Engine.frameStep) {
			if (done()) return true;
			Engine.Step();
		}
		return done();
	}

	// One frame of good play in a fight: attack buttons and real shields tapped, red shields left to run out.
	protected static void PlayWell() {
		foreach (MiniGame_Attack_attackButton b in UnityEngine.Object.FindObjectsOfType<MiniGame_Attack_attackButton>()) b.AttackEnemy();
		foreach (MiniGame_Attack_defenseButton d in UnityEngine.Object.FindObjectsOfType<MiniGame_Attack_defenseButton>())
			if (d.GetType() == typeof(MiniGame_Attack_defenseButton)) d.MissPlayer();
	}

	protected static string TextOf(string objectName) {
		Text t = UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(x => x.name == objectName);
		return t != null ? t.text : null;
	}

	protected static void NoScriptErrors() {
		Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors.Select(e => e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace)));
	}
}
