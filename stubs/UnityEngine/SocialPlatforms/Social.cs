// Stand-in for UnityEngine.Social: the local user signs in; reported achievement progress is kept in a file under the data folder, as the service keeps it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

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

		const string FILE = "achievements.txt";
		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, FILE); } }

		public static ILocalUser localUser { get { return user; } }

		// Keeps the progress; a signed-out user's report fails.
		public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback) {
			if (user.authenticated) {
				progress[achievementID] = progressValue;
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, double> pair in progress) lines.Add(pair.Key + "\t" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
				File.WriteAllLines(FilePath, lines);
			}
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

		// A new session: signed out, with the progress the service kept for this data folder.
		public static void ResetForTests() {
			user = new LocalUser();
			progress.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] part = line.Split('\t');
				if (part.Length == 2) progress[part[0]] = double.Parse(part[1], CultureInfo.InvariantCulture);
			}
		}
	}
}
