using UnityEngine;

/// <summary>
/// Trigger at the exit; only the key block ends the game.
/// </summary>
public class MiniGame_Suwnica_exit : MonoBehaviour {
	//Core script
	public MiniGame_Suwnica_core coreScript;

	/// <summary>
	/// Any collider without a key component is ignored.
	/// </summary>
	void OnTriggerEnter(Collider other){
		//Find a key script instace 
		MiniGame_Suwnica_key keyScript = other.gameObject.GetComponent<MiniGame_Suwnica_key>();
		//Check if this is a key - not other block
		if(keyScript){
			//Its a victory
			coreScript.onWin();
		}
	}
}
