/*
 * Base for per-level overlay canvases. Awake calls the virtual onAwakeFunc, which finds the player
 * and hides the curiosity panel; subclasses override it and the empty OpenImage and CloseImage.
 * The curiosity panel pauses the game while open, and closing it resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialLevelCanvas : MonoBehaviour {
    protected Player player;
    [HideInInspector]
    public Vector2 canvasSizeDelta;

    public GameObject correctWindow;
    public Text correctText;
    public Image correctImage;

    public GameObject curiosityObject;
	public Text curiosityTitle;
    public Text curiosityText;

    private void Awake() {
        onAwakeFunc();
    }

    protected virtual void onAwakeFunc() {
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        if (curiosityObject != null) {
            curiosityObject.SetActive(false);
        }
    }

    public virtual void OpenImage(Sprite npcSprite, string questText) {

    }

    public virtual void CloseImage() {

    }

    public virtual void OpenCuriosity() {
        // Needs both the panel and its text; curiosityTitle is not checked.
        if (curiosityObject && curiosityText) {
            var t_texts = player.translator.GetCuriosityText(player.levelManager.levelID);
            // The translator gives the title at index 0 and the body at index 1; a null result
            // leaves the panel closed.
            if (t_texts != null) {
                curiosityTitle.text = t_texts[0];
                curiosityText.text = t_texts[1];
                curiosityObject.SetActive(true);

                // PauseMenu_Button is called here when not paused to pause, and in CloseCuriosity
                // when paused to resume, so it acts as a toggle.
                if (! player.isPaused) {
                    player.PauseMenu_Button(false);
                    player.playerMenu.turnOffAllWindows();
                }
            }
        }
    }

	public virtual void LinkCuriosity() {
        // The level is saved only when more than 2 seconds have passed since it loaded.
        if (Time.timeSinceLevelLoad > 2) {
            player.levelManager.SaveLevel(true);
        }

        var t_index = PlayerPrefs.GetInt("SA_DrataVelLinkID", 0);
        // Each call opens one of three links in turn and stores the next index, cycling 0, 1, 2,
        // 0; any other stored value opens nothing.
        switch (t_index) {
            case 0: 
                Application.OpenURL("http://history.example/");
                PlayerPrefs.SetInt("SA_DrataVelLinkID", 1);
                break;
            case 1: 
                Application.OpenURL("https://www.youtube.com/user/ExampleHistoryVideo");
                PlayerPrefs.SetInt("SA_DrataVelLinkID", 2);
                break;
            case 2: 
                Application.OpenURL("https://www.facebook.com/ExampleHistoryPage");
                PlayerPrefs.SetInt("SA_DrataVelLinkID", 0);
                break;
        }
    }

    public virtual void CloseCuriosity() {
        curiosityObject.SetActive(false);

        if (player.isPaused) {
            player.PauseMenu_Button(false);
        }
    }
}
