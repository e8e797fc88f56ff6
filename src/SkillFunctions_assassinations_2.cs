using UnityEngine;

public class SkillFunctions_assassinations_2 : SkillFunctions
{
	// 2 skill points
	// Max Dagger is 2 - 3 
	public SkillFunctions_assassinations_2(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			// Applied only on a full restore, when RecalculateStats has just reset dagger_Max to
			// 1.
			if(useFull) // Only execute this code one time, when the game starts
			{
				if(newValue == 1)
					player.playerStats.dagger_Max = 2;
				else
					player.playerStats.dagger_Max = 3;
			}
			
			return true;
		}
		
		return false;
	}
}
