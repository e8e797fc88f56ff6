// Part of the engine stand-in: a new session starts every stand-in from a clean state (the host once, each test anew).
namespace UnityEngine {
	public static partial class Engine {
		static partial void ResetServices() {
			Input.SetTouches();
			Input.mousePosition = Vector3.zero;
			Input.EndFrame();
			Input.gyro.enabled = false;
			Resources.assets.Clear();
			GUILayout.Press(null);
			AndroidJavaObject.calls.Clear();
			Handheld.lastMovie = null;
			Soomla.Store.SoomlaStore.ResetForTests();
			Social.ResetForTests();
			Advertisements.Advertisement.ResetForTests();
			DarkTonic.MasterAudio.MasterAudio.ResetForTests();
			Lean.LeanTouch.Fingers.Clear();
		}
	}
}
