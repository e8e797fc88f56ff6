using UnityEngine;

public class SkillFunctions_assassinations_1 : SkillFunctions
{
	// 3 skill points
	// Increase movement speed by 5% - 10% - 15%
	public SkillFunctions_assassinations_1(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			// Movement speed is reset only in RecalculateStats, so applying this without useFull
			// would stack again on every call.
			if(useFull) // Only execute this code one time, when the game starts
			{
				float multiplier = 1f;
				
				switch(newValue)
				{
					// Any value of 3 or more gets the top bonus of 15%.
					case 1:
						multiplier = 1.05f;
						break;
					case 2:
						multiplier = 1.1f;
						break;
						
					default:
						multiplier = 1.15f;
						break;
				}
				
				player.playerStats.movementSpeed *= multiplier;
			}
			
			return true;
		}
		
		return false;
	}
}
