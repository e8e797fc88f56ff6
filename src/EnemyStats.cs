/*
 * Holds an enemy's health and combat values and turns hits into death. onAwake must run first to
 * link the owning ActiveObject_enemy and fill health; hitMe subtracts damage and calls onDead on
 * the killing blow, which hands the death to the owner and handles experience and an achievement
 * counter.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

[System.Serializable]
public class EnemyStats {
    protected ActiveObject_enemy activeObject;

    // ------------------------------ COMBAT ------------------------------
    public bool halfXPInCombat;
	
	// Health
	public float health_Max;
	[HideInInspector]
	public float health_Current;
	[HideInInspector]
	public float health_percent;
	
	// Defense
	public float fakeDefenseChance;
	
	// Attack
	public RandomFloatValue attackSpeed;
	public RandomFloatValue attackDuration;
	public RandomFloatValue attackPower;
	
	[HideInInspector]
	public bool isDead;
	
	public void onAwake(ActiveObject_enemy activeObject) {
        this.activeObject = activeObject;

        isDead = false;

        health_Current = health_Max;
        health_percent = 1;
    }

    /// <summary>
    /// Returns true only on the hit that kills; hits on a dead enemy change nothing and return
    /// false. Max 100 and current 30 hit for 45 gives -15, clamped to 0, onDead runs, true; a hit
    /// of 20 from 100 leaves 80 and percent 0.8.
    /// </summary>
    public bool hitMe(float hitPower) {
        if (!isDead) {
            health_Current -= hitPower;
            if (health_Current <= 0) {
                health_Current = 0;
                onDead();
                return true;
            }

            health_percent = health_Current/health_Max;

            if (activeObject.hasSpecialAfterHit) {
                activeObject.useSpecialAfterHit();
            }
        }

        return false;
    }

    public void onDead() {
        ActiveObject.TryToFindPlayer();
        isDead = true;
        health_percent = 0;
        
        if (activeObject.behaviorTree) {
            Object.Destroy(activeObject.behaviorTree);
        }

        activeObject.afterSucces(true);
        activeObject.PlayDeathEffects();
		
        // Inside a non-assassination attack game, enemies flagged halfXPInCombat have
        // experienceToAdd halved before PlayerGainExperience below is called.
        if (ActiveObject.player.currentAttackGame && ! ActiveObject.player.currentAttackGame.isAssasinationGame) {
            if (halfXPInCombat) {
			    activeObject.experienceToAdd /= 2;
            }
        }
        else {
            if (ActiveObject.player == null) {
                ActiveObject.player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            }
            var t_player = ActiveObject.player;
            
            // Achievement #6
		    if (t_player.levelManager.levelID == 4 && ! t_player.playerAchievements.LookIfDone(6)) {
                if (! PlayerPrefs.HasKey("SA_AchievementStore_"+6) || PlayerPrefsElite.VerifyInt("SA_AchievementStore_"+6)) {
                    var t_value = PlayerPrefs.GetInt("SA_AchievementStore_"+6, 0);
                    t_value++;
                    if (t_value >= 10) {
                        t_player.playerAchievements.UnlockAchievement(6);
                    }

                    PlayerPrefsElite.SetInt("SA_AchievementStore_"+6, t_value);
                }
                else {
                    PlayerPrefsElite.SetInt("SA_AchievementStore_"+6, 1);
                }
            }
        }

        activeObject.PlayerGainExperience(true);

        activeObject.turnOffEnemyCanvas();
	}
}
