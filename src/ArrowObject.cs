/*
 * Keeps an object pointed at a target while it rides along with the player. SetArrow must run
 * first: it sets isSet, caches the transform and parents the object to the Player-tagged object at
 * local origin, and only then does Update turn it toward targetTransform.
 */
using UnityEngine;

public class ArrowObject : MonoBehaviour {
    protected Transform myTransform;

    // ------------------------------- NUMERKI -------------------------------
    [HideInInspector]
    public bool isSet;

    // ------------------------------- OBIEKTY -------------------------------
    public Transform targetTransform;
    protected Transform playerTransform;
	
	// ------------------------------- METODY -------------------------------
	private void Awake() {
    }

    private void Update() {
        if (isSet) {
            if (targetTransform != null) {
                myTransform.LookAt(targetTransform.position);
            }
            else {
                Destroy(gameObject);
            }
        }
    }

    public void SetArrow() {
        isSet = true;
        myTransform = gameObject.transform;

        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        myTransform.SetParent(playerTransform);

        myTransform.localPosition = new Vector3(0, 0, 0);
    }
}
