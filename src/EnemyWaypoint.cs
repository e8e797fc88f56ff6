/*
 * A patrol point that caches its world position and its x/z pair at Awake, alongside linked points
 * and Vector2 random ranges for waiting and rotating.
 */
using UnityEngine;

public class EnemyWaypoint : MonoBehaviour {
	[HideInInspector]
	public Vector3 myPosition;
    [HideInInspector]
    public Vector2 my2DPosition = new Vector2(0, 0);

	public EnemyWaypoint[] connected;

	public Vector2 rand_waitTime;
	public Vector2 rand_rotateTime;
	public Vector2 rand_rotateAngle;

    void Awake() {
        myPosition = gameObject.transform.position;
        my2DPosition.Set(myPosition.x, myPosition.z);
    }
}
