// Stand-in for UnityEngine.LayerMask: a bit mask of layers, convertible to and from int.
namespace UnityEngine {
	public struct LayerMask {
		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.mask = v; return m; }
	}
}
