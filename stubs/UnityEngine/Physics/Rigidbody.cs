// Stand-in for UnityEngine.Rigidbody, Rigidbody2D, ForceMode and RigidbodyConstraints: bodies move by their velocity and gravity once a frame and stop at non-trigger colliders.
namespace UnityEngine {
	public enum ForceMode { Acceleration = 5 }

	[System.Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionZ = 8, FreezeRotation = 112 }

	public class Rigidbody : Component {
		Vector3 v;
		Vector3 accel;	// accelerations added since the last step
		bool asleep;

		public Vector3 velocity { get { return v; } set { v = value; asleep = false; } }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		// Host: how fast the velocity dies away, as Unity's drag (v / (1 + drag * dt) each step).
		public float drag { get; set; }

		// Only ForceMode.Acceleration is used: mass plays no part.
		public void AddForce(Vector3 force, ForceMode mode) {
			accel += force;
			asleep = false;
		}

		public void Sleep() {
			v = Vector3.zero;
			accel = Vector3.zero;
			asleep = true;
		}

		public void WakeUp() { asleep = false; }

		protected internal override void EngineFixedUpdate() {
			float dt = Time.deltaTime;
			if (isKinematic || asleep) {
				accel = Vector3.zero;
				return;
			}
			Vector3 a = accel;
			accel = Vector3.zero;
			if (useGravity) a += Physics.gravity;
			v = Free((v + a * dt) / (1f + drag * dt));
			if (v == Vector3.zero) return;
			Vector3 to = transform.position + v * dt;
			Collider own = GetComponent<Collider>();
			if (own && own.enabled && !own.isTrigger) to = Physics.StopAt(own, to, ref v);
			transform.position += Free(to - transform.position);
		}

		// A vector with the frozen axes zeroed.
		Vector3 Free(Vector3 d) {
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0f;
			return d;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;

		protected internal override void EngineFixedUpdate() {
			Vector2 d = velocity * Time.deltaTime;
			if (d != Vector2.zero) transform.position += new Vector3(d.x, d.y, 0f);
		}
	}
}
