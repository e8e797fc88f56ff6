/*
 * Deals trapPower damage once per collision with an object tagged Player that has a Player
 * component. If the player survives, it stops the player's movement and plays a hit animation and
 * a sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class TrapSpear : MonoBehaviour
{
	public float trapPower;

	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player")
		{
			Player player = collision.gameObject.GetComponent<Player>();
			if (player)
			{
				player.playerStats.MakeDamage(trapPower);
				if (!player.playerStats.isDead)
				{
					player.playerActions.StopMove(false);
					player.playerActions.PlaySingleAnimation("Hit", 0.4f);
					MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
				}
			}
		}
	}
}
