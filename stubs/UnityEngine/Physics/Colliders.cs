// Stand-in for UnityEngine's colliders (Collider, BoxCollider, SphereCollider, Collider2D, BoxCollider2D, CircleCollider2D) and Collision: axis-aligned world bounds, no rotation.
namespace UnityEngine {
	public abstract class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// World box: transform position plus lossyScale times the local center and size.
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector3 size = LocalSize();
				size = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z));
				return new Bounds(transform.position + Vector3.Scale(s, LocalCenter()), size);
			}
		}

		internal abstract Vector3 LocalCenter();
		internal abstract Vector3 LocalSize();
	}

	// Added by the host and tests; src only names Collider.
	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalSize() { return size; }
	}

	// Added by the host and tests.
	public class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 LocalCenter() { return center; }
		internal override Vector3 LocalSize() { return Vector3.one * (radius * 2f); }
	}

	public abstract class Collider2D : Behaviour {
		public bool isTrigger { get; set; }

		// World box in x/y (z size 0 at the object's z).
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				Vector2 off = offset, size = LocalSize();
				Vector3 c = transform.position + new Vector3(off.x * s.x, off.y * s.y, 0f);
				return new Bounds(c, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
			}
		}

		// Host/tests: local offset of the shape.
		public Vector2 offset { get; set; }
		internal abstract Vector2 LocalSize();
	}

	// Added by the host and tests; src only names Collider2D.
	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 LocalSize() { return size; }
	}

	// Added by the host and tests.
	public class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
		internal override Vector2 LocalSize() { return Vector2.one * (radius * 2f); }
	}

	// What OnCollisionEnter/Stay receive: the other side of the contact.
	public class Collision {
		readonly Collider other;
		internal Collision(Collider other) { this.other = other; }
		public Collider collider { get { return other; } }
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
	}
}
