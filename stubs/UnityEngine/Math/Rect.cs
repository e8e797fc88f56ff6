// Stand-in for UnityEngine.Rect: an axis-aligned 2D rectangle given by x, y, width and height.
using System.Globalization;

namespace UnityEngine {
	public struct Rect {
		float xMinV;
		float yMinV;
		float widthV;
		float heightV;

		public Rect(float x, float y, float width, float height) {
			xMinV = x;
			yMinV = y;
			widthV = width;
			heightV = height;
		}

		public void Set(float x, float y, float width, float height) {
			xMinV = x;
			yMinV = y;
			widthV = width;
			heightV = height;
		}

		public float x { get { return xMinV; } set { xMinV = value; } }
		public float y { get { return yMinV; } set { yMinV = value; } }
		public float width { get { return widthV; } set { widthV = value; } }
		public float height { get { return heightV; } set { heightV = value; } }

		// Moving a min edge keeps the max edge where it was, as Unity does.
		public float xMin { get { return xMinV; } set { float m = xMax; xMinV = value; widthV = m - xMinV; } }
		public float yMin { get { return yMinV; } set { float m = yMax; yMinV = value; heightV = m - yMinV; } }
		public float xMax { get { return xMinV + widthV; } set { widthV = value - xMinV; } }
		public float yMax { get { return yMinV + heightV; } set { heightV = value - yMinV; } }

		public Vector2 center {
			get { return new Vector2(xMinV + widthV / 2f, yMinV + heightV / 2f); }
			set { xMinV = value.x - widthV / 2f; yMinV = value.y - heightV / 2f; }
		}

		// Min edges inside, max edges outside; a negative width or height contains nothing.
		public bool Contains(Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Overlaps(Rect other) {
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
