/*
 * Moves the enemy with the NavMeshAgent to the shared currentWaypoint at run or walk speed. It
 * reports Success within half a unit, after at least half a second of unpaused movement. When that
 * arrival ends a trip to a noise, the enemy faces the point and a pending tutorial stone-throw
 * step is closed. A pause stops the enemy, and resuming only restarts the half-second timer.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class GoToPoint : Action {
	protected bool usedPauseFunc = false;

	public SharedBool isRunning;
	/// <summary>
	/// Animator speed scale: 1 when running and 0.2 when walking, so walking at full agent speed
	/// drives the speed parameter to 0.2.
	/// </summary>
	protected float animationSpeedModifier;
	public SharedFloat speedRun;
	public SharedFloat speedWalk;
	protected float durationMoving = 0;
	
	protected Animator myAnimator;
	protected NavMeshAgent myMeshAgent;

	public SharedVector3 currentWaypoint;

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;

	public SharedObject playerObject;
	protected Player player;

	public bool shouldRun;
	
	public override void OnAwake() {
		myAnimator = gameObject.GetComponent<Animator>();
		myMeshAgent = gameObject.GetComponent<NavMeshAgent>();
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
		player = (Player)playerObject.Value;
	}
	
	public override void OnStart() { //One kind of use
		if(player==null){
			player = (Player)playerObject.Value;
		}
		durationMoving = 0;
		// A true shouldRun forces running; a false one leaves isRunning as other tasks set it,
		// such as ChooseWaypoint clearing it.
		if(shouldRun)
			isRunning.Value = true;
		myMeshAgent.SetDestination(currentWaypoint.Value);

		if(isRunning.Value){
			myMeshAgent.speed = speedRun.Value;
			animationSpeedModifier = 1f;
		}else{
			myMeshAgent.speed = speedWalk.Value;
			animationSpeedModifier = 0.2f;
		}
	}

	public void PauseFunc(bool paused){
		if(paused){
			activeObject.StopEnemy();
		}else{
			durationMoving = 0;
		}
		usedPauseFunc = paused;
	}
	
	public override TaskStatus OnUpdate() { //Main use
		if(player.enemiesPaused){
			if(! usedPauseFunc){
				PauseFunc(true);
			}
		}else{
			if(usedPauseFunc){
				PauseFunc(false);
			}
			if(myMeshAgent.remainingDistance <= 0.5f && durationMoving >= 0.5f){
				if(activeObject.isGoingToNoise){
					activeObject.enemyTransform.LookAt(currentWaypoint.Value,Vector3.up);
					// This local takes the static ActiveObject.player and hides the player field
					// inside this block.
					Player player = ActiveObject.player;
					if(player.isTutorialEnabled && player.levelManager.tutorial.isThrowingStone){
						player.levelManager.tutorial.isThrowingStone = false;
						player.levelManager.tutorial.EndMove();
					}
				}
				return TaskStatus.Success;
			}
			float animSpeed = myMeshAgent.velocity.magnitude / myMeshAgent.speed;
			myAnimator.SetFloat("speed",animSpeed * animationSpeedModifier);
			durationMoving += Time.deltaTime;			
		}
		return TaskStatus.Running;
	}

}
