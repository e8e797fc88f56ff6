// Stand-in for UnityEngine's colliders (Collider, BoxCollider, SphereCollider, Collider2D, BoxCollider2D, CircleCollider2D) and Collision: world bounds are the axis-aligned box around the turned shape, as Unity's.
namespace UnityEngine {
	public abstract class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// World box: the box around the local shape's corners placed by the transform.
		public Bounds bounds { get { return WorldBox(transform, LocalCenter(), LocalSize()); } }

		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size) {
			Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + Vector3.Scale(size / 2f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f))));
			return b;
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

		// World box in x/y around the turned shape (z size 0 at the object's z).
		public Bounds bounds {
			get {
				Vector2 size = LocalSize();
				Bounds b = Collider.WorldBox(transform, offset, new Vector3(size.x, size.y, 0f));
				return new Bounds(b.center, new Vector3(b.size.x, b.size.y, 0f));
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
