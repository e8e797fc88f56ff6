/*
 * Drifts the object forever around its start: each leg picks a random target within ±minOX and
 * ±minOZ, moves there at constant speed with iTween, and iTween calls StartMoving again on
 * arrival.
 */
using UnityEngine;

public class Fog : MonoBehaviour {
	public float minOX;
	public float minOZ;

	public float speed = 0.2f;

	protected Vector3 startingPosition;
	protected Vector3 newPosition = new Vector3(0, 0, 0);

	// ------------------------------ METODY -----------------------------
    private void Start() {
        startingPosition = gameObject.transform.position;

        StartMoving();
    }

	protected void StartMoving() {
        // Offsets are taken from the start, not the current position, so start x 10 with minOX 2
        // always gives a target x between 8 and 12.
        newPosition.Set(startingPosition.x + Random.Range(-minOX, minOX), startingPosition.y, startingPosition.z + Random.Range(-minOZ, minOZ));

		iTween.MoveTo(gameObject, iTween.Hash("position", newPosition, "speed", speed, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "StartMoving"));
	}
}
