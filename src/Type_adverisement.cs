/// <summary>
/// What a rewarded advertisement pays for.
/// </summary>
public enum Type_adverisement {
	SKIP_GAME,
	LEVEL_BONUS,
	ADD_EXPERIENCE
}
