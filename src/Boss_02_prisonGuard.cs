/*
 * Adds a timed special attack to the enemy fight. Update counts timeToSpecialAttack down, and once
 * it reaches zero the next button request creates a special button instead of a normal one and
 * restarts the 15-second wait. On defeat the boss unlocks its linked objects and, for a full run,
 * shows an optional message and completes an optional objective.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss_02_prisonGuard : ActiveObject_enemy
{
	protected const float SPECIAL_ATTACK_SPEED = 15f;
	protected float timeToSpecialAttack;

	public GameObject specialAttackPrefab;
	public float specialAttackDuration;
	public ActiveObject[] target_activeObject;
	public int afterKillMessage;
	public int targetObjectiveID = -1;

	void Update ()
	{
		timeToSpecialAttack -= Time.deltaTime;
	}
	
	public override void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID,
	                                       float randomOX, float randomOY)
	{
		// The timer starts at 0, so the first button request of a fight already yields the special
		// button.
		if(timeToSpecialAttack <= 0f)
		{
			timeToSpecialAttack = SPECIAL_ATTACK_SPEED;
			
			GameObject attackButtonG = (GameObject)Instantiate(specialAttackPrefab, Vector3.zero, Quaternion.identity);
			Transform buttonT = attackButtonG.transform;	
			buttonT.SetParent(coreScript._tGameCanvas);
			buttonT.SetAsFirstSibling();
			
			MiniGame_Attack_boss02Button buttonScript = attackButtonG.GetComponent<MiniGame_Attack_boss02Button>();
			buttonScript.PrepareButton(coreScript, fight_enemyID, specialAttackDuration);
		}
		else
		{
			base.TryInstantiateAttackButton(coreScript, fight_enemyID, randomOX, randomOY);
		}
	}
	
	public override void afterSucces(bool useFullScript)
	{
		for(int i = 0; i < target_activeObject.Length; i++)
		{
			target_activeObject[i].unlockKey();
		}
		
		if(useFullScript)
		{
			if(afterKillMessage > 0)
			{
				ActiveObject.player.SendSearchMessage(ActiveObject.player.translator.searchWords[afterKillMessage], Vector3.zero);
			}

			// The default of -1 leaves objectives untouched, while 0 is a valid ID.
			if(targetObjectiveID >= 0)
			{
				ActiveObject.player.levelManager.doneObjective(targetObjectiveID);
			}
		}
		
		base.afterSucces(useFullScript);
	}
}
