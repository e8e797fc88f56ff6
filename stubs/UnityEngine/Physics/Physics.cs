// Stand-in for UnityEngine.Physics and RaycastHit, plus the engine's contact step: queries and contacts against colliders' world bounds.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public float distance { get; internal set; }
	}

	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// Enabled colliders on active objects whose layer is in the mask.
		internal static List<Collider> Live(int layerMask) {
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		// Distance along the ray where it enters the box; a ray starting inside does not hit it (as Unity).
		static bool Enter(Bounds b, Ray ray, float maxDistance, out float t) {
			if (b.Contains(ray.origin) || !b.IntersectRay(ray, out t)) {
				t = 0f;
				return false;
			}
			return t <= maxDistance;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live(layerMask)) {
				float t;
				if (Enter(c.bounds, ray, maxDistance, out t) && (!found || t < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
			Vector3 d = end - start;
			Ray ray = new Ray(start, d);
			float len = d.magnitude, t;
			foreach (Collider c in Live(layerMask))
				if (Enter(c.bounds, ray, len, out t)) return true;
			return false;
		}

		const float SKIN = 0.01f;	// how deep a stopped body rests in what stopped it, so that the contact counts

		// A body whose collider would end at `to` inside non-trigger colliders: pushed back along the face it entered (the
		// shallowest of each collider's own turned axes) to a skin's depth, its velocity into that face dropped, so that it
		// stops there or slides along a turned face.
		internal static Vector3 StopAt(Collider own, Vector3 to, ref Vector3 v) {
			Bounds b = own.bounds;
			Vector3 offset = b.center - own.transform.position;
			foreach (Collider c in Live(~0)) {
				Vector3 n;
				float depth;
				if (c.isTrigger || c.gameObject == own.gameObject || !Inside(c, to + offset, b.extents, out n, out depth) || Vector3.Dot(v, n) >= 0f) continue;
				if (depth > SKIN) to += n * (depth - SKIN);
				v -= n * Vector3.Dot(v, n);
			}
			return to;
		}

		// Whether a box of half size `half` at p overlaps collider c, tested along c's own axes; the shallowest axis gives the
		// outward normal and the depth.
		static bool Inside(Collider c, Vector3 p, Vector3 half, out Vector3 normal, out float depth) {
			Vector3 center = c.transform.TransformPoint(c.LocalCenter()), size = c.LocalSize(), d = p - center;
			normal = Vector3.zero;
			depth = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				Vector3 unit = Vector3.zero;
				unit[i] = size[i] / 2f;
				Vector3 axis = c.transform.TransformPoint(c.LocalCenter() + unit) - center, u = axis.normalized;
				float along = Vector3.Dot(d, u);
				float pen = axis.magnitude + Mathf.Abs(u.x) * half.x + Mathf.Abs(u.y) * half.y + Mathf.Abs(u.z) * half.z - Mathf.Abs(along);
				if (pen <= 0f) return false;
				if (pen < depth) {
					depth = pen;
					normal = along < 0f ? -u : u;
				}
			}
			return true;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Live(layerMask))
				if (c.bounds.SqrDistance(position) <= radius * radius) hits.Add(c);
			return hits.ToArray();
		}
	}

	public static partial class Engine {
		// Current contacts: pair of colliders (either order) -> whether it is a trigger pair.
		static readonly Dictionary<(Object, Object), bool> contacts = new Dictionary<(Object, Object), bool>(new PairComparer());

		sealed class PairComparer : IEqualityComparer<(Object, Object)> {
			public bool Equals((Object, Object) p, (Object, Object) q) {
				return ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2)
					|| ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1);
			}
			public int GetHashCode((Object, Object) p) {
				return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
			}
		}

		// Strictly overlapping boxes (touching faces do not count); 2D ignores z.
		static bool Overlap(Bounds a, Bounds b, bool flat) {
			Vector3 al = a.min, ah = a.max, bl = b.min, bh = b.max;
			return al.x < bh.x && bl.x < ah.x && al.y < bh.y && bl.y < ah.y && (flat || al.z < bh.z && bl.z < ah.z);
		}

		// Once a frame: Enter/Exit for triggers, Enter/Stay for collisions, on both objects (Unity's rules:
		// a trigger pair needs a body on one side, a collision pair a non-kinematic one; 2D has triggers only).
		static partial void PhysicsStep() {
			List<Object> live = new List<Object>();
			List<(Object, Object, bool)> now = new List<(Object, Object, bool)>();
			List<Collider> c3 = Physics.Live(~0);
			live.AddRange(c3);
			for (int i = 0; i < c3.Count; i++)
				for (int j = i + 1; j < c3.Count; j++) {
					Collider a = c3[i], b = c3[j];
					if (a.gameObject == b.gameObject || !Overlap(a.bounds, b.bounds, false)) continue;
					Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? (ra || rb) : (ra && !ra.isKinematic || rb && !rb.isKinematic)) now.Add((a, b, trigger));
				}
			List<Collider2D> c2 = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c && c.enabled && c.gameObject.activeInHierarchy) c2.Add(c);
			live.AddRange(c2);
			for (int i = 0; i < c2.Count; i++)
				for (int j = i + 1; j < c2.Count; j++) {
					Collider2D a = c2[i], b = c2[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a.bounds, b.bounds, true)) continue;
					if (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) now.Add((a, b, true));
				}

			// Ended pairs: Exit only when both colliders are still live; destroyed, disabled or
			// deactivated ones are dropped silently (and everything is dropped after Engine.Reset).
			HashSet<(Object, Object)> current = new HashSet<(Object, Object)>(new PairComparer());
			foreach ((Object a, Object b, bool t) in now) current.Add((a, b));
			List<(Object, Object, bool)> ended = new List<(Object, Object, bool)>();
			foreach (KeyValuePair<(Object, Object), bool> kv in contacts)
				if (!current.Contains(kv.Key)) ended.Add((kv.Key.Item1, kv.Key.Item2, kv.Value));
			foreach ((Object a, Object b, bool t) in ended) {
				contacts.Remove((a, b));
				if (t && live.Contains(a) && live.Contains(b)) Send(a, b, "OnTriggerExit");
			}

			foreach ((Object a, Object b, bool t) in now) {
				bool wasTrigger;
				bool known = contacts.TryGetValue((a, b), out wasTrigger) && wasTrigger == t;
				contacts[(a, b)] = t;
				if (t) {
					if (!known) Send(a, b, "OnTriggerEnter");
				} else {
					Send(a, b, known ? "OnCollisionStay" : "OnCollisionEnter");
				}
			}
		}

		// The message to both objects, each getting the other side (2D names get the "2D" suffix).
		static void Send(Object a, Object b, string message) {
			if (a is Collider2D) message += "2D";
			Deliver(a, b, message);
			Deliver(b, a, message);
		}

		static void Deliver(Object to, Object other, string message) {
			if (!to || !other) return;
			object arg = other;
			if (message.StartsWith("OnCollision")) arg = new Collision((Collider)other);
			((Component)to).gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
