/*
 * A timed defense button placed like the attack button, which also keeps its position for a blood
 * mark. AttackPlayer reports a hit on the player with 0 as the second argument and spawns
 * bloodPrefab at the button's spot under the core's object. MissPlayer reports a dodge and fills
 * the critical bar. Both are virtual so a subclass can swap them, and both destroy the button even
 * when no core is set.
 */
using UnityEngine;

public class MiniGame_Attack_defenseButton : MonoBehaviour
{
	public GameObject bloodPrefab;
	[HideInInspector]
	public int enemyID;
	[HideInInspector]
	public MiniGame_Attack_core coreScript;
	/// <summary>
	/// Saved in PrepareButton so the blood can be placed where the button was.
	/// </summary>
	protected Vector2 position = new Vector2(0f, 0f);
	
	public void PrepareButton(MiniGame_Attack_core coreScript, int enemyID, float posX, float posY, float duration)
	{
		this.coreScript = coreScript;
		this.enemyID = enemyID;

		RectTransform _tRectTransform = this.gameObject.GetComponent<RectTransform>();
		_tRectTransform.anchoredPosition = new Vector2(posX, posY);
		_tRectTransform.localScale = new Vector3(1, 1, 1);
		position.Set(posX, posY);
		
		Animator myButtonAnimator = this.GetComponent<Animator>();
		myButtonAnimator.enabled = false;
		myButtonAnimator.enabled = true;
		myButtonAnimator.speed = 1f / duration;
	}

	public virtual void AttackPlayer()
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
	
	public virtual void MissPlayer()
	{
		if(this.coreScript != null)
		{
			this.coreScript.missPlayer(this.enemyID);
			this.coreScript.IncreaseCriticalBar(this.coreScript.player.playerStats.specialAttack_Chance);
		}
		this.DestroyThisButton();
	}
	
	public void DestroyThisButton()
	{
		Destroy(this.gameObject);
	}
}
