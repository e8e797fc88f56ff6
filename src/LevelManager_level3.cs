/*
 * Spawns a light that follows the player, keeps the ending book hidden until OpenEndingBook
 * reveals it and hands the player to its OutroScript, and removes the light when the level is torn
 * down; the shared setup and per-frame work come from the base AwakeFunc, StartFunc and
 * LevelManager_UpdateFunc.
 */
using UnityEngine;

public class LevelManager_level3 : LevelManager {

    public GameObject playerLight;

    protected GameObject actualPlayerLight;

    public GameObject endingBook;

    void Awake()
    {
        AwakeFunc();
    }

    // Use this for initialization
    void Start()
    {
        StartFunc();

        // The light is placed 1.5 units above the player and then parented to the player's
        // transform, so it keeps that offset as the player moves.
        actualPlayerLight = 
            (GameObject)Object.Instantiate(playerLight, player.playerActions.playerTransform.position + new Vector3(0f, 1.5f, 0f), 
            player.playerActions.playerTransform.rotation);
        actualPlayerLight.transform.SetParent(player.playerActions.playerTransform);

        endingBook.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        LevelManager_UpdateFunc();
    }

    public override void OnLevelDestroy()
    {
        base.OnLevelDestroy();

        // Skips the destroy when no light was created.
        if (actualPlayerLight)
        {
            DestroyImmediate(actualPlayerLight);
        }
    }

    public void OpenEndingBook()
    {
        endingBook.SetActive(true);
        endingBook.GetComponent<OutroScript>().onAwakeFunc(player);
    }
}
