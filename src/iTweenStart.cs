/*
 * Moves the object 3 units along each axis over 1.5 seconds with iTween, then destroys it from the
 * completion callback, which iTween calls by name.
 */
using UnityEngine;

public class iTweenStart : MonoBehaviour
{
	void Start()
    {
		iTween.MoveTo(this.gameObject, iTween.Hash("position", this.gameObject.transform.position + new Vector3(3f, 3f, 3f),   
		                                            "time", 1.5f,
		                                            "oncompletetarget", this.gameObject,
		                                            "oncomplete", "afterCompleteITween"));
    }

	protected void afterCompleteITween()
	{
		Destroy(this.gameObject);
	}
}
