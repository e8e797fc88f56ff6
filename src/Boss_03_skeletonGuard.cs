/*
 * Skeleton guard summoned by the skeleton king, with its own attack, miss and death reactions and
 * a notice to the king on death so the king can count the guards still alive.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss_03_skeletonGuard : ActiveObject_enemy
{
	[HideInInspector]
	public Boss_03_skeletonKing kingScript;
	
	public override void afterSucces(bool useFullScript)
	{
		// The king is told only while it lives, so guards that die after the king cannot restart
		// its special skill.
		if(kingScript && !kingScript.enemyStats.isDead)
		{
			kingScript.KilledGuard();
		}
		
		base.afterSucces(useFullScript);
	}

	public override void PlayFullAttackAnimation(MiniGame_Attack_core coreScript)
	{
		// Random.Range with ints excludes the top value, so this picks Attack1 to Attack3.
		PlaySingleAnimation("Attack" + Random.Range(1, 4), 0.4f);
		
		ActiveObject.player.StartCoroutine(ActiveObject.player.playerEffects.UseAttackEffect(0.22f));
		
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
		ActiveObject.player.playerActions.PlaySingleAnimation("Hit", 0.4f);
		PlaySingleAnimation("Attack" + Random.Range(1, 4), 0.4f);
	}
	
	public override void PlayDeathEffects()
	{
		enemyAnimator.SetBool("isDead", true);
		enemyAnimator.Play("Die1");
		MasterAudio.PlaySound("Phantom 2", 0.75f);
		
		ActiveObject.player.playerEffects.OnDeath(enemyTransform.position);
	}
}
