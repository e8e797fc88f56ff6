/*
 * Shows and hides enemies by sub-level. Awake builds three arrays indexed like enemies: each
 * enemy's GameObject, its subLevelID and its ActiveObject_enemy component. The sector methods walk
 * them, activating enemies of the wanted sub-levels and deactivating others, while StartCombat and
 * EndCombat toggle every enemy's canvas. An attacking enemy is never hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemiesContainer : MonoBehaviour {
	public ActiveObject_enemy[] enemies;
    /// <summary>
    /// Each enemy's subLevelID captured once at Awake; later changes to an enemy's subLevelID are
    /// not seen here.
    /// </summary>
    protected int[] sectorEnemies;
    protected GameObject[] enemiesGO;
    protected ActiveObject_enemy[] enemiesActiveObjects;
	
	private void Awake() {
        // Every entry of enemies must be assigned at Awake, since .gameObject is read from each
        // one.
        sectorEnemies = new int[enemies.Length];
        enemiesActiveObjects = new ActiveObject_enemy[enemies.Length];
        enemiesGO = new GameObject[enemies.Length];
        for (var i = 0; i < enemies.Length; i++) {
            enemiesGO[i] = enemies[i].gameObject;
            sectorEnemies[i] = enemies[i].subLevelID;

            enemiesActiveObjects[i] = enemiesGO[i].GetComponent<ActiveObject_enemy>();
        }
	}

    // ---------------------------- COMBAT START----------------------------
    public void StartCombat() {
        // Null entries, including destroyed enemies, are skipped.
        foreach (var enemy in enemies) {
            if (enemy != null) {
                enemy.turnOffEnemyCanvas();
            }
        }
	}

    public void EndCombat() {
        foreach (var enemy in enemies) {
            if (enemy != null) {
                enemy.turnOnEnemyCanvas();
            }
        }
    }

	// --------------------------- ONLY ONE SUBLEVEL -------------------------
    public void TurnOnAllSubLevels() {
        for (var i = 0; i < enemiesGO.Length; i++) {
            if (enemiesGO[i] != null) {
                enemiesGO[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keeps only sub-level turnOn visible; with IDs [1, 2, 1] and turnOn 1, indices 0 and 2 are
    /// activated and index 1 is hidden.
    /// </summary>
    public void LeaveOneSubLevel(int turnOn) {
        for (var i = 0; i < enemiesGO.Length; i++) {
            if (sectorEnemies[i] == turnOn) {
		        if (enemiesGO[i] != null) {
                    enemiesGO[i].SetActive(true);
                }
            }
	        else {
                if (enemiesGO[i] != null) {
                    // An enemy in the middle of an attack stays active even outside the kept
                    // sub-level.
                    if (enemiesActiveObjects[i] == null || ! enemiesActiveObjects[i].isAttacking) {
                        // If the enemy component is gone but its GameObject remains, the
                        // GameObject is destroyed rather than only deactivated.
                        if (enemies[i] != null) {
                            enemiesGO[i].SetActive(false);
                        }
                        else {
                            Destroy(enemiesGO[i]);
                        }
                    }
                }
	        }
        }
	}

	// --------------------------- ONLY FEW SUBLEVELS -------------------------
    public void LeaveOneSubLevel(List<int> turnOn) {
        for (var i = 0; i < enemiesGO.Length; i++) {
            if (turnOn.Contains(sectorEnemies[i])) {
		        if (enemiesGO[i] != null) {
                    enemiesGO[i].SetActive(true);
                }
            }
	        else {
                if (enemiesGO[i] != null) {
                    if (enemiesActiveObjects[i] == null || ! enemiesActiveObjects[i].isAttacking) {
                        if (enemies[i] != null) {
                            enemiesGO[i].SetActive(false);
                        }
                        else {
                            Destroy(enemiesGO[i]);
                        }
                    }
                }
	        }
        }
	}

    // ---------------------------- TURN ON/OFF ----------------------------
    public void turnOnSector(int turnOn) {
        // Activates one sub-level's enemies without hiding any others.
        for (var i = 0; i < enemiesGO.Length; i++) {
            if (sectorEnemies[i] == turnOn) {
		        if (enemiesGO[i] != null) {
                    enemiesGO[i].SetActive(true);
                }
            }
        }
	}

	public void turnOffSector(int turnOff) {
        // Hides one sub-level's enemies under the same attacking and destroyed-component rules.
        for (var i = 0; i < enemiesGO.Length; i++) {
            if (sectorEnemies[i] == turnOff) {
		        if (enemiesGO[i] != null) {
                    if (enemiesActiveObjects[i] == null || ! enemiesActiveObjects[i].isAttacking) {
                        if (enemies[i] != null) {
                            enemiesGO[i].SetActive(false);
                        }
                        else {
                            Destroy(enemiesGO[i]);
                        }
                    }
                }
            }
        }
	}

	public void ChangeSublevel(int turnOff, int turnOn) {
        // Hides turnOff and shows turnOn in one pass; if both IDs are equal only the first branch
        // matches, so that sub-level ends up hidden.
        for (var i = 0; i < enemiesGO.Length; i++) {
		    if (sectorEnemies[i] == turnOff) {
		        if (enemiesGO[i] != null) {
                    if (enemiesActiveObjects[i] == null || ! enemiesActiveObjects[i].isAttacking) {
                        if (enemies[i] != null) {
                            enemiesGO[i].SetActive(false);
                        }
                        else {
                            Destroy(enemiesGO[i]);
                        }
                    }
                }
            }
            else if (sectorEnemies[i] == turnOn) {
		        if (enemiesGO[i] != null) {
                    enemiesGO[i].SetActive(true);
                }
            }
        }
	}
}
