/*
 * Opens the level 5 boss tutorial when the player or its shadow enters, destroying the trigger so
 * it fires once.
 */
using UnityEngine;

public class Boss5_trigger : MonoBehaviour {
    public SpecialLevelCanvas_level5 specialCanvas;
	
    private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerShadow") {
            Destroy(gameObject);

            specialCanvas.OpenBossTutorial();
        }
    }
}
