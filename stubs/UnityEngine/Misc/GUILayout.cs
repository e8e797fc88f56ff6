// Stand-in for UnityEngine's immediate GUI (GUI, GUILayout): nothing is drawn; a test "presses" a button by its label.
namespace UnityEngine {
	public static class GUI {
		public static Color color { get; set; } = Color.white;
	}

	public class GUILayoutOption {
		internal readonly float width;
		internal GUILayoutOption(float width) { this.width = width; }
	}

	public static class GUILayout {
		static string pressed;

		// Test hook: the next Button drawn with this label returns true, once.
		public static void Press(string label) { pressed = label; }
		// The pressed label no Button has taken yet (null once one has).
		public static string waiting { get { return pressed; } }

		public static bool Button(string text, params GUILayoutOption[] options) {
			if (pressed == null || text != pressed) return false;
			pressed = null;
			return true;
		}

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		// Nobody drags it, so the value comes back inside its range.
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) {
			return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
	}
}
