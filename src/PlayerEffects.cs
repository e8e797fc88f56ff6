/*
 * Spawns effect prefabs at a given point with identity rotation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerEffects
{
	public Player player;
	
	public GameObject attack;
	public GameObject attackSpecial;
	public GameObject throwObject;
	public GameObject dead;

	public void OnAttack(Vector3 target)
	{
		Object.Instantiate(attack,target, Quaternion.identity);
	}
	
	public void OnAttackSpecial(Vector3 target)
	{
		Object.Instantiate(attackSpecial, target, Quaternion.identity);
	}
	
	public void OnDeath(Vector3 target)
	{
		Object.Instantiate(dead,target, Quaternion.identity);
	}

	public void OnThrowing(Vector3 target)
	{
		Object.Instantiate(throwObject, target, Quaternion.identity);
	}
	
	/// <summary>
	/// A coroutine: it must run through StartCoroutine, and after the delay it spawns the attack
	/// effect at the player.
	/// </summary>
	public IEnumerator UseAttackEffect(float time)
	{
		yield return new WaitForSeconds(time);
		OnAttack(player.playerActions.playerTransform.position);
		
	}
}
