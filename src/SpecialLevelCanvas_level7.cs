/*
 * Level 7 overlays: a question window, a boss tutorial and a fail window, all hidden on awake.
 * OpenImage ignores its sprite and text and shows the translator's level 7 question instead, and
 * closing that window leads straight into the boss tutorial. Each open calls PauseMenu_Button when
 * the game isn't paused and turns off the player menu windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialLevelCanvas_level7 : SpecialLevelCanvas
{
	public LevelManager levelManager = null;
	public Text bossTutorialText;
	public GameObject bossTutorialLayer;
	public Text failTitle;
	public Text failText;
	public GameObject failLayer;

	protected override void onAwakeFunc()
	{
		base.onAwakeFunc();
		
		this.bossTutorialLayer.SetActive(false);
		this.failLayer.SetActive(false);
		this.correctWindow.SetActive(false);
	}

	public override void OpenImage(Sprite npcSprite, string questText)
	{
		this.correctText.text = this.player.translator.GetLevel7_cedricQuestion();
		this.correctWindow.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}

	public override void CloseImage()
	{
		this.correctWindow.SetActive(false);
		
		this.OpenBossTutorial();
	}
	
	public void OpenBossTutorial()
	{
		this.bossTutorialText.text = this.levelManager.player.translator.GetLevel7_tutorialString();
		
		this.bossTutorialLayer.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}
	
	/// <summary>
	/// PauseMenu_Button is called only when paused, matching the call made on opening.
	/// </summary>
	public void CloseBossTutorial()
	{
		this.bossTutorialLayer.SetActive(false);
		if(this.levelManager.player.isPaused == true)
		{
			this.levelManager.player.PauseMenu_Button(false);
		}
	}
	
	public void OpenFailWindow()
	{
		// The title is taken from the shared system words and the body from the level 7 lose
		// string.
		this.failTitle.text = this.levelManager.player.translator.systemWords[13];
		this.failText.text = this.levelManager.player.translator.GetLevel7_loseString();
		this.failLayer.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}
	
	/// <summary>
	/// The pause state is left alone here; control passes to the player menu's windowDeath_OK.
	/// </summary>
	public void CloseFailWindow()
	{
		this.failLayer.SetActive(false);
		this.levelManager.player.playerMenu.windowDeath_OK();
	}
}
