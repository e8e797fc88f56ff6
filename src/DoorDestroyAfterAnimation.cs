using UnityEngine;
using System.Collections;

public class DoorDestroyAfterAnimation : MonoBehaviour {
	/// <summary>
	/// Seconds to wait before removing the Animation component; meant to cover the length of the
	/// opening animation.
	/// </summary>
	protected const float WAIT_TIME = 1.5f;

	/// <summary>
	/// Usuwa komponent animacji drzwi po tym jak skonczy sie animacja.
	/// </summary>
	/// <returns>The that animation.</returns>
	public IEnumerator DestroyThatAnimation()
	{
		yield return new WaitForSeconds(WAIT_TIME);
		
		Destroy(gameObject.GetComponent<Animation>());
	}
}
