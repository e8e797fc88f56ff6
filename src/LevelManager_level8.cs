/*
 * Fills the first two NPCs with different dialog sets, the true flag for npcs[0] and false for
 * npcs[1]; everything else comes from the base level manager.
 */
using UnityEngine;

public class LevelManager_level8 : LevelManager
{

    public ActiveObject_npc[] npcs;

    void Awake()
    {
        AwakeFunc();

        string[] correct = null;
        string[] wrong = null;

        player.translator.GetNpc_Dialogs_level8(ref correct, ref wrong, true);

        // npcs needs at least two entries, or this indexing throws.
        npcs[0].alreadyTalk = false;
        npcs[0].correctAnswer = correct;
        npcs[0].wrongAnswer = wrong;

        player.translator.GetNpc_Dialogs_level8(ref correct, ref wrong, false);

        npcs[1].alreadyTalk = false;
        npcs[1].correctAnswer = correct;
        npcs[1].wrongAnswer = wrong;
    }

    // Use this for initialization
    void Start()
    {
        StartFunc();
    }

    // Update is called once per frame
    void Update()
    {
        LevelManager_UpdateFunc();
    }

    public override void OnLevelDestroy()
    {
        base.OnLevelDestroy();
    }
}
