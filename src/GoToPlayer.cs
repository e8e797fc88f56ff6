/*
 * Chases the player with the NavMeshAgent at speedRun and sends a new destination whenever the
 * player's position changes. On start it makes a noise at the player, sets the icon to the fight
 * colour and marks the enemy as attacking. It succeeds within half a unit after half a second of
 * movement, then stops the enemy, uses its action and stops the player. Through usedPauseFunc, the
 * agent stops once per pause and gets a new target once on resume.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class GoToPlayer : Action {
	protected bool usedPauseFunc = false;

	public SharedFloat speedRun;

	/// <summary>
	/// Seconds spent unpaused since OnStart; success also needs 0.5 of them, so the chase cannot
	/// end in its first frames.
	/// </summary>
	protected float durationMoving = 0;
	
	protected Animator myAnimator;
	protected NavMeshAgent myMeshAgent;

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;

	public SharedObject playerObject;
	protected Player player;

	/// <summary>
	/// Player position the agent was last sent to; comparing with it avoids calling SetDestination
	/// on frames where the player has not moved.
	/// </summary>
	protected Vector3 lastPosition = Vector3.zero;

	public override void OnAwake() {
		myAnimator = gameObject.GetComponent<Animator>();
		myMeshAgent = gameObject.GetComponent<NavMeshAgent>();
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}

	public override void OnStart() { //One kind of use
		if(player==null){
			player = (Player)playerObject.Value;
		}
		Mathematica.MakeNoiseCenter(player.playerActions.playerTransform.position, 3f);
		activeObject.myIcon_renderer.color = activeObject.FIGHT_COLOR;
		SetNewDestination();
		durationMoving = 0;
		activeObject.isAttacking = true;
	}
	public override void OnEnd() { //One kind of use
		activeObject.StopEnemy();
		// A chase that ended in the fight leaves the enemy attacking.
		activeObject.isAttacking = player.currentAttackGame != null;
	}

	public void PauseFunc(bool paused){
		if(paused){
			activeObject.StopEnemy();
		}else{
			SetNewDestination();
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
				activeObject.StopEnemy();
				activeObject.UseAction();
				ActiveObject.player.playerActions.StopMove(false);
				return TaskStatus.Success;
			}
			// Actual speed over set speed: moving at 3 units per second with speedRun 6 gives 0.5
			// for the animator's speed parameter.
			float animSpeed = myMeshAgent.velocity.magnitude / myMeshAgent.speed;
			myAnimator.SetFloat("speed",animSpeed);
			durationMoving += Time.deltaTime;
			if(lastPosition != player.playerActions.playerTransform.position)
				SetNewDestination();
		}
		return TaskStatus.Running;
	}
	
	protected void SetNewDestination(){
		lastPosition = player.playerActions.playerTransform.position;
		myMeshAgent.SetDestination(lastPosition);
		myMeshAgent.speed = speedRun.Value;
	}

}
