/*
 * When the player or its shadow enters the trigger, the listed sectors and their enemies are
 * switched on, then the other list is switched off; because turning off runs second, an index in
 * both lists ends up off.
 */
using UnityEngine;

public class LevelSwitch : MonoBehaviour {

    public LevelManager levelManager;

    public int[] sectors_turnOn;

    public int[] sectors_turnOff;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerShadow")
        {
            for (int a = 0; a < sectors_turnOn.Length; a++)
            {
                levelManager.levelSectors[sectors_turnOn[a]].SetActive(true);
                levelManager.enemiesContainer.turnOnSector(sectors_turnOn[a]);
            }

            for (int a = 0; a < sectors_turnOff.Length; a++)
            {
                levelManager.levelSectors[sectors_turnOff[a]].SetActive(false);
                levelManager.enemiesContainer.turnOffSector(sectors_turnOff[a]);
            }
        }
    }
}
