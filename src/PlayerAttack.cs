/*
 * Serializable holder for the assasinationGame and attackGame object references.
 */
using UnityEngine;

[System.Serializable]
public class PlayerAttack
{
	public GameObject assasinationGame;
	public GameObject attackGame;
}
