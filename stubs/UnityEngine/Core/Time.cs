// Stand-in for UnityEngine.Time: one frame is the host's fixed step, scaled by timeScale.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Here this is tied to the frame step and is read-only, while Unity's fixedDeltaTime is a
		/// separate setting that can be assigned.
		/// </summary>
		public static float fixedDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset() {
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
		internal static void Advance(float step) {
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
		internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }
	}
}
