/*
 * When the player enters, sends each listed enemy that exists and is alive to the targetWaypoint
 * position, then destroys the trigger so it fires once.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour {
	public Transform targetWaypoint;
	public ActiveObject_enemy[] enemies;

	// ------------------------------ MAIN ------------------------------
	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
			for (var i = 0; i < enemies.Length; i++) {
                if (enemies[i] && !enemies[i].enemyStats.isDead) {
			        enemies[i].GoToNoiseCenter(targetWaypoint.position);
                }
			}
			
			Destroy(gameObject);
        }
    }
}
