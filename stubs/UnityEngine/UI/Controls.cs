// Stand-in for UnityEngine.UI's Slider, Button, InputField and ScrollRect: plain state, no drawing or pointer events.
using UnityEngine;

namespace UnityEngine.UI {
	public class Slider : Behaviour {
		float current;

		// The range is scene data (the host may set it); the value stays inside it like Unity's.
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;

		public float value {
			get { return current; }
			set { current = Mathf.Clamp(value, minValue, maxValue); }
		}
	}

	// The code only turns the component off; the host calls the button's method itself.
	public class Button : Behaviour {
	}

	public class InputField : Behaviour {
		string content = "";
		// The Text that shows what is typed, as Unity's InputField keeps it in step.
		public Text textComponent;

		public string text {
			get { return content; }
			set {
				content = value ?? "";
				if (textComponent != null) textComponent.text = content;
			}
		}
	}

	public class ScrollRect : Behaviour {
		// 0..1 on each axis; (0, 1) is the top left.
		public Vector2 normalizedPosition { get; set; }
	}
}
