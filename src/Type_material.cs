/// <summary>
/// Door material; picks the sound a door makes when it opens.
/// </summary>
public enum Type_material {
	metal,
	wood
}
