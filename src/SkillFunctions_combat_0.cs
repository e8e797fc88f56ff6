using UnityEngine;

public class SkillFunctions_combat_0 : SkillFunctions
{
	// 3 skill points
	// Increase damage by 5% - 10% - 15% 
	public SkillFunctions_combat_0(Player player, int min, int max) : base(player, min, max)
	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			float multiplier = 1f;
			
			// One point above the threshold gives 5%, two give 10%, three or more give 15%.
			switch(newValue)
			{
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
			
			// Scales the bounds already set from strength and dexterity, so it must run after
			// them.
			player.playerStats.attack_power.min *= multiplier;
			player.playerStats.attack_power.max *= multiplier;
			
			return true;
		}
		
		return false;
	}
}
