/*
 * A boss whose health is split into phases. UseAttack sets a threshold at 60% of maximum health,
 * and useSpecialAfterHit stuns the boss once health falls to it, making it unattackable and
 * replacing normal buttons with a special button. GenerateNextHealthValue ends the stun and lowers
 * the threshold by 40% of maximum. The fight counts as won only if it ends while the boss is
 * stunned; otherwise a fail window opens.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss_07_cedric : ActiveObject_enemy
{
	[HideInInspector]
	public bool isStunned;
	[HideInInspector]
	public int nextHealthValue;
	
	public GameObject specialAttackPrefab;
	public float specialAttackDuration;
	
	/// <summary>
	/// The boss's index in the attack game's enemy list; it stays -1 until
	/// TryInstantiateAttackButton is first called, and both stun methods index the list with it.
	/// </summary>
	protected int fight_enemyID = -1;
	
	public override void afterSucces(bool useFullScript)
	{
		base.afterSucces(useFullScript);
		
		// Ending while stunned completes objective 1 and grants experience.
		if(isStunned)
		{
			ActiveObject.player.levelManager.doneObjective(1);
			PlayerGainExperience(true);
		}
		else
		{	
			GameObject.FindGameObjectWithTag("SpecialLevelCanvas").GetComponent<SpecialLevelCanvas_level7>().OpenFailWindow();
		}
	}
	
	public override void UseAttack(bool useAssassinationAnyway)
	{
		// Example: with 100 maximum health the first threshold is 60; after
		// GenerateNextHealthValue it is 20, then -20.
		nextHealthValue = (int)(enemyStats.health_Max * 0.6f);
		hasSpecialAfterHit = true;
		
		if(ActiveObject.player == null)
		{
			ActiveObject.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		
		if(!enemyStats.isDead && !ActiveObject.player.playerStats.isDead)
		{	
			//stop enemy move
			if(enemyMeshAgent)
			{
				enemyMeshAgent.Stop();
				enemyMeshAgent.enabled = false;
				enemyMeshAgent.enabled = true;
			}
			
			enemyAnimator.SetFloat("speed", 0f);
			
			ActiveObject.player.gameCamera.gameObject.SetActive(true);
			ActiveObject.player.gameCamera.enabled = true;
			
			Mathematica.MakeNoiseCenter(enemyTransform.position, YELL_DISTANCE);
			
			bool createNewGame = false;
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
			
			iTween.LookTo(enemyGO, ActiveObject.player.playerActions.playerTransform.position, 0.4f);
			
			if(createNewGame)
			{
				iTween.LookTo(ActiveObject.player.gameObject, enemyGO.transform.position, 0.4f);
				
				GameObject attackGameG = (GameObject)Instantiate(ActiveObject.player.playerAttack.attackGame, 
				                                                 Vector3.zero, 
				                                                 Quaternion.identity);
				
				MiniGame_Attack_core scriptMiniGame_Attack = attackGameG.GetComponent<MiniGame_Attack_core>();	
				scriptMiniGame_Attack.player = ActiveObject.player;
				scriptMiniGame_Attack.activeObject = this;
				scriptMiniGame_Attack.PrepareGame(true, 0f);
				ActiveObject.player.currentAttackGame = scriptMiniGame_Attack;
			}
		}
	}
	
	public override void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID,
	                                       float randomOX, float randomOY)
	{
		if(this.fight_enemyID != fight_enemyID)
		{
			this.fight_enemyID = fight_enemyID;
		}
		
		// While stunned, no normal buttons are created for this boss.
		if(!isStunned)
		{
			base.TryInstantiateAttackButton(coreScript, fight_enemyID, randomOX, randomOY);
		}
	}
	
	public void GenerateNextHealthValue()
	{
		nextHealthValue -= (int)(enemyStats.health_Max * 0.4f);
		isStunned = false;
		ActiveObject.player.currentAttackGame.activeObject_enemy[fight_enemyID].canBeAttacked = true;
	}
	
	public override void useSpecialAfterHit()
	{
		if(enemyStats.health_Current <= nextHealthValue)
		{
			isStunned = true;
			
			// Within this class, only GenerateNextHealthValue makes the boss attackable again.
			ActiveObject.player.currentAttackGame.activeObject_enemy[fight_enemyID].canBeAttacked = false;
			
			//stop buttons
			GameObject[] buttonArray = GameObject.FindGameObjectsWithTag("AttackButton");
			for(int i = 0; i < buttonArray.Length; i++)
			{
				Destroy(buttonArray[i]);
			}
			
			GameObject attackButtonG = (GameObject)Instantiate(specialAttackPrefab, Vector3.zero, Quaternion.identity);
			Transform buttonT = attackButtonG.transform;
			buttonT.SetParent(ActiveObject.player.currentAttackGame._tGameCanvas);
			buttonT.SetAsFirstSibling();
			
			MiniGame_Attack_boss07Special buttonScript = attackButtonG.GetComponent<MiniGame_Attack_boss07Special>();
			buttonScript.PrepareButton(this, ActiveObject.player.currentAttackGame, fight_enemyID, specialAttackDuration);
		}
	}
}
