// The developers' scene (`dev N`): the player, the animator tester over two models, and the test loader that starts level N.
using UnityEngine;

public static partial class Scenes {
	static readonly string[] DEV_CLIPS = { "Idle", "Slash", "Stab" };
	const float DEV_CLIP = 5f;
	const float DEV_COMBO_STEP = 0.5f;

	// Starts a session in dataPath on the developers' scene instead of scene 0.
	public static void StartDev(string dataPath, int levelToLoad) {
		Engine.Reset(dataPath);
		Engine.sceneBuilder = BuildScene;
		Engine.Build(() => Dev(levelToLoad));
	}

	// Two models with the tester's clips; its list: a single clip, then a two-step combo (a button per step).
	static void Dev(int levelToLoad) {
		Player player = BuildPlayer();
		for (int i = 0; i < 2; i++) {
			Animator model = Build.Add<Animator>("model" + i);
			foreach (string clip in DEV_CLIPS) model.AddState(clip, Build.Clip(clip, DEV_CLIP));
		}
		PlayAnimation tester = Build.Add<PlayAnimation>("PlayAnimation");
		tester.AnimationList.Add(new AnimationHolder { SingleAnim = DEV_CLIPS[0] });
		AnimationHolder combo = new AnimationHolder();
		for (int i = 1; i < DEV_CLIPS.Length; i++) combo.ComboAnimList.Add(new MecanimStringCombo { AnimName = DEV_CLIPS[i], Length = DEV_COMBO_STEP });
		tester.AnimationList.Add(combo);
		TestLoadingScene loader = Build.Add<TestLoadingScene>("TestLoadingScene");
		loader.player = player;
		loader.levelToLoad = levelToLoad;
	}
}
