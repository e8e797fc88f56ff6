/*
 * Resolves a thrown dagger's impact. A collision or a trigger can reach an enemy; alreadyHit lets
 * damage land only once, and DestroyThatObject runs the one-time tutorial and noise step before
 * removing the dagger.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Dagger : MonoBehaviour {
	public GameObject missEffect;
    protected const float DAGGER_NOISE_RANGE = 2.5f;

    // ------------------------------- TUTORIAL -------------------------------
    [HideInInspector]
    public bool tutorialIsEnabled;

    // ------------------------------- NUMERKI -------------------------------
    protected bool alreadyHit;
    protected bool alreadyDestroyed;

    // ------------------------------- METODY -------------------------------
    private void OnCollisionEnter(Collision collision) {
        var t_go = gameObject;

        // Searched in children, so hitting a parent of the enemy's component still counts as an
        // enemy hit.
        var t_activeObj = collision.gameObject.GetComponentInChildren<ActiveObject_enemy>();
        if (t_activeObj != null) {
            // A repeat collision with an enemy after the first hit does nothing but destroy the
            // dagger.
            if (! alreadyHit) {
                alreadyHit = true;

                var t_player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
                // Damage is random between the player's dagger_power min and max; hitMe returns
                // true only on the killing hit, so HitByThrowable runs for wounds that leave the
                // enemy alive.
                if (! t_activeObj.enemyStats.hitMe(Random.Range(t_player.playerStats.dagger_power.min, t_player.playerStats.dagger_power.max))) {
                    t_activeObj.HitByThrowable(false);
                }

                Instantiate(missEffect, t_go.transform.position + new Vector3(0, 0.25f, 0), Quaternion.identity);
            }
        }
        else {
            // Anything that is not an enemy gets the effect plus a sword sound.
            Instantiate(missEffect, t_go.transform.position + new Vector3(0, 0.25f, 0), Quaternion.identity);
            MasterAudio.PlaySound("Sword 1", 0.7f);
        }

        DestroyThatObject(t_go);
    }
	
	private void OnTriggerEnter(Collider other) {
        // Unlike the collision path, only the entered object itself is checked, and non-enemy
        // triggers leave the dagger in place.
        var t_activeObj = other.gameObject.GetComponent<ActiveObject_enemy>();
        if (t_activeObj != null && ! alreadyHit) {
			alreadyHit = true;

            var t_go = gameObject;

            var t_player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            if (! t_activeObj.enemyStats.hitMe(Random.Range(t_player.playerStats.dagger_power.min, t_player.playerStats.dagger_power.max))) {
                t_activeObj.HitByThrowable(false);
            }

            Instantiate(missEffect, t_go.transform.position + new Vector3(0, 0.25f, 0), Quaternion.identity);
			
	        DestroyThatObject(t_go);
        }
    }

	protected void DestroyThatObject(GameObject myGO) {
        // Guarded so the tutorial step and the noise happen once even if both the collision and
        // the trigger path reach here.
        if (! alreadyDestroyed) {
            alreadyDestroyed = true;

            if (tutorialIsEnabled) {
                var t_tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
                if (t_tutorial) {
                    t_tutorial.EndMove();
                }
            }

            // Alerts around the impact point within DAGGER_NOISE_RANGE, 2.5 units.
            Mathematica.MakeNoiseCenter(myGO.transform.position, DAGGER_NOISE_RANGE);
        }

		Destroy(myGO);
	}
}
