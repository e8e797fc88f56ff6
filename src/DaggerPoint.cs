/*
 * A collectible that, once the player touches it, shrinks and flies to the player, then raises the
 * level's dagger-point counter and grants experience. OnTriggerEnter starts the animation, Update
 * moves the object, and after 0.7 seconds AfterGetXP records the pickup and destroys it.
 */
using UnityEngine;

public class DaggerPoint : MonoBehaviour {
    protected Transform myTransform;
    protected Player player;

    // ------------------------------- NUMERKI -------------------------------
    protected bool isGet;
    public int experienceToAdd;

    // ------------------------------- ANIMACJA -------------------------------
    protected float currentAnimTime;
    protected bool isAnimated;

    // ------------------------------- METODY -------------------------------
    private void Awake() {
        myTransform = gameObject.transform;
    }

    private void Update() {
        if (isAnimated) {
            currentAnimTime += Time.deltaTime;

            if (currentAnimTime >= 0.7f) {
                // At 0.7 s it snaps 0.3 above the player and finishes, before the one-second
                // shrink has ended.
                myTransform.position = player.playerActions.playerTransform.position + new Vector3(0, 0.3f, 0); 
                AfterGetXP(true);
            }
            else {
                // The lerp factor is the total elapsed time, not a step, so the pull grows: at 0.1
                // s it covers 10% of the remaining gap, at 0.5 s half of it.
                myTransform.position = Vector3.Lerp(myTransform.position, player.playerActions.playerTransform.position + new Vector3(0, 0.3f, 0), currentAnimTime); 
            }
        }
    }
	
	// ------------------------------ METODY -----------------------------
    private void OnTriggerEnter(Collider other) {
		// isGet stops a second trigger from restarting the pickup.
		if (isGet || other.gameObject.tag != "Player") {
            return;
        }
    
        isGet = true;
        player = other.gameObject.GetComponent<Player>();

        var t_go = gameObject;
        isAnimated = true;
        iTween.ScaleTo(t_go, iTween.Hash("scale", new Vector3(0.1f, 0.1f, 0.1f), "time", 1.0f));
    }

    protected void AfterGetXP(bool showAnim) {
        // Counting happens only while the animation flag is set; it is cleared right after, so a
        // second call adds nothing to the counter.
        if (isAnimated) {
            player.levelManager.currentExpDaggers++;
            player.SendInfoMessage(player.levelManager.currentExpDaggers + "/" + player.levelManager.maxExpDaggers, false);

            // Equality, not greater-or-equal, so the curiosity window opens only on the pickup
            // that reaches the maximum.
            if (player.levelManager.currentExpDaggers == player.levelManager.maxExpDaggers) {
                var t_specialCanvasGO = GameObject.FindGameObjectWithTag("SpecialLevelCanvas");
                if (t_specialCanvasGO)  {
                    var t_specialCanvas = t_specialCanvasGO.GetComponent<SpecialLevelCanvas>();
                    t_specialCanvas.OpenCuriosity();
                }
            }

            // The saved per-level value only grows: it is written when the current count beats it.
            if (PlayerPrefs.GetInt("SA_daggerPoints_"+player.levelManager.levelID, 0) < player.levelManager.currentExpDaggers) {
                PlayerPrefsElite.SetInt("SA_daggerPoints_"+player.levelManager.levelID, player.levelManager.currentExpDaggers);
            }
        }

        isAnimated = false;
	    
        // Zeroed after granting so experience is added once; LevelManager is searched for when the
        // player reference is missing.
        if (experienceToAdd > 0) {
            if (player == null || player.levelManager == null) {
                var t_lvlManager = Object.FindObjectOfType<LevelManager>();
                t_lvlManager.GainExperience(experienceToAdd, showAnim);
            }
            else {
                player.levelManager.GainExperience(experienceToAdd, showAnim);
            }
            experienceToAdd = 0;
        }

        Destroy(gameObject);
    }
}
