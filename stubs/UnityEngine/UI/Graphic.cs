// Stand-in for UnityEngine.UI's Graphic, Text and Image: they keep what the code sets; the host prints active Texts.
using UnityEngine;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic {
		string content = "";

		// Like Unity, null reads back as "".
		public string text {
			get { return content; }
			set { content = value ?? ""; }
		}
	}

	public class Image : Graphic {
		float fill = 1f;

		public Sprite sprite { get; set; }

		// Kept in 0..1 like Unity's.
		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}
}
