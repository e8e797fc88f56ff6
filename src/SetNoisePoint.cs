/*
 * Picks the destination for an enemy that is investigating a noise and then adjusts the enemy's
 * watch level by its change amount. While enemies are paused it returns Running and changes
 * nothing.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;


public class SetNoisePoint : Action
{
	public SharedBool isRunning;

	public SharedVector3 currentWaypoint;
	public SharedObject currentWaypointObject;

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;


	public SharedObject playerObject;
	protected Player player;

	public override void OnAwake()
	{
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;

		player = (Player)playerObject.Value;

	}




	public override void OnStart()
	{		
		if(player == null){
			player = (Player)playerObject.Value;
		}
	}




	public override TaskStatus OnUpdate()
	{
		
		if(!player.enemiesPaused){

			currentWaypointObject.Value = null;
			// The watch level works as a percent chance of targeting the player's real position.
			// At 30, a roll from 1 to 100 of 30 or less (about 30 percent) picks the player. Below
			// 1 the noise center is always used.
			if(activeObject.noiseWatchLevel >= 1 && activeObject.noiseWatchLevel >= Random.Range(1f,100f)){
				currentWaypoint.Value = player.transform.position;
			}else{
				currentWaypoint.Value = activeObject.noiseCenter;
			}

			activeObject.noiseWatchLevel += activeObject.noiseWatchChange;

			isRunning.Value = true;
			return TaskStatus.Success;

		}else{
			return TaskStatus.Running;
		}
	}


}
