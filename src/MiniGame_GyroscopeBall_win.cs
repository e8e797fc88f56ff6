using UnityEngine;

/// <summary>
/// A win box. Any collision with an object that has the zapadka marker reports a hit to the core
/// script.
/// </summary>
public class MiniGame_GyroscopeBall_win : MonoBehaviour {			//Pojemnik, za pomoca ktorego mozna wygrac minigre

	public MiniGame_GyroscopeBall_core mainGameScript;				//Skrypt sterujacy minigra

	private void OnCollisionEnter(Collision collision) {			//Sprawdza, czy bila wpadla w pudelko
		MiniGame_GyroscopeBall_zapadka zapadka = collision.gameObject.GetComponent<MiniGame_GyroscopeBall_zapadka> ();
		if (zapadka) {															
			mainGameScript.onWin (zapadka);
		}
	}
}
