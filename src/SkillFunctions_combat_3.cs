using UnityEngine;

public class SkillFunctions_combat_3 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_combat_3(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        // Any point above min adds Enrage; the prefab at index 0 must exist in
        // specialSkillPrefabs.
        int difference = skillPointsInTree - skillInterval.min;
        if (difference > 0)
        {
            //BASIC
            player.playerStats.specialSkills.Add(new SpecialSkill_Enrage(player, player.playerStats.specialSkillPrefabs[0]));

            return true;
        }

        return false;
    }
}
