/*
 * When the player or its shadow enters, opens an info window with two translated texts and
 * ResumeGame as its callback, then removes the trigger so it fires once.
 */
using UnityEngine;

public class Boss2_trigger : MonoBehaviour {
    private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
            var t_player = other.gameObject.GetComponent<Player>();

            if (t_player) {
                t_player.playerMenu.OpenInfoWindow(t_player.translator.menuWords[18], t_player.translator.systemWords[23], t_player.playerMenu.ResumeGame);

			    Destroy(gameObject);
            }
        }
		else if (other.gameObject.tag == "PlayerShadow") {
            // For the shadow, the Player component comes from the Player-tagged object rather than
            // from the colliding object.
            var t_player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

            if (t_player) {
                t_player.playerMenu.OpenInfoWindow(t_player.translator.menuWords[18], t_player.translator.systemWords[23], t_player.playerMenu.ResumeGame);

			    Destroy(gameObject);
            }
        }
    }
}
