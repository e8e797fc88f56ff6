/*
 * Picks the enemy's next patrol target and stores it in shared variables as a position and as a
 * waypoint object, together with the position just left. With no current waypoint it takes the
 * nearest one from the enemy's list. Otherwise it steps to a connected neighbour and avoids
 * turning straight back when it can. It holds at Running while enemies are paused. It fails while
 * the enemy is heading to a noise or has nowhere to go.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ChooseWaypoint : Conditional {
	public SharedBool isRunning;
	
	public SharedVector3 currentWaypoint;
	public SharedObject currentWaypointObject;
	public SharedVector3 lastWaypoint;
	
	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;
	
	
	public SharedObject playerObject;
	protected Player player;

	public override void OnAwake() {
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}
	
	public override void OnStart() { //One kind of use
		if(player==null){
			player = (Player)playerObject.Value;
		}
	}
	
	public override TaskStatus OnUpdate() {
		if(player.enemiesPaused){
			return TaskStatus.Running;
		}
		if(activeObject.isGoingToNoise)
			return TaskStatus.Failure;

		// Patrol legs start at walking pace; GoToPoint reads this flag to choose between speedWalk
		// and speedRun unless its own shouldRun sets it.
		isRunning.Value = false;

		// An enemy with no waypoints stays in place: its agent is stopped only when active, and
		// the task fails on every tick.
		if (activeObject.waypoints.Length == 0) {
			if(activeObject.isMeshAgentActive()){
				activeObject.StopEnemy();
			}
			return TaskStatus.Failure;
		}

		if(currentWaypointObject.Value == null){//no waypoint
			return FindClosestWaypoint();
		}else{//found waypoint
			return GetNextWaypoint();
		}
	}
	
	
	/// <summary>
	/// Distance is measured in the XZ plane against my2DPosition, so height is ignored; null
	/// entries are skipped, and on a tie the lower index wins because the test is strictly less.
	/// </summary>
	protected TaskStatus FindClosestWaypoint() {
		float minimalDistance = float.MaxValue; 
		int waypointFound = -1;
		Vector2 enemyPos = new Vector2(activeObject.enemyTransform.position.x,activeObject.enemyTransform.position.z);
		for (int i=0; i< activeObject.waypoints.Length;i++) {
			if(activeObject.waypoints[i]){
				float distance = Vector2.Distance(enemyPos, activeObject.waypoints[i].my2DPosition);
				if (distance < minimalDistance){
					minimalDistance = distance;
					waypointFound = i;
				}
			}
		}		
		if(waypointFound >=0){
			lastWaypoint.Value = new Vector3(0,0,0);
			currentWaypoint.Value = activeObject.waypoints[waypointFound].myPosition;
			currentWaypointObject.Value = activeObject.waypoints[waypointFound];
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
	
	protected TaskStatus GetNextWaypoint() {
		EnemyWaypoint current = (EnemyWaypoint)currentWaypointObject.Value;
		
		// A waypoint with no neighbours ends the patrol the same way an empty list does.
		if(current.connected.Length==0){
			if(activeObject.isMeshAgentActive()){
				activeObject.StopEnemy();
			}
			return TaskStatus.Failure;
		}else if(current.connected.Length==1){
			lastWaypoint.Value = current.myPosition;
			currentWaypoint.Value = current.connected[0].myPosition;
			currentWaypointObject.Value = current.connected[0];
		}else{
			int lastPoint = int.MaxValue;
			// The point just left is found by comparing positions, because lastWaypoint holds a
			// Vector3 and not an object; int.MaxValue stays when none matches.
			for(int i=0;i<current.connected.Length;i++){
				if(current.connected[i].myPosition == lastWaypoint.Value){
					lastPoint = i;
					break;
				}
			}
			
			// The float-free int Range excludes the max, giving 0..n-2 when a point was just left (all
			// n otherwise). Shifting up past lastPoint skips the point just left. For example, with
			// n=3 and lastPoint=1, the rolls 0 and 1 give 0 and 2.
			int idNextPoint = Random.Range(0,current.connected.Length-(lastPoint == int.MaxValue ? 0 : 1));
			if(idNextPoint>=lastPoint){
				idNextPoint++;
			}
			
			lastWaypoint.Value = current.myPosition;
			currentWaypoint.Value = current.connected[idNextPoint].myPosition;
			currentWaypointObject.Value = current.connected[idNextPoint];
		}
		return TaskStatus.Success;
	}
}
