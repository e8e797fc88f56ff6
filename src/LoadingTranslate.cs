/*
 * Fills the loading texts from the tagged Player's translator when one exists, then after half a
 * second loads the level index stored under SA_LastLoadingLevel, or level 0 if none is stored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingTranslate : MonoBehaviour
{
    public Text loadingText;
    public Text tipText;

    void Awake()
    {
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");

        // Without a Player object or component the texts stay as they are, but the load still
        // starts.
        if (playerObject)
        {
            Player player = playerObject.GetComponent<Player>();

            if (player)
            {
                loadingText.text = player.translator.systemWords[17];
                tipText.text = player.translator.GetLoadingTip(false);
            }
        }

        StartCoroutine(LoadNextLevel());
    }

    protected IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(0.5f);

        Application.LoadLevel(PlayerPrefs.GetInt("SA_LastLoadingLevel", 0));
    }
}
