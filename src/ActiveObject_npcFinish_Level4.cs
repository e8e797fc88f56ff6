/*
 * Finish NPC in a linked group. The first correct talk marks every connected NPC as talked,
 * completes the objective, shows cedrikHouse and cedrikSign, sets the level arrow and summons
 * minions. Wrong talks can reset the whole group.
 */
using UnityEngine;
using System;

public class ActiveObject_npcFinish_Level4 : ActiveObject_npc
{
	public int targetObjectiveID;

	public ActiveObject_npcFinish_Level4[] connectedNPC;
	public GameObject cedrikHouse;
	public GameObject cedrikSign;

	public SummoningContainer rogueSummon;


	public override void afterSucces(bool useFullScript)
	{
		// Read before base.afterSucces sets alreadyTalkCorrect, so the group effects run only
		// once.
		bool firstCorrect = !alreadyTalkCorrect;

		base.afterSucces(useFullScript);
		
		if(firstCorrect)
		{
			for(int i = 0; i < connectedNPC.Length; i++)
			{
				connectedNPC[i].alreadyTalk = true;

				if(connectedNPC[i].signObject && connectedNPC[i].signObject.myGO)
					connectedNPC[i].signObject.myGO.SetActive(false);
			}

			if(targetObjectiveID >= 0)
			{
				if(useFullScript)
				{
					player.levelManager.doneObjective(targetObjectiveID);
					cedrikHouse.SetActive(true);
					cedrikSign.SetActive(true);
				}
				else
				{
					// Without the full script the manager is found in the scene rather than
					// through player.
					LevelManager myLevelManager = GameObject.FindObjectOfType<LevelManager>();
					
					myLevelManager.doneObjective(targetObjectiveID);
					cedrikHouse.SetActive(true);
					cedrikSign.SetActive(true);
				}
			}

			((SpecialLevelCanvas_level4)specialCanvas).SetArrowObject();

			rogueSummon.SummonMinions();
		}
	}

	public override void ShowWrongMessage()
	{
		alreadyTalk = true;

		if(correctAnswer != null && correctAnswer.Length > 0)
		{			
			bool firstStart = true;

			for(int i = 0; i < connectedNPC.Length; i++)
			{
				if(!connectedNPC[i].alreadyTalk || connectedNPC[i].alreadyTalkCorrect)
				{
					firstStart = false;
					break;
				}
			}

			// Runs only when every connected NPC has talked and none of them correctly, and then
			// lets the whole group talk again; with no connected NPCs, this one alone is reset.
			if(firstStart)
			{
				alreadyTalk = false;

				for(int i = 0; i < connectedNPC.Length; i++)
				{
					connectedNPC[i].alreadyTalk = false;
				}
			}
		}
		
		player.SendSearchMessage(wrongAnswer[UnityEngine.Random.Range(0, wrongAnswer.Length)], myTransform.position + new Vector3(0, 1.25f, 0));
	}
}
