// Stand-in for UnityEngine.Screen, ScreenOrientation and SleepTimeout: a screen whose size the host or a test sets.
namespace UnityEngine {
	public static class Screen {
		// Settable for the host and tests (read-only in Unity).
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum ScreenOrientation {
		Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5,
		Landscape = LandscapeLeft
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
