/*
 * Inverts the defense button: AttackPlayer now reports a dodge and fills the critical bar, while
 * MissPlayer hits the player and leaves a blood mark at the stored position.
 */
using UnityEngine;

public class MiniGame_Attack_fakeDefenseButton : MiniGame_Attack_defenseButton
{
	public override void AttackPlayer()
	{
		if(this.coreScript != null)
		{
			this.coreScript.missPlayer(this.enemyID);
			this.coreScript.IncreaseCriticalBar(this.coreScript.player.playerStats.specialAttack_Chance);
		}
		this.DestroyThisButton();
	}
	
	public override void MissPlayer()
	{
		if(this.coreScript != null)
		{
			this.coreScript.hitPlayer(this.enemyID, 0f);
			
			GameObject bloodObject = Instantiate(this.bloodPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			Transform bloodTransform = bloodObject.transform;
			bloodTransform.SetParent(this.coreScript.myGameObject.transform);
			bloodTransform.SetAsFirstSibling();

			RectTransform bloodRect = bloodObject.GetComponent<RectTransform>();
			bloodRect.anchoredPosition = new Vector2(this.position.x, this.position.y);
			bloodRect.localScale = new Vector3(1, 1, 1);
		}
		this.DestroyThisButton();
	}
}
