/*
 * Plain skeleton enemy: it plays a single attack animation with the player's hit effect, ends the
 * attack game if the player died, and plays a death animation, sound and effect when killed.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Enemy_skeletonGrunt : ActiveObject_enemy
{
	public override void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		PlaySingleAnimation("Attack", 0.4f);
		ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.22f));
		
		if(ActiveObject.player.playerStats.isDead)
		{
			coreScript.onLose_AttackGame();	
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
		}
		else
		{
			// Random.Range(5, 7) yields 5 or 6, so one of two voice clips plays.
			MasterAudio.PlaySound("Male Voice C " + Random.Range(5, 7) + " (heavy attack)", 0.7f);
		}
	}
	
	public override void PlayFullMissAttackAnimation()
	{
		ActiveObject.player.playerActions.PlaySingleAnimation("Hit", 0.4f);
		PlaySingleAnimation("Attack", 0.4f);
	}
	
	public override void PlayDeathEffects()
	{
		enemyAnimator.SetBool("isDead", true);
		enemyAnimator.Play("Die1");
		MasterAudio.PlaySound("Phantom 2", 0.75f);
		
		ActiveObject.player.playerEffects.OnDeath(enemyTransform.position);
	}
}
