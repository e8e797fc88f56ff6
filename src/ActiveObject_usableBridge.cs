/*
 * Usable bridge whose success slides moveObject onto targetMoveObject over one second; when the
 * move completes, the hidden platforms appear and the listed blockers are destroyed. Without the
 * full script the move is instant and the completion runs directly.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ActiveObject_usableBridge : ActiveObject_usable
{
	public GameObject platforms;
	public GameObject moveObject;
	public Transform targetMoveObject;
	
	public GameObject[] destroyableObjects;

	void Awake()
	{
		// The platforms stay hidden until moveBlockAfter runs.
		if(platforms != null)
			platforms.SetActive(false);
	}
	
	public override void afterSucces(bool useFullScript)
	{
		if(isActive)
		{
			isActive = false;
			
			if(useFullScript)
			{
				if(foundDescriptionID > 0)
					player.SendSearchMessage(player.translator.searchWords[foundDescriptionID], Vector3.zero);
				
				PlayerGainExperience(true);
				
				if(soundEffect != string.Empty)
					MasterAudio.PlaySound(soundEffect, 0.7f);

				player.PunchCombatCamera(0.2f);

				// iTween calls moveBlockAfter by name on this object when the move ends, so
				// renaming that method breaks the bridge.
				iTween.MoveTo(moveObject, iTween.Hash("position", targetMoveObject.position, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "moveBlockAfter"));
			}
			else
			{
				// Snaps straight to the end point with no animation, camera punch or reward.
				moveObject.transform.position = targetMoveObject.position;
				moveBlockAfter();
			}

			identifierSearchMessage = afterFoundDescriptionID;
			
			// With the full script the object outlives the one-second move, so the tween's oncomplete
			// still reaches moveBlockAfter.
			if(destroyAfter)
				Destroy(gameObject, useFullScript ? 2f : 0f);
		}
		else if(useFullScript && identifierSearchMessage > 0)
			player.SendSearchMessage(player.translator.searchWords[identifierSearchMessage], Vector3.zero);
		
		//jak jest efekt, to znika
		if(ShinyEffect)
			Destroy(ShinyEffect);
	}

	protected void moveBlockAfter()
	{
		if(platforms != null)
			platforms.SetActive(true);

		//wszystko, co ma się zniszczyć
		for(var i = 0; i < destroyableObjects.Length; i++)
			Destroy(destroyableObjects[i]);
	}
}
