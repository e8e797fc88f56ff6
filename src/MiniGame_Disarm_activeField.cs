/*
 * Sets the disarm core's in-field flag while its pointer overlaps this 2D trigger and clears it on
 * exit, ignoring every other collider.
 */
using UnityEngine;

public class MiniGame_Disarm_activeField : MonoBehaviour
{
    public MiniGame_Disarm_core coreScript;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == coreScript.wskaznikObject)
        {
            coreScript.wskaznikInField = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject == coreScript.wskaznikObject)
        {
            coreScript.wskaznikInField = false;
        }
    }
}
