/*
 * A drawing target that reports one completed point to the core the first time the object named
 * drawingCollider enters its 3D trigger, then destroys itself.
 */
using UnityEngine;

public class MiniGame_Drawing_point : MonoBehaviour 
{
    protected MiniGame_Drawing_core coreScript;

    [HideInInspector]
    public bool isTouched;

    public void PreparePoint(MiniGame_Drawing_core coreScript)
    {
        this.coreScript = coreScript;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isTouched && other.gameObject.name == "drawingCollider")
        {
            isTouched = true;
            coreScript.CompletePoint();
            Destroy(this.gameObject);
        }
    }
}
