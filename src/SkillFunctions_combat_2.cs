using UnityEngine;

public class SkillFunctions_combat_2 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_combat_2(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // One point above min multiplies defense duration by 1.05, two or more by 1.1; zero or
        // fewer points leave it unchanged and return false.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            float value = 1f;
            if (difference == 1)
            {
                value = 1.05f;
            }
            else
            {
                value = 1.1f;
            }

            //RANGE
            player.playerStats.defense_DurationMultiplier *= value;

            return true;
        }

        return false;
    }
}
