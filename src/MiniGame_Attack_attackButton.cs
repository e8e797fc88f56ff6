/*
 * A timed attack button: PrepareButton places it at the given position, restarts its Animator and
 * sets its speed to 1/duration. AttackEnemy reports a full-power hit that pays stamina and adds
 * specialAttack_Chance to the critical bar, while MissEnemy reports a miss. Both destroy the
 * button.
 */
using UnityEngine;

public class MiniGame_Attack_attackButton : MonoBehaviour
{
	[HideInInspector]
	public int enemyID;
	[HideInInspector]
	public MiniGame_Attack_core coreScript;
	
	public void PrepareButton(MiniGame_Attack_core coreScript, int enemyID, float posX, float posY, float duration)
	{
		this.coreScript = coreScript;
		this.enemyID = enemyID;

		RectTransform _tRectTransform = this.gameObject.GetComponent<RectTransform>();
		_tRectTransform.anchoredPosition = new Vector2(posX, posY);
		_tRectTransform.localScale = new Vector3(1, 1, 1);
		
		Animator myButtonAnimator = this.GetComponent<Animator>();
		myButtonAnimator.enabled = false;
		myButtonAnimator.enabled = true;
		// A duration of 0.5 gives speed 2, doubling the clip's playback rate.
		myButtonAnimator.speed = 1f / duration;
	}
	
	public void AttackEnemy()
	{
		if(this.coreScript != null)
		{
			this.coreScript.hitEnemy(this.enemyID, 1f, true);
			this.coreScript.IncreaseCriticalBar(this.coreScript.player.playerStats.specialAttack_Chance);
		}
		this.DestroyThisButton();
	}
	
	public void MissEnemy()
	{
		if(this.coreScript != null)
		{
			this.coreScript.missEnemy(this.enemyID);
		}
		this.DestroyThisButton();
	}

	protected void DestroyThisButton()
	{
		Destroy(this.gameObject);
	}
}
