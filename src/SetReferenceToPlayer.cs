/*
 * Fills the shared player reference, first from ActiveObject's lookup on awake and then, on each
 * update, by searching for an object tagged "Player". It returns Running until an object with a
 * Player component is found.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;


public class SetReferenceToPlayer : Conditional
{
	public SharedObject playerObject;


	public override void OnAwake()
	{
		ActiveObject.TryToFindPlayer();
		playerObject.Value = ActiveObject.player;
	}


	public override TaskStatus OnUpdate()
	{
		if(playerObject.Value != null){
			return TaskStatus.Success;
		}else{
			GameObject go = GameObject.FindGameObjectWithTag("Player");
			if(go != null){
				Player foundPlayer = go.GetComponent<Player>();
				if(foundPlayer != null){
					playerObject.Value = foundPlayer;
					return TaskStatus.Success;
				}
			}
		}

		return TaskStatus.Running;
		
	}

}
