using UnityEngine;

/// <summary>
/// Grants the parent's experience first; unlike the base, parentObject must be set.
/// </summary>
public class Instant_Experience : InstantUsableObject {
    public override void UseObject() {
        parentObject.PlayerGainExperience(true);

        base.UseObject();
    }
}
