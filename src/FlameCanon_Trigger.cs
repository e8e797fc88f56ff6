/*
 * Forwards trigger enter and exit events from objects tagged Player to the linked FlameCanon,
 * which tracks whether the player is inside.
 */
using UnityEngine;

public class FlameCanon_Trigger : MonoBehaviour
{
	public FlameCanon flameCanon;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			flameCanon.SetPlayerInside();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			flameCanon.SetPlayerOutside();
		}
	}
}
