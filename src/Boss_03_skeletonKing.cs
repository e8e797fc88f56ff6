/*
 * Runs the skeleton king fight as a repeating cycle. UseAttack starts the attack game and a
 * 20-second timer that calls StartSpecialSkill, which clears normal buttons and shows a special
 * button. SummonSkeletons clears that state and spawns a wave one guard larger than the last, up
 * to the number of spawn places, and KilledGuard starts the special skill again once the whole
 * wave is dead. specialAttackIsActive is the shared state that blocks normal buttons while the
 * special button is up. Before the fight the king laughs every 30 seconds.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class Boss_03_skeletonKing : ActiveObject_enemy
{
	protected const float LAUGHT_INTERVAL = 30f;
	protected const float FIRST_SPECIAL_ATTACK_TIME = 20f;
	
	protected string[] attackAnimationStates = {"attack_slice",
												"attack_stab",
												"attack_cleave"};
	protected string[] hitAnimationStates = {"damage_right",
												"damage_left"};
	
	protected bool specialAttackIsActive;
	
	public GameObject specialAttackPrefab;
	public float specialAttackDuration;
	public ActiveObject[] target_activeObject;
	
	//summon skeletons
	public Transform[] spawnPlaces;
	public GameObject guardPrefab;
	protected int currentGuardMax;
	/// <summary>
	/// guardCount grows by one per summon and is capped at spawnPlaces.Length; currentGuardCount is
	/// how many guards of the latest wave are still alive.
	/// </summary>
	protected int guardCount;
	protected int currentGuardCount;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(LaughtOnMap());
	}
	
	protected IEnumerator LaughtOnMap()
	{
		// The state is checked both before and after the wait, so once the king dies or the fight
		// begins no further laugh plays and the loop ends.
		while(!enemyStats.isDead && !isAttacking)
		{
			yield return new WaitForSeconds(LAUGHT_INTERVAL);
			if(!enemyStats.isDead && !isAttacking)
			{
				MasterAudio.PlaySound("bossLaugh");
			}
		}
	}
	
	protected IEnumerator FirstSpecialCounter()
	{
		yield return new WaitForSeconds(FIRST_SPECIAL_ATTACK_TIME);
		StartSpecialSkill();
	}
	
	protected void StartSpecialSkill()
	{
		enemyAnimator.Play("laugh");
		MasterAudio.PlaySound("bossLaugh");
		
		specialAttackIsActive = true;
		// Buttons tagged AttackButton are destroyed so only the special button remains, and the
		// flag keeps new normal ones out until SummonSkeletons clears it. player.currentAttackGame
		// must be set, because the button is parented to its canvas.
		GameObject[] buttonArray = GameObject.FindGameObjectsWithTag("AttackButton");
		for(int i = 0; i < buttonArray.Length; i++)
		{
			Destroy(buttonArray[i]);
		}
		
		GameObject attackButtonG = (GameObject)Instantiate(specialAttackPrefab, Vector3.zero, Quaternion.identity);
		Transform buttonT = attackButtonG.transform;
		buttonT.SetParent(ActiveObject.player.currentAttackGame._tGameCanvas);
		buttonT.SetAsFirstSibling();
		
		MiniGame_Attack_boss03Button buttonScript = attackButtonG.GetComponent<MiniGame_Attack_boss03Button>();
		buttonScript.PrepareButton(this, ActiveObject.player.currentAttackGame, 0, specialAttackDuration);
	}
	
	protected IEnumerator cameraFollow()
	{
		// Waits one frame, then for two seconds smooth-damps the camera toward the player position
		// plus the camera offset. After that it moves the camera 3 units along z over 2 seconds,
		// turns player and king to face each other and ends with a laugh.
		yield return null;
		float timeFromStart = 0;
		while(true)
		{
			Vector3 cameraTarget = ActiveObject.player.playerActions.playerTransform.position 
									+ ActiveObject.player.playerActions.cameraOffsetVector;
			
			if(timeFromStart >= 2f)
			{
				iTween.MoveBy(ActiveObject.player.mainCamera_GO, new Vector3(0,0,3f), 2f);
				iTween.LookTo(ActiveObject.player.gameObject, enemyGO.transform.position, 0.4f);
				iTween.LookTo(enemyGO, ActiveObject.player.playerActions.playerTransform.position, 0.4f);
				
				enemyAnimator.Play("laugh");
				MasterAudio.PlaySound("bossLaugh");
				break;
			}
			else if(ActiveObject.player._tMainCamera.position != cameraTarget)
			{
				ActiveObject.player._tMainCamera.position = Vector3.SmoothDamp(ActiveObject.player._tMainCamera.position,
																		 cameraTarget,
																		 ref ActiveObject.player.playerActions.currentCameraVelocity,
																		 0.15f);
			}
			timeFromStart += Time.deltaTime;
			yield return null;
		}
	}
	
	public void StartBossFight()
	{
		canBeAttacked = false;
		// Setting isAttacking also ends the LaughtOnMap loop.
		isAttacking = true;
		
		UseAction();
		StartCoroutine(cameraFollow());
	}
	
	public override void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID,
	                                       float randomOX, float randomOY)
	{
		if(!specialAttackIsActive)
		{
			base.TryInstantiateAttackButton(coreScript, fight_enemyID, randomOX, randomOY);
		}
	}
	
	public override void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		int animationIndex = Random.Range(0, attackAnimationStates.Length);
		PlaySingleAnimation(attackAnimationStates[animationIndex], 0.4f);
		
		// Each attack state passes its own value to UseAttackEffect: 0.6 for the stab, 0.5 for
		// slice and cleave.
		switch(animationIndex)
		{
		case 0:
			ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.5f));
			break;
		case 1:
			ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.6f));
			break;
		case 2:
			ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.5f));
			break;
		}
		
		if(ActiveObject.player.playerStats.isDead)
		{
			coreScript.onLose_AttackGame();	
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
		}
		else
		{
			MasterAudio.PlaySound("Male Voice C " + Random.Range(5, 7) + " (heavy attack)", 0.7f);
		}
	}
	
	public override void PlayFullMissAttackAnimation()
	{
		// The player's Hit animation starts 0.2 seconds after the king's swing.
		StartCoroutine(DelayPlayerDodge());
		PlaySingleAnimation(attackAnimationStates[0], 0.4f);
		MasterAudio.PlaySound("Male Voice C " + Random.Range(5, 7) + " (heavy attack)", 0.7f);
	}
	
	protected IEnumerator DelayPlayerDodge()
	{
		yield return new WaitForSeconds(0.2f);
		ActiveObject.player.playerActions.PlaySingleAnimation("Hit", 0.4f);
	}
	
	public void SummonSkeletons()
	{
		ActiveObject.player.PunchCombatCamera(0.5f);
		specialAttackIsActive = false;
		
		// Example: with three spawn places, successive calls spawn 1, 2, 3, then 3 guards. Each
		// guard gets this king as kingScript so that its death reaches KilledGuard.
		if(guardCount < spawnPlaces.Length)
		{
			guardCount++;
		}
		
		currentGuardCount = 0;
		for(int i = 0; i < guardCount; i++)
		{
			GameObject guardInstance = (GameObject)Instantiate(guardPrefab, 
			                                                   spawnPlaces[i].position, 
			                                                   spawnPlaces[i].rotation);
			
			Boss_03_skeletonGuard guardScript = guardInstance.GetComponent<Boss_03_skeletonGuard>();
			guardScript.kingScript = this;
			
			currentGuardCount++;
		}
	}
	
	public override void UseAttack(bool useAssassinationAnyway)
	{
		ActiveObject.TryToFindPlayer();
		
		if(!enemyStats.isDead && !ActiveObject.player.playerStats.isDead)
		{
			// Each call that passes the check starts its own 20-second countdown to the special
			// skill.
			StartCoroutine(FirstSpecialCounter());
			
			ActiveObject.player.gameCamera.gameObject.SetActive(true);
			ActiveObject.player.gameCamera.enabled = true;
			
			bool createNewGame = false;
			// If an attack game is already running, the king joins it and an ongoing assassination
			// game is ended as lost; otherwise a new game is created with the king as its active
			// object.
			if(ActiveObject.player.currentAttackGame == null)
			{
				createNewGame = true;
			}
			else
			{
				ActiveObject.player.currentAttackGame.AddEnemy(this);
				
				if(ActiveObject.player.currentAttackGame.isAssasinationGame)
				{
					ActiveObject.player.currentAttackGame.onLose_AttackGame();
				}
			}
			
			if(createNewGame)
			{
				GameObject attackGameG = (GameObject)Instantiate(ActiveObject.player.playerAttack.attackGame, 
				                                                 Vector3.zero, 
				                                                 Quaternion.identity);
				
				MiniGame_Attack_core scriptMiniGame_Attack = attackGameG.GetComponent<MiniGame_Attack_core>();	
				scriptMiniGame_Attack.player = ActiveObject.player;
				scriptMiniGame_Attack.activeObject = this;
				scriptMiniGame_Attack.PrepareGame(true, 4f);
				ActiveObject.player.currentAttackGame = scriptMiniGame_Attack;
			}
		}
	}
	
	public override void afterSucces(bool useFullScript)
	{
		for(int i = 0; i < target_activeObject.Length; i++)
		{
			target_activeObject[i].unlockKey();
		}
		
		// Killing the king completes objective 0 and unlocks achievement 1 if it is not already
		// done.
		ActiveObject.player.levelManager.doneObjective(0);
		
		if(!ActiveObject.player.playerAchievements.LookIfDone(1))
		{
			ActiveObject.player.playerAchievements.UnlockAchievement(1);
		}
		
		base.afterSucces(useFullScript);
	}
	
	public void KilledGuard()
	{
		currentGuardCount--;
		// Only reaching exactly zero triggers the special skill, so the cycle needs every guard of
		// the wave to report its death.
		if(currentGuardCount == 0)
		{
			StartSpecialSkill();
		}
	}
	
	public override void PlayDeathEffects()
	{
		enemyAnimator.SetBool("isDead", true);
		enemyAnimator.Play("Die1");
		MasterAudio.PlaySound("Phantom 2", 0.75f);
		
		ActiveObject.player.playerEffects.OnDeath(enemyTransform.position);
	}
}
