/*
 * Decides whether the enemy notices the player. It succeeds at once after a throwable hit.
 * Otherwise it succeeds when the player is inside the view angle, nearer than sightDistance, and
 * no collider on the masked layers lies on the line between them. While enemies are paused it
 * returns Running, so the tree waits instead of failing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CanSeePlayer : Conditional {
	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;
	
	public SharedFloat fieldOfView;
	public SharedFloat sightDistance;
	public SharedObject playerObject;
	protected Player player;
	/// <summary>
	/// Every layer but 10 and 12, so colliders on those two layers never block the line of sight.
	/// </summary>
	protected LayerMask layerMask = ~((1 << 10) | (1 << 12));	//10,12

	public override void OnAwake() {
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}

	public override void OnStart() { //One kind of use
		if(player==null){
			player = (Player)playerObject.Value;
		}
	}
	
	public override TaskStatus OnUpdate() {
		if(!player.enemiesPaused){
			if(activeObject.isHitByThrowable){
				return TaskStatus.Success;
			}
	        // Cast a ray from the transform’s position in the specified direction
	        Vector3 direction = player.playerActions.playerTransform.position - activeObject.enemyTransform.position;
	        // Vector3.Angle gives 0 to 180 degrees from forward, so fieldOfView is a half-angle:
	        // 45 makes a 90-degree cone.
	        if (Vector3.Angle(direction, activeObject.enemyTransform.forward) < fieldOfView.Value && 
	            Vector3.Distance(player.playerActions.playerTransform.position, activeObject.enemyTransform.position) < sightDistance.Value &&
	            ! Physics.Linecast(activeObject.enemyTransform.position,player.playerActions.playerTransform.position,layerMask)) {
	            return TaskStatus.Success;
	        }
		}else{
			return TaskStatus.Running;
		}
        return TaskStatus.Failure;
	}
}
