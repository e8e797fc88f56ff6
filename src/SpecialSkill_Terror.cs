/*
 * A special skill that differs only by setting specialID to SPECIAL_ID_TERROR.
 */
using UnityEngine;

public class SpecialSkill_Terror : SpecialSkill
{
	public SpecialSkill_Terror(Player player, GameObject prefab) : base(player, prefab)
	{
		specialID = SPECIAL_ID_TERROR;
	}
}
