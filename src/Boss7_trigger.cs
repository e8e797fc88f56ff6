/*
 * Opens the level 7 canvas image window when the player or its shadow enters, destroying the
 * trigger so it fires once.
 */
using UnityEngine;

public class Boss7_trigger : MonoBehaviour {
    public SpecialLevelCanvas_level7 specialCanvas;
	
    private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerShadow") {
            Destroy(gameObject);

            specialCanvas.OpenImage(null, string.Empty);
        }
    }
}
