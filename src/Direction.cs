/// <summary>
/// Swipe direction of the boss buttons; left is 0 and Random.Range(0,4) picks one of the four.
/// </summary>
public enum Direction {
	left,
	top,
	right,
	bottom
}
