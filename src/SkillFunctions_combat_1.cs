using UnityEngine;

public class SkillFunctions_combat_1 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_combat_1(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // Points above skillInterval.min count; one extra point gives 0.95, two or more give 0.85,
        // so 5 points with min 3 scale attack speed by 0.85.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            float value = 1f;
            if (difference == 1)
            {
                value = 0.95f;
            }
            else
            {
                value = 0.85f;
            }

            //RANGE
            player.playerStats.attack_speed.min *= value;
            player.playerStats.attack_speed.max *= value;

            return true;
        }

        return false;
    }
}
