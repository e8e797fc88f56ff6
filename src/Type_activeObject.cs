/// <summary>
/// What an ActiveObject is; the radial menu picks its icons by it.
/// </summary>
public enum Type_activeObject {
	floor,
	enemy,
	item,
	trap,
	hole,
	player,
	npc
}
