using UnityEngine;

public class SkillFunctions_assassinations_6 : SkillFunctions
{
	// 3 skill points
	public SkillFunctions_assassinations_6(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		// Unlocks only; it only returns true so the skills after it in the tree can be applied.
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			return true;
		}
		
		return false;
	}
}
