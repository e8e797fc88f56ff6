/*
 * Level 4's overlay adds an image window, a boss tutorial panel and a boss arrow. Each window
 * pauses the game on opening if not already paused and resumes on closing if paused, through the
 * level manager's player.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialLevelCanvas_level4 : SpecialLevelCanvas {
    public GameObject arrowObject_GO;
    protected ArrowObject arrowObject;

    public GameObject bossTutorial;
    public Text bossTutorial_text;

    public LevelManager_level4 levelManager;

    protected override void onAwakeFunc() {
		base.onAwakeFunc();

        var t_rect = gameObject.GetComponent<RectTransform>();
        // Effective size is sizeDelta times scale, so 800x600 at scale 0.5 gives 400x300.
        canvasSizeDelta.Set(t_rect.sizeDelta.x * t_rect.localScale.x, t_rect.sizeDelta.y * t_rect.localScale.y);

        correctWindow.SetActive(false);

        // arrowObject_GO must carry an ArrowObject component.
        arrowObject = arrowObject_GO.GetComponent<ArrowObject>();
    }
	
    public override void OpenImage(Sprite npcSprite, string questText) {
        correctImage.sprite = npcSprite;
        correctText.text = questText;
        correctWindow.SetActive(true);

        if (! levelManager.player.isPaused) {
            levelManager.player.PauseMenu_Button(false);
            levelManager.player.playerMenu.turnOffAllWindows();
        }
    }

	public override void CloseImage() {
        correctWindow.SetActive(false);

        if (levelManager.player.isPaused) {
            levelManager.player.PauseMenu_Button(false);
        }
    }
    
	// --------------------------- BOSS ARROW OBJECT ---------------------------
    public void SetArrowObject() {
        // isSet makes this one-shot: the arrow is parented to the player and shown only the first
        // time.
        if (! arrowObject.isSet) {
            arrowObject.SetArrow();
            arrowObject_GO.SetActive(true);
        }
    }

    public void OpenBoss_Tutorial() {
        bossTutorial.SetActive(true);
        bossTutorial_text.text = levelManager.player.translator.systemWords[26];

        if (! levelManager.player.isPaused) {
            levelManager.player.PauseMenu_Button(false);
            levelManager.player.playerMenu.turnOffAllWindows();
        }
    }
    
    public void CloseBoss_Tutorial() {
        bossTutorial.SetActive(false);

        if (levelManager.player.isPaused) {
            levelManager.player.PauseMenu_Button(false);
        }
    }
}
