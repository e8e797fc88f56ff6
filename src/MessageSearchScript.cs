/*
 * Keeps the search text placed over a world point while this message is active, converting
 * followPos to interface coordinates each frame.
 */
using UnityEngine;

public class MessageSearchScript : MonoBehaviour {
    public Player player;

    protected GameObject myGO;

    [HideInInspector]
    public Vector3 followPos = Vector3.zero;

    // ---------------------------- MAIN ----------------------------
	private void Awake() {
        myGO = gameObject;
    }

	private void DisableMessage() {
        myGO.SetActive(false);
	}

	private void Update() {
        // A zero followPos means there is nothing to follow.
        if (myGO.activeSelf && followPos != Vector3.zero) {
            var t_pos = player.mainCamera.WorldToScreenPoint(followPos);
            // Screen pixels are rescaled to the interface size: on a 1920-wide screen with a
            // 960-wide interface, x 960 becomes 480.
            t_pos.Set(t_pos.x / Screen.width * player.playerInterface.mainInterfaceSizeDelta.x, t_pos.y / Screen.height * player.playerInterface.mainInterfaceSizeDelta.y, 0);

            player.playerInterface._tSearchText.position = t_pos;
        }
	}
}
