// Stand-in for the Google Play Games plugin: configuration and activation only; the Social stand-in does the signing in.
using UnityEngine;

namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform {
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			instance = new PlayGamesPlatform();
			Debug.Log("PlayGamesPlatform: instance initialized");
		}

		public static PlayGamesPlatform Activate() {
			if (instance == null) instance = new PlayGamesPlatform();
			Debug.Log("PlayGamesPlatform: activated as the social platform");
			return instance;
		}
	}
}
