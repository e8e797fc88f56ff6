// Stand-in for UnityEngine.Input, Touch, KeyCode and Gyroscope: the host and tests set keys, mouse, touches and gyro.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> releasedKeys = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		static readonly Gyroscope gyroscope = new Gyroscope();

		// Set by the host or a test (read-only in Unity).
		public static Vector3 mousePosition { get; set; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Gyroscope gyro { get { return gyroscope; } }

		public static bool GetKeyUp(KeyCode key) { return releasedKeys.Contains(key); }

		// Host/test hook: the key reads as released during the next frame only.
		public static void PressKey(KeyCode key) { releasedKeys.Add(key); }
		// Host/test hook: the fingers on the screen from now on (none clears them).
		public static void SetTouches(params Touch[] touches) { current = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

		internal static void EndFrame() { releasedKeys.Clear(); }
	}

	public static partial class Engine {
		static partial void InputEndFrame() { Input.EndFrame(); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; set; }
		// fingerId and phase are for the touch stand-ins built on Input (LeanTouch); the game reads only position.
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }

		public Touch(int fingerId, Vector2 position, TouchPhase phase) {
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public class Gyroscope {
		public bool enabled { get; set; }
	}

	// Unity's codes for the keys the code and the host's `key` command use.
	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}
}
