/// <summary>
/// A float range set in the inspector, e.g. attack power from min to max.
/// </summary>
[System.Serializable]
public struct RandomFloatValue {
	public float min;
	public float max;
}
