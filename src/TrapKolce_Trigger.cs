/*
 * Passes trigger enter and exit events from objects tagged Player to the linked TrapKolce, which
 * may hit the player on entry.
 */
using UnityEngine;

public class TrapKolce_Trigger : MonoBehaviour
{
	public TrapKolce kolce;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			kolce.SetPlayerInside();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			kolce.SetPlayerOutside();
		}
	}
}
