/*
 * Makes a hole selectable like other active objects. On JumpAcross it spends jump stamina and
 * jumps the player to the JumpPoint on the default movement target nearest to them; without enough
 * stamina it shows a message and, in a tutorial, steps the tutorial board back by one.
 */
using UnityEngine;

public class ActiveObject_hole : ActiveObject
{
	void OnMouseDown()
	{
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
		if(player.CanMakeAction())
		{
			player.playerInterface.FinishActiveObject();
		}
	}
	
	public override void JumpAcross()
	{
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(player.playerStats.changeStamina(player.playerStats.stamina_perJump))
		{	
			int index = 0;
			Vector2 playerPosition = new Vector2(player.playerActions.playerTransform.position.x,
			                                    player.playerActions.playerTransform.position.z);
			float minDistance = float.MaxValue;
			
			// Distance is measured on the XZ plane only: with the player at (0,0) and targets at
			// (3,4) and (1,1), the distances are 5 and about 1.41, so index ends at 1. The array
			// needs at least one entry, because index 0 is read even if the loop never runs.
			for(int i = 0; i < target_defaultMovement.Length; i++)
			{
				float newDistance = Vector2.Distance(playerPosition, 
				                                     new Vector2(target_defaultMovement[i].position.x,
				            		target_defaultMovement[i].position.z));
				
				if(newDistance < minDistance)
				{
					index = i;
					minDistance = newDistance;
				}
			}
			
			JumpPoint jumpPoint = target_defaultMovement[index].gameObject.GetComponent<JumpPoint>();
			// A target without a JumpPoint gives no jump, although the stamina has already been
			// charged.
			if(jumpPoint)
			{
				player.playerInterface.actionStart_cursorEnd_floor.SetActive(true);
				player.playerInterface._tActionStart_cursorEnd_floor.position = jumpPoint.targetPoint.position;
				player.playerActions.JumpCharacter(jumpPoint);
			}
		}
		else
		{
			player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);
			
			if(player.levelManager.tutorial)
			{
				Debug.Log("WYKONYWANIE " + Time.time);
				player.levelManager.tutorial.SetTutorialBoard(player.levelManager.tutorial.actualBoard - 1);
			}
		}
	}
}
