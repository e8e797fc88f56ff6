using UnityEngine;

/// <summary>
/// Object that looks usable but only shows a search message.
/// </summary>
public class ActiveObject_fakeUsable : ActiveObject
{
	public int fakeDescriptionIdentifier;
	
	void OnMouseDown()
	{
		if(ActiveObject.player == null)
		{
			ActiveObject.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(ActiveObject.player.CanMakeAction())
		{
			if (ActiveObject.player.playerInterface.activeObject != null)
			{
				ActiveObject.player.playerInterface.ClearActiveObject();
			}
			
			ActiveObject.player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		// ActiveObject.player is assumed set here by the OnMouseDown that came before.
		if(ActiveObject.player.CanMakeAction())
		{
			ActiveObject.player.playerInterface.FinishActiveObject();
		}
	}
	
	public override void UseAction()
	{
		if(ActiveObject.player == null)
		{
			ActiveObject.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(showSearchMessage)
		{
			// 0 and below fall back to the shared identifierSearchMessage text.
			if(fakeDescriptionIdentifier > 0)
			{
				ActiveObject.player.SendSearchMessage(ActiveObject.player.translator.searchWords[fakeDescriptionIdentifier], Vector3.zero);
			}
			else
			{
				ActiveObject.player.SendSearchMessage(ActiveObject.player.translator.searchWords[identifierSearchMessage], Vector3.zero);
			}
			
			UnlockSearchObject();
		}
		else
		{
			ActiveObject.player.SendSearchMessage(ActiveObject.player.translator.systemWords[5], Vector3.zero);
		}
	}
}
