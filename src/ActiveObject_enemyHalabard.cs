/*
 * Enemy whose landed hit knocks the player back. PlayFullAttackAnimation records the push
 * direction and turns off the player controller, Update applies the push for a quarter second and
 * then walks the enemy after the player, and afterSucces turns the controller back on before the
 * base death handling.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ActiveObject_enemyHalabard : ActiveObject_enemy {
	/// <summary>
	/// Dane odepchniecia gracza.
	/// </summary>
	protected Vector3 vectorStart;
	protected Vector3 normalizedForce;
	protected float forceTime;
	protected bool isGoingToPlayer;
	protected Vector3 vectorForce = Vector3.zero;

	/// <summary>
	/// Atak tego wroga, odpycha gracza.
	/// </summary>
	/// <param name="coreScript">Core script.</param>
	public override void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		PlaySingleAnimation("Attack3", 0.4f);
		player.StartCoroutine(player.playerEffects.UseAttackEffect(0.22f));
		if(player.playerStats.isDead)
		{
			coreScript.onLose_AttackGame();
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
		}
		else
		{
			player.playerActions.PlaySingleAnimation("Hit", 0.4f);
			vectorStart = player.playerActions.playerTransform.position;
			// Direction from the enemy to the player, so the force pushes the player away from the
			// enemy.
			normalizedForce = (player.playerActions.playerTransform.position - enemyTransform.position).normalized;
			vectorForce = normalizedForce * 10000;
			// Stays off for the whole push; afterSucces is where the shown code enables it again.
			player.playerActions.playerController.enabled = false;
			player.playerActions.startExtraCamPos = player.playerActions.playerTransform.position;
			forceTime = 0f;
			
			iTween.PunchRotation(player.mainCamera_GO, iTween.Hash("x", 60f, "time", 0.15f));
			// Defense buttons still on screen are removed once the hit has landed.
			GameObject[] attackButtons = GameObject.FindGameObjectsWithTag("AttackButton");
			for(int i = 0; i < attackButtons.Length; i++)
				Destroy(attackButtons[i]);
			MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
		}
	}

	/// <summary>
	/// Pelna animacja ataku wroga gdy jest on nietrafiony.
	/// </summary>
	public override void PlayFullMissAttackAnimation()
	{
		player.playerActions.PlaySingleAnimation("Hit", 0.4f);
		PlaySingleAnimation("Attack3", 0.4f);
	}

	/// <summary>
	/// Odrzucenie gracza.
	/// </summary>
	void Update()
	{
		if(isAttacking && vectorForce != Vector3.zero)
		{
			forceTime += Time.deltaTime;
			// After 0.25 s the push stops, and the enemy walks to a point 0.3 units back from the
			// player along the push direction, at speed 3.
			if(forceTime > 0.25f)
			{
				vectorForce = Vector3.zero;
				enemyMeshAgent.SetDestination(player.playerActions.playerTransform.position - normalizedForce * 0.3f);
				enemyMeshAgent.speed = 3f;
				isGoingToPlayer = true;
			}
			else
			{
				player.playerActions.playerRigidbody.AddForce(vectorForce * Time.deltaTime, ForceMode.Acceleration);
				player.playerActions.MoveExtraCamera();
			}
		}
		if(isGoingToPlayer)
		{
			// Dividing by 3, the agent speed set above, gives 1 at full speed.
			enemyAnimator.SetFloat("speed", enemyMeshAgent.velocity.magnitude / 3);
		}
	}

	public override void afterSucces (bool useFullScript)
	{
		player.playerActions.playerController.enabled = true;
		// Runs before base.afterSucces, which destroys this component.
		base.afterSucces (useFullScript);
	}
}
