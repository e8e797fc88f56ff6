/// <summary>
/// Equipment slot; the value is the slot index and part of the "SA_equipmentType_" key.
/// </summary>
public enum Type_equipment {
	ARMOR = 0
}
