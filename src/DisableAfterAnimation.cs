/*
 * Deactivates its own GameObject on Awake and again each time DisableThis is called.
 */
using UnityEngine;

public class DisableAfterAnimation : MonoBehaviour {
	protected GameObject myGO;

	void Awake () {
		myGO = gameObject;
		myGO.SetActive(false);
	}
	
	public void DisableThis(){
		myGO.SetActive(false);
	}
}
