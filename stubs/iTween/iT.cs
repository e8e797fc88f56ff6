// Stand-in for the iTween argument-name constants: each nested class names the Hashtable keys of one tween.
public static class iT {
	public static class MoveTo {
		public const string position = "position";
		public const string time = "time";
		public const string oncomplete = "oncomplete";
		public const string oncompletetarget = "oncompletetarget";
	}

	public static class RotateTo {
		public const string rotation = "rotation";
		public const string time = "time";
	}
}
