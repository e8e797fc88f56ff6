/*
 * Resets the player's movement whenever the player physically collides with this object.
 */
using UnityEngine;

public class CollisionStopPlayer : MonoBehaviour {
    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Player") {
            collision.gameObject.GetComponent<Player>().playerActions.ResetMove();
        }
    }
}
