using UnityEngine;

public class SkillFunctions_assassinations_0 : SkillFunctions
{
	// 5 skill points
	// Increase attack duration by 10%
	public SkillFunctions_assassinations_0(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		// A positive result means at least one point past this skill's threshold in the tree.
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			// Stacks with earlier multipliers, since RecalculateStats resets the values first.
			player.playerStats.attack_duration.min *= 1.1f;
			player.playerStats.attack_duration.max *= 1.1f;
			
			return true;
		}
		
		return false;
	}
}
