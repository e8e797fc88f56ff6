/*
 * Level 2 note: success opens the inventory on subwindow 2 and adds noteID. If SetInt returns
 * true, the objective is done and the note tip is hidden; otherwise the extra interface shows. The
 * base afterSucces then gives the usual usable reward.
 */
using UnityEngine;

public class ActiveObject_usableNote_level2 : ActiveObject_usable
{
	public int noteID;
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

	public override void afterSucces(bool useFullScript)
	{
		// Checked before base.afterSucces clears isActive, so the note is added only once.
		if(isActive)
		{
			if(useFullScript)
			{
				player.playerMenu.OpenWindow_Inventory();

				//od razu dać otwarte info!
				player.levelManager.inventory.OpenSubWindow(2);

				if(player.levelManager.inventory.SetInt(noteID) == true)
				{
					player.levelManager.doneObjective(targetObjectiveID);

					((LevelManager_level2)player.levelManager).TurnOffNoteTip();
				}
				else
					player.levelManager.ShowExtraInterface();
			}
			else
			{
				// Without the full script the level 2 manager is found in the scene instead of
				// through player.
				LevelManager_level2 myLevelManager = GameObject.FindObjectOfType<LevelManager_level2>();

				if(myLevelManager.inventory.SetInt(noteID) == true)
				{
					myLevelManager.doneObjective(targetObjectiveID);

					myLevelManager.TurnOffNoteTip();
				}
				else
					myLevelManager.ShowExtraInterface();
			}
		}

		base.afterSucces(useFullScript);
	}
	
	public override void SearchAction()
	{
		// With no minigames a search succeeds at once; otherwise it shows the search text and
		// unlocks, or shows the system text when the search message is off.
		if(activeGames.Length == 0)
			afterSucces(true);
		else if(showSearchMessage)
		{
			player.SendSearchMessage(player.translator.searchWords[identifierSearchMessage], Vector3.zero);
			
			UnlockSearchObject();
		}
		else
			player.SendSearchMessage(player.translator.systemWords[5], Vector3.zero);
	}
}
