// Stand-in for UnityEngine.Random: one shared generator; setting seed restarts it.
using System;

namespace UnityEngine {
	public static class Random {
		static int seedV = Environment.TickCount;
		static System.Random rng = new System.Random(seedV);

		public static int seed {
			get { return seedV; }
			set {
				seedV = value;
				rng = new System.Random(value);
			}
		}

		// 0..1, both ends included.
		public static float value { get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); } }

		// Between min and max, both included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min included, max excluded; min when they are equal.
		public static int Range(int min, int max) {
			if (min < max) return rng.Next(min, max);
			if (min == max) return min;
			return min - rng.Next(min - max);
		}

		public static Vector2 insideUnitCircle {
			get {
				while (true) {
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere {
			get {
				while (true) {
					Vector3 v = insideUnitSphere;
					if (v.sqrMagnitude > 1e-4f) return v.normalized;
				}
			}
		}
	}
}
