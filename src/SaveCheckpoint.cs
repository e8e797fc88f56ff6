/*
 * When the player, or an object tagged PlayerShadow, enters this trigger, the level is saved
 * through the player's level manager and the checkpoint destroyed so it fires once.
 */
using UnityEngine;

public class SaveCheckpoint : MonoBehaviour {

	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{	
			Player player= other.gameObject.GetComponent<Player>();
			if(player)
			{
				// Within two seconds of level load no save happens, but the checkpoint is still
				// removed.
				if(Time.timeSinceLevelLoad > 2)
				{
					player.levelManager.SaveLevel(true);
				}
				Destroy(gameObject);
			}
		}
		else if(other.gameObject.tag == "PlayerShadow")
		{	
			Player player= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			if(player)
			{
				if(Time.timeSinceLevelLoad > 2)
				{
					player.levelManager.SaveLevel(true);
				}

				Destroy(gameObject);
			}
		}
	}

}
