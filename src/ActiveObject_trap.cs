/*
 * Trap that damages the player when set off, or that DisarmAction turns into a disarm minigame
 * using the force, mass and field size set here; disarming gives experience. Both paths end in
 * DestroyElements, which deactivates the trap and leaves it typed as floor with no default
 * movement targets.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ActiveObject_trap : ActiveObject
{

	protected Transform myTransform;

	[HideInInspector]
	public bool isActive = true;

	public float trapPower;

	//niszczyć, jak wybuchnie
	public GameObject[] destroyableObjects;

	//efekt wybuchającej bomby
	public GameObject particleEffect;

	//minigra rozbrojenia
	public GameObject trapGame;
	public float forceValue;
	public float massValue;
	public float fieldSize;

	public override void DisarmAction()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		if(trapGame)
		{
			player.StopEnemies();

			//światło na kamerę z minigry
			player.gameCamera.gameObject.SetActive(true);
			player.gameCamera.enabled = true;
			player.playerInterface.turnOffInterface();

			// Spawned at the world origin, unlike the talk and use minigames; the three tuning
			// values are copied in before PrepareGame.
			MiniGame_Disarm_core myNewGame = ((GameObject)Instantiate(trapGame, Vector3.zero, Quaternion.identity)).GetComponent<MiniGame_Disarm_core>();
			
			myNewGame.player = player;
			myNewGame.activeObject = this;

			myNewGame.forceValue = forceValue;
			myNewGame.wskaznikMass = massValue;
			myNewGame.fieldSize = fieldSize;
			
			myNewGame.PrepareGame(true, 0);
		}
		else
			afterSucces(true);
	}

	public void ActivateTrap()
	{
		MasterAudio.PlaySound("Shot 3", 0.8f);
		
		player.playerStats.MakeDamage(trapPower);

		// The hit animation and voice play only if the damage did not kill the player.
		if(!player.playerStats.isDead)
		{
			player.playerActions.StopMove(false);
			player.playerActions.PlaySingleAnimation("Hit", 0.4f);

			MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
		}
		
		Instantiate(particleEffect, gameObject.transform.position, Quaternion.identity);
		
		DestroyElements();
	}

	public void DisarmTrap()
	{
		MasterAudio.PlaySound("Event 9");

		afterSucces(true);
	}

	public override void afterSucces(bool useFullScript)
	{
		if(useFullScript)
			PlayerGainExperience(true);

		DestroyElements();
	}

	public void DestroyElements()
	{
		isActive = false;

		for(var i = 0; i < destroyableObjects.Length; i++)
			Destroy(destroyableObjects[i]);
		
		// Called after a blast and after a disarm alike, so both leave the trap in the same state.
		typeOfObject = Type_activeObject.floor;
		target_defaultMovement = new Transform[0];
	}
}
