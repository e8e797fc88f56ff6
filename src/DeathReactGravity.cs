/*
 * Kills the player on entry: unlocks achievement 8, applies int.MaxValue damage and reports a loss
 * to any running attack game.
 */
using UnityEngine;

public class DeathReactGravity : MonoBehaviour {
    // ------------------------------ METODY -----------------------------
    private void OnTriggerEnter(Collider other) {
	    if (other.gameObject.tag != "Player") {
            return;
        }

        var t_player = other.gameObject.GetComponent<Player>();
        t_player.playerAchievements.UnlockAchievement(8);

        t_player.playerStats.MakeDamage(int.MaxValue);
        
        if (t_player.currentAttackGame != null) {
            t_player.currentAttackGame.onLose_AttackGame();
        }
    }
}
