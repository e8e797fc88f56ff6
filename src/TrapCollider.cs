/*
 * Trigger that sets off its parent trap on the first collider to enter and ignores every entry
 * after that.
 */
using UnityEngine;

public class TrapCollider : MonoBehaviour
{
	public GameObject parentTrapObject;
	protected ActiveObject_trap activeObject;

	protected bool isActive = true;

	void Awake()
	{
		activeObject = parentTrapObject.GetComponent<ActiveObject_trap>();
	}

	void OnTriggerEnter(Collider other)
	{
		if(isActive)
		{
			isActive = false;
			
			activeObject.ActivateTrap();
		}
	}
}
