/*
 * Drives the player's NavMeshAgent movement, jump-point jumps, stone and dagger throws, the shadow
 * strike teleport and the follow camera. onUpdate runs the per-frame move or jump step selected by
 * isMoving and isJumping; MoveCharacter and JumpCharacter set those flags, and StopMove,
 * StopJumping, onDeath or the jump step clear them. The agent is disabled for jumps and shadow
 * strikes and re-enabled when they end, so direct transform writes don't fight it. Coroutines run
 * on player because this class is a plain serializable object, and both throws share one cooldown
 * timestamp.
 */
using System.Collections;
using UnityEngine;
using DarkTonic.MasterAudio;

[System.Serializable]
public class PlayerActions
{
	//***** ACTION IDS *****
	[HideInInspector]
	public const int ACTION_ID_JUMP = 1;
	[HideInInspector]
	public const int ACTION_ID_DAGGER = 2;
	[HideInInspector]
	public const int ACTION_ID_ATTACK = 3;
	[HideInInspector]
	public const int ACTION_ID_STONE = 4;
	[HideInInspector]
	public const int ACTION_ID_MOVEMENT = 5;
	[HideInInspector]
	public const int ACTION_ID_DISARM = 6;
	[HideInInspector]
	public const int ACTION_ID_USE = 7;
	[HideInInspector]
	public const int ACTION_ID_SEARCH = 8;
	[HideInInspector]
	public const int ACTION_ID_CHARACTER = 9;
	[HideInInspector]
	public const int ACTION_ID_INVENTORY = 10;
	[HideInInspector]
	public const int ACTION_ID_QUEST = 11;
	[HideInInspector]
	public const int ACTION_ID_SKILL = 12;
	[HideInInspector]
	public const int ACTION_ID_TALK = 13;
	[HideInInspector]
	public const int ACTION_ID_SHADOWSTRIKE = 14;


	//***** CONSTANTS *****
	protected const float MIN_THROW_DELTA_TIME = 2f;
	
	//Camera
	[HideInInspector]
	public const float CAMERA_Y = 8f;
	
	//Move
	protected const float MAX_SOUND_MOVE_DELAY = 0.45f;
	/// <summary>
	/// Largest flat XZ distance from destiny at which StopMove still runs the pending object
	/// action; beyond it a system message is sent instead.
	/// </summary>
	protected const float MIN_DELTA_ERROR_MOVE_TO_TARGET = 1.5f;
	
	/// <summary>
	/// Remaining path distance at which a move that follows a Transform counts as arrived.
	/// </summary>
	[HideInInspector]
	public const float MIN_DELTA_POS_TO_START_FIGHT = 0.5f;


	//***** INHERITS FROM PLAYER *****
	protected float last_throw_time;
	public Player player;
	public Animator playerAnimator;
	public NavMeshAgent playerController;
	public Rigidbody playerRigidbody;
	[HideInInspector]
	public Transform playerTransform;
	public Collider myCollider;

	[HideInInspector]
	public Vector3 cameraOffsetVector;
	/// <summary>
	/// Zero means no offset captured yet; the first ResetCameraOffset call fills it.
	/// </summary>
	protected Vector3 cameraOffsetVector_AWAKE = Vector3.zero;
	protected Quaternion cameraOffsetQuaternion_AWAKE;

	//****** FLAGS *****
	[HideInInspector]
	public bool isMoving;
	[HideInInspector]
	public bool isJumping;
	[HideInInspector]
	public bool isShadowStrikeActive;

	//***** CLASS VARIABLES *****
	protected Transform destinationTransform;
	/// <summary>
	/// Last destination handed to the agent; StopMove measures arrival against it and the follow
	/// branch compares it with the target's position to detect movement.
	/// </summary>
	protected Vector3 destiny = new Vector3(0f, 0f, 0f);
	protected float mySpeed;
	protected float soundMoveDelay;
	/// <summary>
	/// Seconds since the current move began; MoveCharacter resets it, and it gates the arrival and
	/// stall checks.
	/// </summary>
	protected float durationMoving;
	
	/// <summary>
	/// Zeroed by MoveCharacter; once it reaches Player.MIN_COLLISION_TIME_TO_STAY after the first
	/// second of a move, the move stops.
	/// </summary>
	[HideInInspector]
	public float collisionTimer;
	[HideInInspector]
	public GameObject collisionObject;
	
	protected Vector3 lastPlayerPosition = new Vector3(0f,0f,0f);
	
	/// <summary>
	/// Set by JumpCharacter and cleared by StopJumping; the jump step pins the player to its event
	/// point.
	/// </summary>
	protected JumpPoint jumpPoint_start;
	
	[HideInInspector]
	public Vector3 currentCameraVelocity = new Vector3(0f, 0f, 0f);
	
	/// <summary>
	/// Player position at the last MoveExtraCamera call, the base for the next camera shift.
	/// </summary>
	[HideInInspector]
	public Vector3 startExtraCamPos;
	
	[HideInInspector]
	public GameObject playerShadowPrefab;
	[HideInInspector]
	public GameObject shadowEffectPrefab;

	//*****************************************************************



	public void onAwake()
	{
		// playerTransform must be set before ResetCameraOffset reads its position.
		playerTransform = player.transform;
		
		ResetCameraOffset();
	}
	
	public void ResetCameraOffset()
	{
		// A captured offset of exactly zero would also count as not captured, so the capture would
		// run again.
		if( cameraOffsetVector_AWAKE == Vector3.zero )
		{
			cameraOffsetVector = player.mainCamera.transform.position - playerTransform.position;

			cameraOffsetVector_AWAKE = cameraOffsetVector;
			cameraOffsetQuaternion_AWAKE = player.mainCamera.transform.rotation;
		}
		else
		{
			// Only the offset and rotation are restored; the camera position follows at the next
			// UpdateCameraPosition.
			cameraOffsetVector = cameraOffsetVector_AWAKE;
			
			player.mainCamera.transform.rotation = cameraOffsetQuaternion_AWAKE;
		}	
	}
	
	public void onDeath()
	{
		playerAnimator.SetBool("isDead",true);
		playerAnimator.Play("Die1");
		
		// Stops with false so no pending object action fires for a dead player.
		if(isMoving)
			StopMove(false);
			
		if(isJumping)
			StopJumping(false);
	}
	
	public void onRevive()
	{
		playerAnimator.SetBool("isDead",false);
	}

	public void onUpdate()
	{	
		if(isMoving)
			Update_moveCharacter();
	
		if(isJumping)
			Update_jumpChatacter();
	}
	
	public void UpdateCameraPosition(bool useSmooth=true)
	{
		// The camera follows only while no attack game runs; SmoothDamp eases toward the target
		// over about 0.15 s, carrying currentCameraVelocity between frames, and useSmooth false
		// snaps it, as after a teleport.
		if(player.currentAttackGame == null)
		{
			Vector3 cameraTarget = playerTransform.position + cameraOffsetVector;
			if(player._tMainCamera.position != cameraTarget)
			{
				if(useSmooth)
					player._tMainCamera.position = Vector3.SmoothDamp(player._tMainCamera.position, playerTransform.position + cameraOffsetVector, ref currentCameraVelocity, 0.15f);
				else
					player._tMainCamera.position = playerTransform.position + cameraOffsetVector;
			}
		}
	}
	
	protected void Update_moveCharacter()
	{
		// The move step does nothing while the agent is disabled, as during a jump or shadow
		// strike.
		if(playerController.enabled)
		{
			// A Transform target counts as reached within MIN_DELTA_POS_TO_START_FIGHT; a fixed
			// point (else branch) only when the remaining distance reaches float.Epsilon.
			if(destinationTransform != null)
            {
                // The durationMoving > 0 test keeps the arrival check out of the first update
                // after MoveCharacter.
                if(durationMoving > 0f && playerController.remainingDistance <= MIN_DELTA_POS_TO_START_FIGHT)
                    StopMove();
                else
                {
                    // Actual speed over the agent's top speed, roughly 0 to 1: 1.75 of 3.5 gives
                    // 0.5. It scales the stamina use, the animator speed and the step rhythm.
                    float currentSpeed = playerController.velocity.magnitude/playerController.speed;
                    
                    durationMoving += Time.deltaTime;

                    // After one second, a near-stopped agent (0.01 or less) or a long collision
                    // ends the move; return skips the rest because ResetMove already zeroed the
                    // animation speed.
                    if(durationMoving >= 1f)
                    {
                        if(currentSpeed <= 0.010f || collisionTimer >= Player.MIN_COLLISION_TIME_TO_STAY)
                        {
                            StopMove();
                            return;
						}
					}
                    
                    // The amount scales with speed and frame time: perRun 10, speed 0.5 and 0.02 s
                    // pass 0.1. A false result does not stop the move; it only sends system
                    // message 9 while the search text is hidden.
                    if(player.playerStats.changeStamina(player.playerStats.stamina_perRun * currentSpeed * Time.deltaTime) == false)
                    {
                        if(player.playerInterface.searchText_GO.activeSelf == false)
                            player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);
                    }
                    
                    playerAnimator.SetFloat("speed", currentSpeed);

                    soundMoveDelay += Time.deltaTime;
                    // The step interval shrinks with speed: 0.45 * (2 - 1) = 0.45 s at full speed,
                    // 0.45 * 1.5 = 0.675 s at 0.5; below 0.15 no steps play.
                    if(currentSpeed > 0.15f && soundMoveDelay > MAX_SOUND_MOVE_DELAY * (2f-currentSpeed))
                    {
                        MasterAudio.PlaySound("Step 9 (stone)", 0.45f);
                        soundMoveDelay = 0f;
                    }
                    
                    // Re-paths only when the followed Transform has moved, not every frame.
                    if(destiny != destinationTransform.position)
                    {
                        destiny = destinationTransform.position;
                        playerController.SetDestination(destiny);
                    }
                }
            }
            else
            {
                // Same steps as the Transform branch but toward a fixed point, with no re-pathing.
                if(durationMoving > 0f && playerController.remainingDistance <= float.Epsilon)
                    StopMove();
                else
                {
                    float currentSpeed = playerController.velocity.magnitude/playerController.speed;
                    
                    durationMoving += Time.deltaTime;

                    if(durationMoving >= 1f)
                    {
                        if(currentSpeed <= 0.010f || collisionTimer >= Player.MIN_COLLISION_TIME_TO_STAY)
                        {
                            StopMove();
                            return;
						}
					}
                    
                    if(player.playerStats.changeStamina(player.playerStats.stamina_perRun * currentSpeed * Time.deltaTime) == false)
                    {
                        if(player.playerInterface.searchText_GO.activeSelf == false)
                            player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);
                    }
                    
                    playerAnimator.SetFloat("speed", currentSpeed);

                    soundMoveDelay += Time.deltaTime;
                    if(currentSpeed > 0.15f && soundMoveDelay > MAX_SOUND_MOVE_DELAY * (2f-currentSpeed))
                    {
                        MasterAudio.PlaySound("Step 9 (stone)", 0.45f);
                        soundMoveDelay = 0f;
                    }
                }
            }
		}		
	}
	
	protected void Update_jumpChatacter()
	{
		// While jumping, the player is pinned to the jump point's moving event point; if that is
		// gone, the jump state clears and the agent walks again.
		if(jumpPoint_start)
			playerTransform.position = jumpPoint_start._tEventPoint.position;
		else
		{
			playerController.enabled = true;
			isJumping = false;
			playerAnimator.SetBool("isJumping",false);
		}
	}
	
	public void ResetMove()
	{
		// Stop is called only on an enabled agent; toggling enabled off and on drops its path, and
		// the rigidbody sleeps until MoveCharacter wakes it.
		if(playerController.enabled)
			playerController.Stop();

		playerController.enabled = false;
		playerController.enabled = true;

		playerRigidbody.Sleep();
		
		isMoving = false;
		
		playerAnimator.SetFloat("speed",0f);
		
		// The floor end cursor goes back under its container and is hidden; StopJumping does the
		// same.
		player.playerInterface._tActionStart_cursorEnd_floor.SetParent(player.playerInterface._tActionStart_Container);
		player.playerInterface.actionStart_cursorEnd_floor.SetActive(false);		

		soundMoveDelay = 0f;
	}
	
	public void StopMove(bool useObjectExtraFunc=true)
	{
		ResetMove();
		
		if(useObjectExtraFunc)
		{
            // Arrival is judged on the XZ plane only, so height differences between player and
            // destiny don't count.
            float currentDistance = Vector2.Distance( new Vector2( playerTransform.position.x , playerTransform.position.z ) , new Vector2( destiny.x , destiny.z ) );
            
            if(currentDistance <= MIN_DELTA_ERROR_MOVE_TO_TARGET)
            {
                if(player.playerInterface.activeObject_lastFinish != null)
                {
                    // Only the JUMP, ATTACK, DISARM, USE, SEARCH and TALK ids trigger an action
                    // here; any other id, such as DAGGER or STONE, does nothing.
                    switch( player.playerInterface.activeButtonAction_Identifier )
                    {
                        case ACTION_ID_JUMP: player.playerInterface.activeObject_lastFinish.JumpAcross(); break;
                        case ACTION_ID_ATTACK: player.playerInterface.activeObject_lastFinish.UseAttack(false); break;
                        case ACTION_ID_DISARM: player.playerInterface.activeObject_lastFinish.DisarmAction(); break;
                        case ACTION_ID_USE: player.playerInterface.activeObject_lastFinish.UseAction(); break;
                        case ACTION_ID_SEARCH: player.playerInterface.activeObject_lastFinish.SearchAction(); break;
                        case ACTION_ID_TALK: player.playerInterface.activeObject_lastFinish.StartTalking(); break;
                    }
                }
            }
            else
            {
                // Too far from destiny when the move ended, so system message 4 is sent instead of
                // the action.
                player.SendSearchMessage(player.translator.systemWords[4], Vector3.zero);
            }
		}
		
		// The tutorial is told on every stop, including stops with useObjectExtraFunc false.
		if(player.isTutorialEnabled)
			player.levelManager.tutorial.EndMove();
	}
	
	public void StopJumping(bool useObjectExtraFunc=true)
	{
		// Re-enables the agent that JumpCharacter disabled.
		playerController.enabled = true;
		
		isJumping = false;
		
		playerAnimator.SetBool("isJumping",false);
		
		player.playerInterface._tActionStart_cursorEnd_floor.SetParent(player.playerInterface._tActionStart_Container);
		player.playerInterface.actionStart_cursorEnd_floor.SetActive(false);
		
		jumpPoint_start = null;
		
		if(player.isTutorialEnabled)
			player.levelManager.tutorial.EndMove();
	}
	
	public void ChangeFatigue(float newFatigue)
	{
		playerAnimator.SetFloat("fatigue",newFatigue);
	}
	
	/// <summary>
	/// Clearing destinationTransform selects the fixed-point branch of the move step; resetting
	/// durationMoving and collisionTimer restarts the stall and arrival checks.
	/// </summary>
	public void MoveCharacter(Vector3 destiny)
	{
		playerRigidbody.WakeUp();
		
		destinationTransform = null;
		
		this.destiny = destiny;

		isMoving = true;
		
		durationMoving = 0f;
		
		collisionTimer = 0f;
		
		playerController.SetDestination(destiny);
	}
	
	/// <summary>
	/// destinationTransform must be non-null; its position is re-read every frame and re-sent to
	/// the agent when it changes.
	/// </summary>
	public void MoveCharacter(Transform destinationTransform)
	{
		playerRigidbody.WakeUp();
		
		this.destinationTransform = destinationTransform;
		
		destiny = destinationTransform.position;

		isMoving = true;
		
		durationMoving = 0f;
		
		collisionTimer = 0f;

		playerController.SetDestination(destiny);
	}
	
	public void JumpCharacter(JumpPoint jumpPoint_start)
	{
		// The agent is disabled so Update_jumpChatacter can write the player's position directly
		// each frame.
		playerController.enabled = false;
		
		this.jumpPoint_start = jumpPoint_start;
		isJumping = true;

		iTween.LookTo(player.gameObject, jumpPoint_start.targetPoint.position, 0.4f);
		playerAnimator.SetBool("isJumping",true);

		this.jumpPoint_start.SetPlayer(player);
		
		// The event point is set to the player's position before Play, so the pinned player starts
		// where it stands.
		jumpPoint_start._tEventPoint.position = playerTransform.position;
		this.jumpPoint_start.eventPoint.Play();
	}
	
	public void ThrowStone(Vector3 destiny)
	{
		// Throws are ignored during a jump and within MIN_THROW_DELTA_TIME (2 s) of the last stone
		// or dagger throw: a throw at 10.0 s blocks another until 12.0 s. changeStamina runs
		// before the velocity is computed.
		if(isJumping == false)
		{
			if( (Time.time - last_throw_time) >= MIN_THROW_DELTA_TIME )
			{
				if(player.playerStats.changeStamina(player.playerStats.stamina_perThrow))
				{
					// Starts 0.5 above the player and 0.3 along the direction to the target.
					Vector3 startPos = playerTransform.position + new Vector3( 0f , 0.5f , 0f ) + (destiny - playerTransform.position).normalized * 0.3f;
					
					Vector3 velocity = Mathematica.calcBallisticVelocityVector( startPos , destiny , 30f);
                    
                    // A velocity of magnitude 1 or less counts as no throw; the else branch passes
                    // the negated stamina amount to undo the change above.
                    if(velocity.magnitude > 1f)
                    {
                        if(isMoving)
                            StopMove(false);
                            
                        MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
                        PlaySingleAnimation("Attack1",0.4f);
                        
                        iTween.LookTo(player.gameObject, destiny, 0.2f);
                        
                        // The stone spawns after 0.2 s, the same time as the LookTo turn;
                        // last_throw_time is set only on an actual throw.
                        player.StartCoroutine(ThrowStone_Action(0.2f,startPos,velocity));
                        
                        last_throw_time = Time.time;
                    }
					else
					{
						player.playerStats.changeStamina(-player.playerStats.stamina_perThrow);
					}
				}
				else
				{
					player.SendSearchMessage(player.translator.systemWords[9], Vector3.zero);
				}

			}
		}
	}
	protected IEnumerator ThrowStone_Action(float time, Vector3 startPos, Vector3 velocity)
	{
		yield return new WaitForSeconds(time);
		
		GameObject stoneObject = Object.Instantiate(player.stone, startPos , Quaternion.identity) as GameObject;
		stoneObject.GetComponent<Rigidbody>().velocity = velocity;
	}
	
	public void ThrowDagger(Vector3 destiny)
	{
		if(isJumping == false)
		{
			if( (Time.time - last_throw_time) >= MIN_THROW_DELTA_TIME )
			{
				// Needs at least one dagger, which is removed right away, before the delayed
				// spawn.
				if(player.playerStats.dagger_Current > 0)
				{
					Vector3 normalDirection = (destiny - playerTransform.position).normalized;
					
					Vector3 startPos = playerTransform.position + new Vector3( 0f , 0.3f , 0f ) + normalDirection * 0.3f;
						
					if(isMoving)
						StopMove(false);

					player.playerStats.RemoveDagger();

					MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
					PlaySingleAnimation("Attack1",0.4f);

					// The velocity argument here is the unit direction; ThrowDagger_Action
					// multiplies it by 20.
					player.StartCoroutine(ThrowDagger_Action(0.2f,startPos,normalDirection));
						
					iTween.LookTo(player.gameObject, destiny, 0.2f);
						
					last_throw_time = Time.time;
				}
				else
				{
					player.SendSearchMessage(player.translator.systemWords[14], Vector3.zero);
				}
			}
		}
	}
	protected IEnumerator ThrowDagger_Action(float time, Vector3 startPos, Vector3 velocity)
	{
		yield return new WaitForSeconds(time);
		
		GameObject daggerObject = Object.Instantiate(player.dagger, startPos , Quaternion.identity) as GameObject;
		daggerObject.GetComponent<Rigidbody>().velocity = velocity * 20f;
		// LookRotation of the negated direction points the dagger's forward axis against its
		// flight.
		daggerObject.transform.rotation = Quaternion.LookRotation(-velocity,Vector3.up);
		
		// The spawned dagger is flagged as thrown during the tutorial.
		if(player.isTutorialEnabled)
			daggerObject.GetComponent<Dagger>().tutorialIsEnabled = true;
	}
	
	public void ShadowStrike()
	{
		// buff_Max > 0 keeps a zero-of-zero buff from counting as full. With no active object
		// nothing happens and no message is sent.
		if(player.playerStats.buff_Max > 0 && player.playerStats.buff_Current >= player.playerStats.buff_Max)
		{
			if(player.playerInterface.activeObject != null)
			{
				Transform activeObject_trans = player.playerInterface.activeObject.gameObject.transform;
				
				NavMeshPath path = new NavMeshPath();
				bool resultPath = playerController.CalculatePath(activeObject_trans.position, path);
				
				// Only a complete NavMesh path to the target counts; a partial or failed path
				// sends system message 4.
				if(resultPath && path.status == NavMeshPathStatus.PathComplete)
				{
					playerController.enabled = false;
					// The whole buff_Max is passed negated. The agent stays disabled and
					// isShadowStrikeActive stays true until ShadowStrike_Complete.
					player.playerStats.changeBuff(-player.playerStats.buff_Max);

					isShadowStrikeActive = true;
					GameObject shadowObject = Object.Instantiate(playerShadowPrefab, playerTransform.position, playerTransform.rotation) as GameObject;
					
					ShadowPlayer shadowPlayer = shadowObject.GetComponent<ShadowPlayer>();
					
					shadowPlayer.player = player;
					
					shadowPlayer.MoveToTarget(activeObject_trans);
					
					ParticleSystem effect = (Object.Instantiate(shadowEffectPrefab,playerTransform.position + new Vector3(0f,0.5f,0f),Quaternion.identity) as GameObject).GetComponent<ParticleSystem>();
					// Simulate(0.5) advances the particles half a second before Play, so the
					// effect appears already under way.
					effect.Simulate(0.5f);
					effect.Play();
				}
				else
				{
					player.SendSearchMessage(player.translator.systemWords[4], Vector3.zero);
					playerController.enabled = true;
				}
			}
		}
		else
		{
			player.SendSearchMessage(player.translator.systemWords[29], Vector3.zero);
		}
	}
	
	/// <summary>
	/// Teleports the player to the shadow's end point, snaps the camera without smoothing and
	/// restores the agent; with useAttackFunc it calls UseAttack(true), where StopMove passes
	/// false.
	/// </summary>
	public void ShadowStrike_Complete(Vector3 shadowPosition,bool useAttackFunc)
	{
		playerTransform.position = shadowPosition;
		UpdateCameraPosition(false);
		
		playerController.enabled = true;
		
		isShadowStrikeActive = false;
		
		ParticleSystem effect = (Object.Instantiate(shadowEffectPrefab,playerTransform.position + new Vector3(0f,0.5f,0f),Quaternion.identity) as GameObject).GetComponent<ParticleSystem>();
		effect.Simulate(0.5f);
		effect.Play();
		
		if(useAttackFunc)
			player.playerInterface.activeObject_lastFinish.UseAttack(true);
	}
	
	public void PlaySingleAnimation(string animationName,float time)
	{
		// Clears isAnimating and plays the clip now; RestartIdleAnimation sets it back after time
		// seconds, and overlapping calls each schedule their own restore.
		player.playerActions.playerAnimator.SetBool("isAnimating",false);
		player.StartCoroutine(RestartIdleAnimation(time));
		
		player.playerActions.playerAnimator.Play(animationName);
	}
	
	protected IEnumerator RestartIdleAnimation(float time)
	{
		yield return new WaitForSeconds(time);
		player.playerActions.playerAnimator.StopPlayback();
		player.playerActions.playerAnimator.SetBool("isAnimating",true);
	}
	
	public void PlaySingleAnimation_withTarget(string animationName,float time, float playAfterTime, ActiveObject animationObject_after, string animationName_after, float time_after)
	{
		player.playerActions.playerAnimator.SetBool("isAnimating",false);
		
		// The other object's animation is started playAfterTime seconds later, with its own
		// time_after.
		player.StartCoroutine(PlayAnotherObjectAnimation(animationObject_after, animationName_after, playAfterTime, time_after));
		player.StartCoroutine(RestartIdleAnimation(time));
		
		player.playerActions.playerAnimator.Play(animationName);
	}
	
	protected IEnumerator PlayAnotherObjectAnimation(ActiveObject animationObject_after, string animationName_after,float playAfterTime, float time_after)
	{
		yield return new WaitForSeconds(playAfterTime);
		animationObject_after.PlaySingleAnimation(animationName_after,time_after);
	}
	
	public void MoveExtraCamera()
	{
		// Shifts the camera by the player's movement since startExtraCamPos: from (0,0,0) to
		// (1,0,2) moves the camera by (1,0,2).
		player._tMainCamera.position = player._tMainCamera.position + player.playerActions.playerTransform.position - startExtraCamPos;
		startExtraCamPos = player.playerActions.playerTransform.position;
	}
}
