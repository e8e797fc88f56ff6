using UnityEngine;

/// <summary>
/// Level 8 NPC whose success gives experience and opens answer 0.
/// </summary>
public class ActiveObject_npcFinish_Level8 : ActiveObject_npc
{
	public override void afterSucces(bool useFullScript)
	{
		alreadyTalkCorrect = true;
		alreadyTalk = true;
		// A loaded save only marks the talk done: no reward again, and the answers are dealt after it loads.
		if(!useFullScript)
			return;
		
		PlayerGainExperience(true);
		
		((SpecialLevelCanvas_level8)specialCanvas).OpenCorrectAnswer(0);
	}

	/// <summary>
	/// Does not set alreadyTalk, so the NPC can be talked to again after a wrong answer.
	/// </summary>
	public override void ShowWrongMessage()
	{
		player.SendSearchMessage(wrongAnswer[UnityEngine.Random.Range(0, wrongAnswer.Length)], myTransform.position + new Vector3(0, 1.25f, 0));
	}
}
