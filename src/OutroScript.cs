/*
 * Runs the end-of-level outro: onAwakeFunc starts the image and text fully transparent with the
 * translated outro text and hides the OK button until showExtraButtons reveals it. OkButton ends
 * the level, stores nextLevelToLoad in player prefs and loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutroScript : MonoBehaviour {
    protected Player player;
    public Image outroImage;
    public Text outroText;

    public int nextLevelToLoad;

    public GameObject okButton;

    public void onAwakeFunc(Player player) {
        this.player = player;
		
		outroImage.color = new Color(1, 1, 1, 0);

        outroText.color = new Color(0, 0, 0, 0); 
        outroText.text = player.translator.GetOutroText();

        okButton.SetActive(false);
    }

    public void showExtraButtons() {
        okButton.SetActive(true);
    }
	
    public void OkButton() {
        // Hidden first so the button cannot be pressed twice while loading.
        okButton.SetActive(false);

        player.OnEndLevel();
		
		PlayerPrefs.SetInt("SA_MainBookOpenLevel", nextLevelToLoad);
        
        StartCoroutine(player.LoadLevel(MainMenu.MAINMENU_LEVEL_ID));
    }

    public void RateButton() {
        Application.OpenURL("market://details?id=com.example.ShadowAssassin");
    }
}
