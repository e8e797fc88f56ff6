// Stand-in for Unity Ads: ready after Initialize; Show reports the ad as finished through resultCallback.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId, bool testMode = false) {
			initialized = true;
			Debug.Log("Advertisement: initialized " + appId + (testMode ? " (test mode)" : ""));
		}

		public static bool isReady(string zoneId = null) {
			return initialized;
		}

		// A shown ad finishes at once; without Initialize it fails.
		public static void Show(string zoneId = null, ShowOptions options = null) {
			ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Advertisement: shown, " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		// For tests: back to not initialized.
		public static void ResetForTests() {
			initialized = false;
			allowPrecache = false;
		}
	}
}
