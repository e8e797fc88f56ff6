/*
 * Removes the blood mark's object when DestroyThis is called.
 */
using UnityEngine;

public class MiniGame_attack_blood : MonoBehaviour
{
	public void DestroyThis()
	{
		Destroy(this.gameObject);
	}
}
