/*
 * Clickable object: a press selects it in the player interface, a release finishes it, and
 * UseAction either launches a randomly chosen minigame or succeeds at once. afterSucces does its
 * full work once, while isActive is true: it shows the found text, grants experience and sound,
 * switches the search text to afterFoundDescriptionID, plays an animation and can destroy the
 * object. Later calls only repeat the after text.
 */
using UnityEngine;
using System;
using DarkTonic.MasterAudio;

public class ActiveObject_usable : ActiveObject
{
	[HideInInspector]
	public bool isActive = true;

	public string soundEffect;
	public string animationEffect;

	public int foundDescriptionID = 0;
	public int afterFoundDescriptionID = 0;

	public GameObject[] activeGames;
	protected int lastActiveGame = int.MaxValue;
	
	//wchodzi i się robi mini gra, po minigrze szukane
	//jak szukane to wyświetla tylko tip, a jak już się zrobiło coś, opis ten i usuwa przedmiot, dając nagrody i dźwięk
	
	public bool destroyAfter = false;

	public GameObject ShinyEffect;

	//==========================================================
	void OnMouseDown()
	{
		TryToFindPlayer();

		if(player.CanMakeAction(true))
		{
			if(player.playerInterface.activeObject != null)
				player.playerInterface.ClearActiveObject();
			
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		if(player.CanMakeAction(true))
			player.playerInterface.FinishActiveObject();
	}
	
	public override void UseAction()
	{
		TryToFindPlayer();

		if(isActive && activeGames.Length > 0)
		{
			player.StopEnemies();
			
			//światło na kamerę z minigry
			player.gameCamera.gameObject.SetActive(true);
			player.gameCamera.enabled = true;
			player.playerInterface.turnOffInterface();
			
			// The choice is made once per object, so retries replay the same game.
			if(lastActiveGame == int.MaxValue)
			{
				lastActiveGame = UnityEngine.Random.Range(0, activeGames.Length);

				// PlayerPrefs remember the last pick across objects and sessions, and a repeat
				// moves to the next index: with 3 games, a last pick of 2 and a roll of 2, the
				// result is 0.
				if(activeGames.Length > 1 && PlayerPrefs.GetInt("SA_LastMiniGame_Randomized", -1) == lastActiveGame)
					lastActiveGame = (lastActiveGame + 1) % activeGames.Length;
				
				PlayerPrefs.SetInt("SA_LastMiniGame_Randomized", lastActiveGame);
			}
			
			MiniGame_core myNewGame = ((GameObject)Instantiate(activeGames[lastActiveGame], new Vector3(0, 50, 0), Quaternion.identity)).GetComponent<MiniGame_core>();
			
			myNewGame.player = player;
			myNewGame.activeObject = this;
			myNewGame.PrepareGame(true, 0);
		}
		else
			afterSucces(true);
	}
	
	public override void afterSucces(bool useFullScript)
	{
		if(isActive)
		{
			isActive = false;
			
			if(useFullScript)
			{
				// An ID of 0 or less shows no text.
				if(foundDescriptionID > 0)
					player.SendSearchMessage(player.translator.searchWords[foundDescriptionID], Vector3.zero);

				PlayerGainExperience(true);
					
				if(soundEffect != string.Empty)
					MasterAudio.PlaySound(soundEffect, 0.7f);
			}

			identifierSearchMessage = afterFoundDescriptionID;
			
			if(animationEffect != string.Empty)
			{
				// A non-empty animationEffect needs an Animation component on this object.
				gameObject.GetComponent<Animation>().Play(animationEffect);

				// If a DoorDestroyAfterAnimation sits on the same object, its coroutine starts
				// alongside the animation.
				DoorDestroyAfterAnimation myScript = gameObject.GetComponent<DoorDestroyAfterAnimation>();

				if(myScript)
					myScript.StartCoroutine(myScript.DestroyThatAnimation());
			}

			if(destroyAfter)
				Destroy(gameObject);
		}
		else if(useFullScript && identifierSearchMessage > 0)
			player.SendSearchMessage(player.translator.searchWords[identifierSearchMessage], Vector3.zero);

		//jak jest efekt, to znika
		if(ShinyEffect)
			Destroy(ShinyEffect);
	}
}
