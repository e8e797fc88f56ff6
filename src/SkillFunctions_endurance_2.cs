using UnityEngine;

public class SkillFunctions_endurance_2 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_endurance_2(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        int difference = skillPointsInTree - skillInterval.min;
        // One point above min adds 10 armor, two or more add 20, only when useFull is set;
        // otherwise only true is returned.
        if (difference > 0)
        {
            if (useFull)
            {
                float value = 0f;
                //BASIC
                if (difference == 1)
                {
                    value = 10f;
                }
                else
                {
                    value = 20f;
                }

                player.playerStats.armor_Max += value;
            }

            return true;
        }

        return false;
    }
}
