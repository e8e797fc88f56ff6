using UnityEngine;

/// <summary>
/// Hides this GameObject when DisableMessage is invoked on it.
/// </summary>
public class MessageDisable : MonoBehaviour {
    private void DisableMessage() {
        gameObject.SetActive(false);
    }
}
