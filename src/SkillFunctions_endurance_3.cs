using UnityEngine;

public class SkillFunctions_endurance_3 : SkillFunctions
{
    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public SkillFunctions_endurance_3(Player player, int min, int max) : base(player, min, max)
    {
    }

    public override bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        int difference = skillPointsInTree - skillInterval.min;
        // Adds Terror with prefab index 1 and sets the shared static duration: 2 seconds at one
        // point above min, 4 at two or more.
        if (difference > 0)
        {
            //BASIC
            player.playerStats.specialSkills.Add(new SpecialSkill_Terror(player, player.playerStats.specialSkillPrefabs[1]));
            if (difference == 1)
            {
                // TERROR_DURATION is static, so this value applies to every Terror instance.
                SpecialSkill.TERROR_DURATION = 2f;
            }
            else
            {
                SpecialSkill.TERROR_DURATION = 4f;
            }

            return true;
        }

        return false;
    }
}
