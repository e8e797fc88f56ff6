/*
 * A special skill that differs only by setting specialID to SPECIAL_ID_ENRAGE.
 */
using UnityEngine;

public class SpecialSkill_Enrage : SpecialSkill
{
	public SpecialSkill_Enrage(Player player, GameObject prefab) : base(player, prefab)
	{
		specialID = SPECIAL_ID_ENRAGE;
	}
}
