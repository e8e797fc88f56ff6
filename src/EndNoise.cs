/*
 * Clears the enemy's isGoingToNoise flag and succeeds, after which ChooseWaypoint stops failing
 * and patrol choices resume.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class EndNoise : Action {
	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;
	
	public override void OnAwake() {
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}
	
	public override TaskStatus OnUpdate() {
		activeObject.isGoingToNoise = false;
		return TaskStatus.Success;
	}
}
