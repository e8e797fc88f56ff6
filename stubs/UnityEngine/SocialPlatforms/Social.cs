// Stand-in for UnityEngine.Social: the local user signs in; reported achievement progress is kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		class LocalUser : ILocalUser {
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				callback(true);
			}
		}

		class Achievement : IAchievement {
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
		}

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public static ILocalUser localUser { get { return user; } }

		// Keeps the progress; a signed-out user's report fails.
		public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback) {
			if (user.authenticated) progress[achievementID] = progressValue;
			if (callback != null) callback(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> list = new List<IAchievement>();
			if (user.authenticated) {
				foreach (KeyValuePair<string, double> pair in progress) {
					list.Add(new Achievement { id = pair.Key, percentCompleted = pair.Value });
				}
			}
			callback(list.ToArray());
		}

		// The service's own window: the list is printed on the console the host shows.
		public static void ShowAchievementsUI() {
			Console.WriteLine("Achievements (" + progress.Count + "):");
			foreach (KeyValuePair<string, double> pair in progress) {
				Console.WriteLine("  " + pair.Key + " " + pair.Value + "%" + (pair.Value >= 100.0 ? " completed" : ""));
			}
		}

		// For tests: sign out and forget all progress.
		public static void ResetForTests() {
			user = new LocalUser();
			progress.Clear();
		}
	}
}
