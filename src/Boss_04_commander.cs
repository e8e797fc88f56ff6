/*
 * Gives the commander a timed special attack: Update counts timeToSpecialAttack down, and at zero
 * the next button request creates a special button, driven by MiniGame_Attack_boss02Button, and
 * restarts a 15-second wait. Otherwise normal buttons come from the base class. On defeat the
 * commander unlocks its linked objects and switches the level's NPC dialogs.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Boss_04_commander : ActiveObject_enemy
{
	protected const float SPECIAL_ATTACK_SPEED = 15f;
	protected float timeToSpecialAttack;
	
	public GameObject specialAttackPrefab;
	public float specialAttackDuration;
	public ActiveObject[] target_activeObject;

	void Update ()
	{
		timeToSpecialAttack -= Time.deltaTime;
	}
	
	public override void TryInstantiateAttackButton(MiniGame_Attack_core coreScript, int fight_enemyID,
	                                       float randomOX, float randomOY)
	{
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
		
		// The cast needs the level manager to be a LevelManager_level4; any other type throws
		// InvalidCastException here, before base.afterSucces runs.
		LevelManager_level4 levelManager4 = (LevelManager_level4)ActiveObject.player.levelManager;
		levelManager4.SetSecondNPCDialogs();
		
		base.afterSucces(useFullScript);
	}
	
}
