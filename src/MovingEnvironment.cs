/*
 * Drifts the object endlessly: each leg picks a point within ±minOX and ±minOZ of the start, turns
 * every transform in myTransforms toward it, and moves there at constant speed with iTween, whose
 * completion callback starts the next leg.
 */
using UnityEngine;

public class MovingEnvironment : MonoBehaviour {
	public float minOX;
	public float minOZ;

	public Transform[] myTransforms;

	public float speed = 0.2f;

	protected Vector3 startingPosition;
	protected Vector3 newPosition = new Vector3(0, 0, 0);

	// ------------------------------ METODY -----------------------------
    private void Start() {
        startingPosition = gameObject.transform.position;

        StartMoving();
    }

	protected void StartMoving() {
        newPosition.Set(startingPosition.x + Random.Range(-minOX, minOX), startingPosition.y, startingPosition.z + Random.Range(-minOZ, minOZ));

		for (var i = 0; i < myTransforms.Length; i++) {
			// Turning happens once per leg, when the target is chosen, not while moving.
			myTransforms[i].LookAt(newPosition, Vector3.up);
		}

		iTween.MoveTo(gameObject, iTween.Hash("position", newPosition, "speed", speed, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "StartMoving"));
	}
}
