// Stand-in for the MasterAudio plugin: keeps volumes and the current playlist, plays nothing.
using UnityEngine;

namespace DarkTonic.MasterAudio {
	// What PlaySound hands back; nothing is ever played here.
	public class PlaySoundResult {
		public bool SoundPlayed;
	}

	public static class MasterAudio {
		public static float MasterVolumeLevel { get; set; } = 1f;
		public static float PlaylistMasterVolume { get; set; } = 1f;

		// State kept for tests to read.
		public static string CurrentPlaylistController { get; private set; }
		public static string CurrentPlaylistName { get; private set; }
		public static bool PlaylistsPaused { get; private set; }
		public static string LastSoundName { get; private set; }

		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false) {
			LastSoundName = sType;
			return new PlaySoundResult();
		}

		public static void StartPlaylist(string playlistName) {
			CurrentPlaylistName = playlistName;
			PlaylistsPaused = false;
		}

		public static void StartPlaylist(string playlistControllerName, string playlistName) {
			CurrentPlaylistController = playlistControllerName;
			CurrentPlaylistName = playlistName;
			PlaylistsPaused = false;
		}

		public static void ResumePlaylist(string playlistControllerName) {
			CurrentPlaylistController = playlistControllerName;
			PlaylistsPaused = false;
		}

		public static void PauseAllPlaylists() {
			PlaylistsPaused = true;
		}

		public static void StopMixer() {
			Debug.Log("MasterAudio: mixer stopped");
		}

		// Used by PlaylistController.
		internal static void SetController(string playlistControllerName) {
			CurrentPlaylistController = playlistControllerName;
			PlaylistsPaused = false;
		}

		// For tests: back to the starting state.
		public static void ResetForTests() {
			MasterVolumeLevel = 1f;
			PlaylistMasterVolume = 1f;
			CurrentPlaylistController = null;
			CurrentPlaylistName = null;
			PlaylistsPaused = false;
			LastSoundName = null;
		}
	}

	public class PlaylistController : MonoBehaviour {
		public bool isShuffle { get; set; }

		// Makes this controller the playing one; there are no songs to pick from.
		public void PlayRandomSong() {
			MasterAudio.SetController(gameObject.name);
		}
	}
}
