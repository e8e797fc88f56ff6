/*
 * Trigger volume that copies its subLevelID onto any entering collider's ActiveObject_enemy.
 */
using UnityEngine;

public class LevelEnemiesSwitch : MonoBehaviour {

	public int subLevelID;

	void OnTriggerEnter(Collider other)
	{
		ActiveObject_enemy newEnemy = other.gameObject.GetComponent<ActiveObject_enemy>();
		if(newEnemy !=null)
		{
			newEnemy.subLevelID = subLevelID;
		}
	}
}
