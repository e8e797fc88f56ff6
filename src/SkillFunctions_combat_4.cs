using UnityEngine;

public class SkillFunctions_combat_4 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_combat_4(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // Any point above min adds a flat 0.05 to special attack chance, however many points were
        // spent.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            //BASIC
            player.playerStats.specialAttack_Chance += 0.05f;

            return true;
        }

        return false;
    }
}
