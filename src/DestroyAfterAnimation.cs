/*
 * Exposes DestroyItem so an outside caller can remove this GameObject.
 */
using UnityEngine;

public class DestroyAfterAnimation : MonoBehaviour {
    public void DestroyItem() {
        Destroy(gameObject);
    }
}
