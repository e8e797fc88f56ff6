/*
 * Lets the player press on this object to make it the interface's active object and release to
 * finish it, and answers a use with a search message whose text fakeDescriptionIdentifier can
 * override.
 */
using UnityEngine;

public class ActiveObject_fakeUsable : ActiveObject
{
	public int fakeDescriptionIdentifier;
	
	void OnMouseDown()
	{
		// The player is looked up by tag once and then reused by later calls.
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(player.CanMakeAction())
		{
			if (player.playerInterface.activeObject != null)
			{
				player.playerInterface.ClearActiveObject();
			}
			
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		// player is assumed set here by the OnMouseDown that came before.
		if(player.CanMakeAction())
		{
			player.playerInterface.FinishActiveObject();
		}
	}
	
	public override void UseAction()
	{
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(showSearchMessage)
		{
			// Only a positive identifier overrides, so 0 or a negative value falls back to
			// identifierSearchMessage.
			if(fakeDescriptionIdentifier > 0)
			{
				player.SendSearchMessage(player.translator.searchWords[fakeDescriptionIdentifier], Vector3.zero);
			}
			else
			{
				player.SendSearchMessage(player.translator.searchWords[identifierSearchMessage], Vector3.zero);
			}
			
			UnlockSearchObject();
		}
		else
		{
			player.SendSearchMessage(player.translator.systemWords[5], Vector3.zero);
		}
	}
}
