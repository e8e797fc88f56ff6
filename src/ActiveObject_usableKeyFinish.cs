/*
 * Finish object whose success, after the objective, calls unlockKey on each listed object in
 * order.
 */
using UnityEngine;

public class ActiveObject_usableKeyFinish : ActiveObject_usableFinish
{
	public ActiveObject[] target_activeObject;

	public override void afterSucces(bool useFullScript)
	{
		base.afterSucces(useFullScript);

		for(int i = 0; i < target_activeObject.Length; i++)
			target_activeObject[i].unlockKey();
	}
}
