/*
 * On its first collision, a thrown stone spawns throwEffect a quarter unit above itself, plays a
 * sound, makes noise of radius NOISE_DISTANCE and destroys itself. A hit enemy is notified through
 * HitByThrowable(false) only when it isn't attacking.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class Stone : MonoBehaviour
{
	protected const float NOISE_DISTANCE = 3f;
	public GameObject throwEffect;

	void OnCollisionEnter(Collision collision) 
	{
		GameObject _thisGameObject = this.gameObject;
		Instantiate(this.throwEffect, _thisGameObject.transform.position + new Vector3(0f, 0.25f, 0f), Quaternion.identity);
		MasterAudio.PlaySound("Shot 3", 0.15f, 1f, 0f, null, false);

		ActiveObject_enemy myEnemy = collision.gameObject.GetComponent<ActiveObject_enemy>();
		if(myEnemy != null && myEnemy.isAttacking == false)
		{
			myEnemy.HitByThrowable(false);
		}

		Mathematica.MakeNoiseCenter(this.gameObject.transform.position, NOISE_DISTANCE);
		
		Destroy(_thisGameObject);
	}
}
