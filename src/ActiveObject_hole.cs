using UnityEngine;

/// <summary>
/// Hole the player can jump across for stamina, landing on the jump point nearest to them.
/// </summary>
public class ActiveObject_hole : ActiveObject
{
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
		if(ActiveObject.player.CanMakeAction())
		{
			ActiveObject.player.playerInterface.FinishActiveObject();
		}
	}
	
	public override void JumpAcross()
	{
		if(ActiveObject.player == null)
		{
			ActiveObject.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		// Stamina is only spent when changeStamina returns true; otherwise the jump is refused.
		if(ActiveObject.player.playerStats.changeStamina(ActiveObject.player.playerStats.stamina_perJump))
		{	
			int index = 0;
			// Distance is measured on the ground plane only, so height differences are ignored.
			Vector2 playerPosition = new Vector2(ActiveObject.player.playerActions.playerTransform.position.x,
			                                    ActiveObject.player.playerActions.playerTransform.position.z);
			float minDistance = float.MaxValue;
			
			// With no targets, index stays 0 and the lookup below throws.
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
			// The stamina is already spent even if the nearest point has no JumpPoint and no jump
			// happens.
			if(jumpPoint)
			{
				ActiveObject.player.playerInterface.actionStart_cursorEnd_floor.SetActive(true);
				ActiveObject.player.playerInterface._tActionStart_cursorEnd_floor.position = jumpPoint.targetPoint.position;
				ActiveObject.player.playerActions.JumpCharacter(jumpPoint);
			}
		}
		else
		{
			ActiveObject.player.SendSearchMessage(ActiveObject.player.translator.systemWords[9], Vector3.zero);
			
			if(ActiveObject.player.levelManager.tutorial)
			{
				Debug.Log("WYKONYWANIE " + Time.time);
				// Steps the tutorial back one board after a failed jump.
				ActiveObject.player.levelManager.tutorial.SetTutorialBoard(ActiveObject.player.levelManager.tutorial.actualBoard - 1);
			}
		}
	}
}
