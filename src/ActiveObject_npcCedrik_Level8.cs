using UnityEngine;

/// <summary>
/// Level 8 NPC whose success opens answer 20 on the level canvas and gives no experience.
/// </summary>
public class ActiveObject_npcCedrik_Level8 : ActiveObject_npc
{
	public override void afterSucces(bool useFullScript)
	{
		alreadyTalkCorrect = true;
		alreadyTalk = true;
		// A loaded save only marks the talk done: the answers are dealt after it loads.
		if(!useFullScript)
			return;
		
		((SpecialLevelCanvas_level8)specialCanvas).OpenCorrectAnswer(20);
	}

	/// <summary>
	/// Left empty so a talk that fails shows nothing.
	/// </summary>
	public override void ShowWrongMessage()
	{
		//Cedrick nie ma złej wiadomości
	}
}
