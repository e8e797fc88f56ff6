// Stand-in for UnityEngine.Camera: one perspective projection from the camera transform and the Screen size.
namespace UnityEngine {
	public class Camera : Behaviour {
		// Host/tests: the projection (vertical angle in degrees, near plane distance).
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		// The first enabled camera tagged MainCamera, else the first enabled one (for LeanTouch and the host).
		public static Camera main {
			get {
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>()) {
					if (!c.isActiveAndEnabled) continue;
					if (c.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// Half extents of the view at distance 1 along the forward axis.
		float HalfHeight() { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float HalfWidth() { return HalfHeight() * Screen.width / Screen.height; }

		// Screen pixels (origin bottom-left) and z = distance along the camera's forward axis.
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Transform t = transform;
			Vector3 d = p - t.position;
			float z = Vector3.Dot(d, t.forward);
			float nx = Vector3.Dot(d, t.right) / (z * HalfWidth());
			float ny = Vector3.Dot(d, t.up) / (z * HalfHeight());
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			return RayPoint(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		// From the near plane through the viewport point (0..1 from the bottom-left).
		public Ray ViewportPointToRay(Vector3 v) {
			Vector3 near = RayPoint(v.x, v.y, nearClipPlane);
			return new Ray(near, near - transform.position);
		}

		Vector3 RayPoint(float vx, float vy, float z) {
			Transform t = transform;
			float x = (vx * 2f - 1f) * HalfWidth() * z, y = (vy * 2f - 1f) * HalfHeight() * z;
			return t.position + t.right * x + t.up * y + t.forward * z;
		}
	}
}
