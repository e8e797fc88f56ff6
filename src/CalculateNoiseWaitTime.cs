/*
 * Stops the enemy and rolls the pause for a stop at a noise into shared variables. Each value is a
 * uniform float between the x and y of its range. The rotate time is rolled only when the wait is
 * positive, and the rotate angle only when the rotate time is. A skipped roll leaves that shared
 * variable as it was. The task fails when the wait is not positive.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CalculateNoiseWaitTime : Conditional {
	public Vector2 rand_waitTime;
	public Vector2 rand_rotateTime;
	public Vector2 rand_rotateAngle;
	
	
	public SharedFloat wait_Time;
	public SharedFloat wait_rotateTime;
	public SharedFloat wait_rotateAngle;
	
	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;
	
	public override void OnAwake() {
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}
	
	public override TaskStatus OnUpdate() {
		activeObject.StopEnemy();
		wait_Time.Value = Random.Range(rand_waitTime.x,rand_waitTime.y);
		if(wait_Time.Value>0){
			wait_rotateTime.Value = Random.Range(rand_rotateTime.x,rand_rotateTime.y);
			if(wait_rotateTime.Value>0){
				wait_rotateAngle.Value = Random.Range(rand_rotateAngle.x,rand_rotateAngle.y);
			}
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
