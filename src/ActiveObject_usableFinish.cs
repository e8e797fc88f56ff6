/*
 * Usable that completes a level objective on success. UseAction and unlockKey both run the base
 * use flow, and afterSucces calls doneObjective after the base reward, skipping it for a negative
 * targetObjectiveID. EndLevel opens the level-done window.
 */
using UnityEngine;
using System.Linq.Expressions;

public class ActiveObject_usableFinish : ActiveObject_usable
{
	
	//szukanie i przechodzenie poziomu
	public int targetObjectiveID;

	void OnMouseDown()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		if(player.CanMakeAction(true))
		{
			if(player.playerInterface.activeObject != null)
				player.playerInterface.ClearActiveObject();
			
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		if(player.CanMakeAction(true))
			player.playerInterface.FinishActiveObject();
	}

	public override void UseAction()
	{
		base.UseAction();
	}
	
	public override void unlockKey()
	{
		// A key unlock runs the same flow as a direct use, minigame included.
		base.UseAction();
	}

	public override void afterSucces(bool useFullScript)
	{
		base.afterSucces(useFullScript);
		
		if(targetObjectiveID >= 0)
		{
			if(useFullScript)
				player.levelManager.doneObjective(targetObjectiveID);
			else
			{
				LevelManager myLevelManager = GameObject.FindObjectOfType<LevelManager>();
				
				myLevelManager.doneObjective(targetObjectiveID);
			}
		}
	}

	public void EndLevel()
	{
		player.playerMenu.OpenWindow_LevelDone();
	}
}
