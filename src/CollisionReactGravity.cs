/*
 * Pulls the player down after the player enters this trigger while not jumping: the rigidbody is
 * stored then, and Update adds downward acceleration to it every frame.
 */
using UnityEngine;

public class CollisionReactGravity : MonoBehaviour {
    protected Rigidbody playerRigidbody;

    // ------------------------------ METODY -----------------------------
    private void OnTriggerEnter(Collider other) {
	    if (other.gameObject.tag != "Player") {
            return;
        }

        var t_player = other.gameObject.GetComponent<Player>();
        if (! t_player.playerActions.isJumping) {
            playerRigidbody = t_player.playerActions.playerRigidbody;
        }
    }

    private void Update() {
        if (playerRigidbody) {
            // Scaled by deltaTime, so at 60 fps each frame adds about 167 units/s²;
            // ForceMode.Acceleration ignores the body's mass.
            playerRigidbody.AddForce(new Vector3(0, -10000.0f * Time.deltaTime, 0), ForceMode.Acceleration);
        }
    }
}
