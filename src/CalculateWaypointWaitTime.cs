/*
 * Rolls the pause at the current patrol waypoint from that EnemyWaypoint's own ranges and writes
 * wait, rotate time and rotate angle the same way as the noise version. Unlike that version, it
 * does not stop the enemy. It fails when the rolled wait is not positive.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CalculateWaypointWaitTime : Conditional {
	public SharedObject currentWaypointObject;

	public SharedFloat wait_Time;
	public SharedFloat wait_rotateTime;
	public SharedFloat wait_rotateAngle;

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;

	public override void OnAwake() {
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}
	
	public override TaskStatus OnUpdate() {
		// Needs an EnemyWaypoint in currentWaypointObject; ChooseWaypoint stores one there.
		EnemyWaypoint current = (EnemyWaypoint)currentWaypointObject.Value;
		wait_Time.Value = Random.Range(current.rand_waitTime.x,current.rand_waitTime.y);
		if(wait_Time.Value>0){
			wait_rotateTime.Value = Random.Range(current.rand_rotateTime.x,current.rand_rotateTime.y);
			if(wait_rotateTime.Value>0){
				wait_rotateAngle.Value = Random.Range(current.rand_rotateAngle.x,current.rand_rotateAngle.y);
			}
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
