using UnityEngine;

/// <summary>
/// The floor outside the box. Any object carrying the zapadka marker that touches it loses the
/// game.
/// </summary>
public class MiniGame_GyroscopeBall_death : MonoBehaviour {			//Podloga poza pudelkiem, za pomoca ktorego mozna przegrac minigre

	public MiniGame_GyroscopeBall_core mainGameScript;

	private void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.GetComponent<MiniGame_GyroscopeBall_zapadka> ()) {				//Obiekt, ktory wchodzi w kolizje to bila
			mainGameScript.onLose ();
		}
	}
}
