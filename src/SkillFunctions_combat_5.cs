using UnityEngine;

public class SkillFunctions_combat_5 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_combat_5(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // One point above min adds 0.05 to revenge chance, two or more add 0.15; the bonus is
        // added, not multiplied.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            float value = 0f;

            //BASIC
            if (difference == 1)
            {
                value = 0.05f;
            }
            else
            {
                value = 0.15f;
            }

            player.playerStats.revenge_Chance += value;

            return true;
        }

        return false;
    }
}
