/*
 * Waits two seconds after the scene starts, then, only once, disables the player controller, shows
 * the main game objects, hides the interface and starts the player's level-loading coroutine for
 * levelToLoad.
 */
using UnityEngine;



//Set player's values from GameController instance
public class TestLoadingScene : MonoBehaviour
{
	public int levelToLoad;
	public Player player;

	protected float timeFromStart;
	protected bool isLoaded;

	void Update()
	{
		if (!isLoaded)
		{
			timeFromStart += Time.deltaTime;
			if (timeFromStart >= 2f)
			{
				isLoaded = true;
				player.playerActions.playerController.enabled = false;

				player.mainGameObjectsContainer.SetActive(true);
				player.playerInterface.turnOffWholeInterface();

				StartCoroutine(player.LoadLevel(levelToLoad));
			}
		}
	}
}
