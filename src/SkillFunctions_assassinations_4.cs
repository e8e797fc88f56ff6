using UnityEngine;

public class SkillFunctions_assassinations_4 : SkillFunctions
{
	// 2 skill points
	// Buff allows the player to execute "Shadow strike" command
	/* Shadow Strike transform the player into a shadow and instantly attack a target inside the attack area, 
	 * the player is moved quickly dissolving into the ground until it arrives in the target's back, attacking it.
	 */
	public SkillFunctions_assassinations_4(Player player, int min, int max) : base(player, min, max)

	{
	}
	
	// Return if the player already invested sufficient skill points to use this skill function
	public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
	{
		int newValue = skillPointsInTree-skillInterval.min;
		
		// Player used at least 1 skill point
		if(newValue > 0)
		{
			// Gives a fixed buff_Max of 150 and unlocks the strike.
			player.playerStats.buff_Max = PlayerStats.MAX_BUFF_POWER;
			player.playerStats.shadowStrikeUnlocked = true;

            // Prefabs are loaded from Resources once and kept for later calls.
            if(player.playerActions.playerShadowPrefab == null)
            {
			    player.playerActions.playerShadowPrefab = Resources.Load("Effects/ShadowPlayer") as GameObject;
            }

            if(player.playerActions.shadowEffectPrefab == null)
            {
			    player.playerActions.shadowEffectPrefab = Resources.Load("Effects/ShadowEffect") as GameObject;
            }
			return true;
		}
		
		return false;
	}
}
