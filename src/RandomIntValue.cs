/// <summary>
/// An int range set in the inspector, e.g. the bonus points of a skill.
/// </summary>
[System.Serializable]
public struct RandomIntValue {
	public int min;
	public int max;
}
