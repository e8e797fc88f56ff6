/*
 * Empties the shared waypoint object, so the next ChooseWaypoint run searches for the nearest
 * waypoint again.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ClearCurrentWaypoint : Action {

	public SharedObject currentWaypointObject;

	public override TaskStatus OnUpdate() { //Main use
		currentWaypointObject.Value = null;
		return TaskStatus.Success;
	}
}
