using UnityEngine;

public class SkillFunctions_endurance_0 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_endurance_0(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // Still returns true when useFull is false, so the skill counts as taken while max health
        // stays unchanged.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            if (useFull)
            {
                //BASIC
                float value = 0f;
                // One point above min adds 10 health, two add 20, three or more add 40.
                switch (difference)
                {
                    case 1:
                        value = 10f;
                        break;
                    case 2:
                        value = 20f;
                        break;
                    default:
                        value = 40f;
                        break;
                }

                player.playerStats.health_Max += value;
            }

            return true;
        }

        return false;
    }
}
