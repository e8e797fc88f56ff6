using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// A one-shot usable item: UseObject sets the parent's search message identifier, plays an optional
/// sound, then destroys the item; subclasses add effects before calling the base.
/// </summary>
public class InstantUsableObject : MonoBehaviour {
    public ActiveObject parentObject;
    public int newSearchMessage;

    public string soundEffect;

    public virtual void UseObject() {
        if (parentObject) {
            parentObject.identifierSearchMessage = newSearchMessage;
        }

        if (soundEffect != string.Empty) {
            MasterAudio.PlaySound(soundEffect, 0.7f);
        }

        Destroy(gameObject);
    }
}
