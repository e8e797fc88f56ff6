/*
 * Level 5 boss tutorial overlay, hidden on awake. OpenBossTutorial fills each Text from the
 * translator's level 5 strings by index, so that array needs at least as many entries. It then
 * shows the layer and calls PauseMenu_Button if not paused. CloseBossTutorial hides it and calls
 * PauseMenu_Button again if paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialLevelCanvas_level5 : SpecialLevelCanvas
{
	public LevelManager levelManager = null;
	public Text[] bossTutorialText;
	public GameObject bossTutorialLayer;

	protected override void onAwakeFunc()
	{
		base.onAwakeFunc();
		
		this.bossTutorialLayer.SetActive(false);
	}

	public void OpenBossTutorial()
	{
		string[] tutorialStrings = this.levelManager.player.translator.GetLevel5_tutorialStrings();
		for(int i = 0; i < this.bossTutorialText.Length; i++)
		{
			this.bossTutorialText[i].text = tutorialStrings[i];
		}

		this.bossTutorialLayer.SetActive(true);
		if(this.levelManager.player.isPaused == false)
		{
			this.levelManager.player.PauseMenu_Button(false);
			this.levelManager.player.playerMenu.turnOffAllWindows();
		}
	}
	
	public void CloseBossTutorial()
	{
		this.bossTutorialLayer.SetActive(false);
		if(this.levelManager.player.isPaused == true)
		{
			this.levelManager.player.PauseMenu_Button(false);
		}
	}
}
