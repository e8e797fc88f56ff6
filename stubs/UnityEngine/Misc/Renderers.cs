// Stand-in for UnityEngine's Renderer, MeshRenderer, SpriteRenderer, LineRenderer and TextMesh: they keep what the code sets, nothing is drawn; a renderer is visible when the main camera sees its position.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		bool? visible;
		// Seen when its position falls on the screen of the main camera, in front of it; the host or a test may set it.
		public bool isVisible {
			get {
				if (visible.HasValue) return visible.Value;
				Camera cam = Camera.main;
				if (cam == null) return true;
				Vector3 p = cam.WorldToScreenPoint(transform.position);
				return enabled && p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
			}
			set { visible = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer {
		Vector3[] points = new Vector3[0];

		public int positionCount { get { return points.Length; } }

		// Keeps the points already set, like Unity's.
		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		// For tests: the line as drawn.
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class TextMesh : Component {
		string content = "";

		public string text {
			get { return content; }
			set { content = value ?? ""; }
		}
	}
}
