/*
 * Keeps the level's objectives, gives each a back-reference and its index, fills their texts from
 * the translator's questDescriptions by translationID, and reveals the next pending quest.
 */
using UnityEngine;

public class ObjectivesContainer : MonoBehaviour {

    [HideInInspector]
    public LevelManager levelManager;

    public Objective[] objectives;

    public void onAwake(LevelManager levelManager)
    {
        this.levelManager = levelManager;

        for (int a = 0; a < objectives.Length; a++)
        {
            objectives[a].Configure(this, a);
        }
    }

    //set the translate
    public void SetTranslation()
    {
        for (int a = 0; a < objectives.Length; a++)
        {
            objectives[a].objectiveText.text = levelManager.player.translator.questDescriptions[objectives[a].translationID];
        }
    }

    //Finding the first quest after the last one that is done
    public void ShowNextQuest()
    {
        // Example: done flags [T,F,F] scan from the end, set the counter to 2 then 1 and stop at
        // 0, so objective 1 is shown; [F,T,F] shows 2; a done last entry leaves -1 and shows
        // nothing; none done shows 0.
        int currentCounter = -1;

        for (int a = objectives.Length - 1; a >= 0; a--)
        {
            if (objectives[a].isDone)
            {
                break;
            }
            else
            {
                currentCounter = a;
            }
        }

        if (currentCounter >= 0)
        {
            objectives[currentCounter].ShowThisQuest();
        }
    }
}
