// Stand-in for the LeanTouch plugin: fingers and their screen snapshots built from Input.touches.
using System.Collections.Generic;
using UnityEngine;

namespace Lean {
	public class LeanSnapshot {
		public Vector2 ScreenPosition;

		// The screen point projected `distance` in front of the camera (Camera.main when none is given).
		public Vector3 GetWorldPosition(float distance, Camera camera = null) {
			if (camera == null) camera = Camera.main;
			return camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
		}
	}

	public class LeanFinger {
		public int Index;
		public Vector2 ScreenPosition;
		public List<LeanSnapshot> Snapshots = new List<LeanSnapshot>();
	}

	public class LeanTouch : MonoBehaviour {
		public static List<LeanFinger> Fingers = new List<LeanFinger>();

		// Engine hook that runs before the scripts' Update, so they see this frame's fingers.
		protected internal override void EngineFixedUpdate() {
			UpdateFingers();
		}

		// One finger per touch (by fingerId); a snapshot is added when the touch starts and whenever it
		// moves; a finger whose touch is gone is removed. Public so a host or test can drive it.
		public static void UpdateFingers() {
			Touch[] touches = Input.touches;
			List<LeanFinger> next = new List<LeanFinger>();
			foreach (Touch touch in touches) {
				LeanFinger finger = Fingers.Find(f => f.Index == touch.fingerId);
				if (finger == null) finger = new LeanFinger { Index = touch.fingerId };
				int count = finger.Snapshots.Count;
				if (count == 0 || finger.Snapshots[count - 1].ScreenPosition != touch.position) {
					finger.Snapshots.Add(new LeanSnapshot { ScreenPosition = touch.position });
				}
				finger.ScreenPosition = touch.position;
				next.Add(finger);
			}
			Fingers.Clear();
			Fingers.AddRange(next);
		}
	}
}
