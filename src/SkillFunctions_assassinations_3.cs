using UnityEngine;

public class SkillFunctions_assassinations_3 : SkillFunctions
{
	// 3 skill points
	// Assassination damage multiplier increased by 50%
	public SkillFunctions_assassinations_3(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			// The base 3 becomes 4.5; it is reapplied on every call, including when useFull is
			// false.
			player.playerStats.attack_assassinationMultiplier *= 1.5f;
                                                                      
			return true;
		}
		
		return false;
	}
}
