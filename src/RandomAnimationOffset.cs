/*
 * Sets the Animator's idleOffset to a random value between 0 and 1 at Awake.
 */
using UnityEngine;

public class RandomAnimationOffset : MonoBehaviour {
    private void Awake() {
        var t_anim = gameObject.GetComponent<Animator>();

        t_anim.SetFloat("idleOffset", Random.Range(0.0f, 1.0f));
    }
}
