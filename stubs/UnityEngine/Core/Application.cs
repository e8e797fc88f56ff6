// Stand-in for UnityEngine.Application: the data folder, LoadLevel through the host's builders, Quit, the system language and the network.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static string persistentDataPath { get; private set; } = "";
		public static int loadedLevel { get; internal set; }
		// Polish when the system's language (LANG) is Polish; tests may set it.
		public static SystemLanguage systemLanguage { get; set; }
		// Settable by tests: NotReachable takes the game's offline paths.
		public static NetworkReachability internetReachability { get; set; }
		public static bool quitting { get; private set; }
		// What the game asked of the device, kept for the host and tests.
		public static string lastOpenedURL { get; private set; }
		public static string lastScreenshot { get; private set; }

		internal static void Reset(string dataPath) {
			persistentDataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			loadedLevel = -1;
			quitting = false;
			lastOpenedURL = lastScreenshot = null;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			string lang = Environment.GetEnvironmentVariable("LC_ALL");
			if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			systemLanguage = lang.StartsWith("pl") ? SystemLanguage.Polish : SystemLanguage.English;
		}

		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void Quit() {
			quitting = true;
			Debug.Log("Application.Quit");
		}
		public static void OpenURL(string url) {
			lastOpenedURL = url;
			Debug.Log("OpenURL " + url);
		}
		public static void CaptureScreenshot(string filename, int superSize) {
			lastScreenshot = filename;
			Debug.Log("CaptureScreenshot " + filename + " x" + superSize);
		}
	}
}
