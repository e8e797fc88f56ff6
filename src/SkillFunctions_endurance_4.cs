using UnityEngine;

public class SkillFunctions_endurance_4 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_endurance_4(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // Only reports whether points exceed min; no stats change here.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            return true;
        }

        return false;
    }
}
