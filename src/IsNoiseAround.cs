/*
 * Reports whether the enemy is heading toward a noise. It returns Success if so and Failure if
 * not, and Running while enemies are paused so the tree waits instead of branching.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class IsNoiseAround : Conditional
{

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;


	public SharedObject playerObject;
	protected Player player;

	

	public override void OnAwake()
	{
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}



	public override void OnStart()
	{
		// The player is read from the shared value once and reused on later starts.
		if(player == null){
			player = (Player)playerObject.Value;
		}
	}






	public override TaskStatus OnUpdate()
	{
		if(!player.enemiesPaused){
			if(activeObject.isGoingToNoise){
				return TaskStatus.Success;
			}

		}else{
			return TaskStatus.Running;
		}

		return TaskStatus.Failure;
	}


}
