/*
 * A boss that knocks the player back whenever PlayFullAttackAnimation runs and the player
 * survives: that method sets a force and disables the player's controller, and Update pushes the
 * player's rigidbody for a quarter second, then sends the boss walking after them. Its special
 * button, offered every 8 seconds, is randomly a correct or a fake variant, and
 * isUsingSpecialAbility makes the next push stronger. On defeat it enables the controller again,
 * triggers its linked objects and drops an armor prefab.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss_05_hammer : ActiveObject_enemy
{
	protected const float SPECIAL_ATTACK_SPEED = 8f;
	protected float timeToSpecialAttack;
	
	public GameObject specialAttackPrefab_Correct;
	public GameObject specialAttackPrefab_Fake;
	public float specialAttackDuration;
	public ActiveObject[] target_activeObject;
	[HideInInspector]
	public bool isUsingSpecialAbility;
	
	protected Vector3 vectorStart;
	protected Vector3 normalizedForce;
	protected float forceTime;
	protected bool isGoingToPlayer;
	
	public GameObject armorPrefab;
	/// <summary>
	/// vectorForce also works as the knockback flag: a non-zero value means Update is still pushing
	/// the player, provided isAttacking is true.
	/// </summary>
	protected Vector3 vectorForce = Vector3.zero;
	
	public override void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		PlaySingleAnimation("Attack" + Random.Range(1, 5), 0.4f);
		
		ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.22f));
		
		if(ActiveObject.player.playerStats.isDead)
		{
			coreScript.onLose_AttackGame();	
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
		}
		else
		{
			ActiveObject.player.playerActions.PlaySingleAnimation("Hit", 0.4f);
			
			vectorStart = ActiveObject.player.playerActions.playerTransform.position;
			
			// The push points from the boss to the player. A flagged special hit uses 20000 and
			// clears the flag, so only one hit is boosted.
			normalizedForce = (ActiveObject.player.playerActions.playerTransform.position - enemyTransform.position).normalized;
			if(isUsingSpecialAbility)
			{
				isUsingSpecialAbility = false;
				vectorForce = normalizedForce * 20000f;
			}
			else
			{
				vectorForce = normalizedForce * 8000f;
			}
			
			// In this class only afterSucces enables the controller again.
			ActiveObject.player.playerActions.playerController.enabled = false;
			ActiveObject.player.playerActions.startExtraCamPos = ActiveObject.player.playerActions.playerTransform.position;
			
			forceTime = 0f;
			
			iTween.PunchRotation(ActiveObject.player.mainCamera_GO, iTween.Hash("x", 60f, "time", 0.15f));
			
			//stop buttons
			GameObject[] buttonArray = GameObject.FindGameObjectsWithTag("AttackButton");
			for(int i = 0; i < buttonArray.Length; i++)
			{
				Destroy(buttonArray[i]);
			}
			
			MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
		}
	}
	
	public override void PlayFullMissAttackAnimation()
	{
		ActiveObject.player.playerActions.PlaySingleAnimation("Hit", 0.4f);
		PlaySingleAnimation("Attack3", 0.4f);
	}
	
	void Update ()
	{
		timeToSpecialAttack -= Time.deltaTime;

		if(isAttacking && vectorForce != Vector3.zero)
		{
			forceTime += Time.deltaTime;
			
			// Example: at 60 fps each frame adds about vectorForce/60 as acceleration for roughly
			// 15 frames. Past 0.25 s the force is cleared and the agent walks, at speed 3, to a
			// point 0.45 units short of the player along the push line.
			if(forceTime > 0.25f)
			{
				vectorForce = Vector3.zero;
				enemyMeshAgent.SetDestination(ActiveObject.player.playerActions.playerTransform.position - (normalizedForce * 0.45f));
				enemyMeshAgent.speed = 3f;
				isGoingToPlayer = true;
			}
			else
			{
				
				ActiveObject.player.playerActions.playerRigidbody.AddForce(vectorForce * Time.deltaTime, ForceMode.Acceleration);
				ActiveObject.player.playerActions.MoveExtraCamera();
			}
		}
		
		if(isGoingToPlayer)
		{
			// Dividing by the agent speed of 3 maps full walking speed to an animator speed of 1.
			enemyAnimator.SetFloat("speed", enemyMeshAgent.velocity.magnitude / 3f);
		}
	}
	
	public override void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID,
	                                       float randomOX, float randomOY)
	{
		if(timeToSpecialAttack <= 0f)
		{
			timeToSpecialAttack = SPECIAL_ATTACK_SPEED;
			
			// Range(0,100) yields 0 to 99, so each prefab has an even chance.
			if(Random.Range(0,100) < 50)
			{
				GameObject attackButtonG = (GameObject)Instantiate(specialAttackPrefab_Correct, Vector3.zero, Quaternion.identity);
				Transform buttonT = attackButtonG.transform;	
				buttonT.SetParent(coreScript._tGameCanvas);
				buttonT.SetAsFirstSibling();
				
				MiniGame_Attack_boss05Button_Correct buttonScript = attackButtonG.GetComponent<MiniGame_Attack_boss05Button_Correct>();
				buttonScript.PrepareButton(coreScript, fight_enemyID, specialAttackDuration, this);
			}
			else
			{
				GameObject attackButtonG = (GameObject)Instantiate(specialAttackPrefab_Fake, Vector3.zero, Quaternion.identity);
				Transform buttonT = attackButtonG.transform;	
				buttonT.SetParent(coreScript._tGameCanvas);
				buttonT.SetAsFirstSibling();
				
				MiniGame_Attack_boss05Button_Fake buttonScript = attackButtonG.GetComponent<MiniGame_Attack_boss05Button_Fake>();
				buttonScript.PrepareButton(coreScript, fight_enemyID, specialAttackDuration, this);
			}
		}
		else
		{
			base.TryInstantiateAttackButton(coreScript, fight_enemyID, randomOX, randomOY);
		}
	}
	
	public override void afterSucces(bool useFullScript)
	{
		ActiveObject.player.playerActions.playerController.enabled = true;
		
		for(int i = 0; i < target_activeObject.Length; i++)
		{
			target_activeObject[i].UseAction();
		}
		
		Instantiate(armorPrefab, enemyTransform.position, Quaternion.identity);
		
		base.afterSucces(useFullScript);
	}
}
