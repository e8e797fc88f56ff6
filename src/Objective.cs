/*
 * Holds one quest entry, which ObjectivesContainer configures with its index; a hidden entry
 * starts inactive until ShowThisQuest shows it and repeats its text as an info message. SetDone
 * shows the done marker, flags the entry and starts the level manager's ShowQuestMessage
 * coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class Objective : MonoBehaviour {

    protected ObjectivesContainer objectiveContainer;

    protected int myID;

    public Text objectiveText;
    public int translationID;

    public GameObject doneObject;

    public bool isEndObjective;
    public bool isHide;

    [HideInInspector]
    public bool isDone;

    public void Configure(ObjectivesContainer objectiveContainer, int id)
    {
        myID = id;
        this.objectiveContainer = objectiveContainer;

        if (isHide)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowThisQuest()
    {
        gameObject.SetActive(true);

        //Write a copy
        objectiveContainer.levelManager.player.SendInfoMessage(objectiveText.text, true);
    }

    public void SetDone()
    {
        doneObject.SetActive(true);
        isDone = true;

        objectiveContainer.levelManager.StartCoroutine(objectiveContainer.levelManager.ShowQuestMessage());
    }
}
