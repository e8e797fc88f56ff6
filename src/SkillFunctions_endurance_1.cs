using UnityEngine;

public class SkillFunctions_endurance_1 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_endurance_1(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        int difference = skillPointsInTree - skillInterval.min;
        // Returns true whenever points exceed min, but stamina only rises by 25 when useFull is
        // set.
        if (difference > 0)
        {
            if (useFull)
            {
                //BASIC
                player.playerStats.stamina_Max += 25f;
            }

            return true;
        }

        return false;
    }
}
