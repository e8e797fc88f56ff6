using UnityEngine;

/// <summary>
/// Base for each skill node; skillInterval.min is the point count a tree must exceed before the
/// node takes effect.
/// </summary>
public class SkillFunctions
{
    protected Player player;
    protected RandomIntValue skillInterval;

    //Called from gameController->OnLevelWasLoaded
    public SkillFunctions(Player player, int min, int max)
    {
        this.player = player;
        skillInterval.min = min;
        skillInterval.max = max;
    }

    //Called before second scene, to upgrade player stats if some skill in this tree was taken
    //skillPointsInTree - amount of points in particular skill tree
    public virtual bool UseSkillFunction(int skillPointsInTree, bool useFull)
    {
        return true;
    }
}
