using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial version of the puzzle that times the player for an achievement.
/// </summary>
public class MiniGame_Puzzle_tutorialCore : MiniGame_Puzzle_core {
	//Time for achievement
	protected const float TIME_TO_ACHIEVEMENT = 60.0f;
	//Time starting how long we are playing the game
	protected float time_achievement;

	//Skip button
	public Text skipText;

	//Prepare game, skip text and achievement time
	public override void PrepareGame(bool useCameraAnimation, float startOffset){
		//Call base
		base.PrepareGame(useCameraAnimation, startOffset);
		//Find text for button if it is not a null
		if(skipText){
			// The skip text is optional; a scene without it still works.
			skipText.text = player.translator.menuWords[4];
		}

		//Check if achievement is already opened then we don't check time
		if(player.playerAchievements.LookIfDone(2)){
			// Setting time past the limit stops the timer and blocks a second unlock.
			time_achievement = TIME_TO_ACHIEVEMENT + 1.0f;
		}
	}

	/// <summary>
	/// Replaces the base Update so time can be counted after the gestures are read.
	/// </summary>
	void Update () {
		//If in game time is zero - don't work
		if(Time.timeScale == 0.0f)
			return;
		//Using gesture control
		puzzleUpdateFunc();

		//Count a puzzle time - if puzzles was smash then we count time for achievement
		if(alreadyStarted && time_achievement <= TIME_TO_ACHIEVEMENT){
			// The timer only starts after the first swap and stops after the limit, so a slow
			// solve cannot earn the achievement.
			time_achievement += Time.deltaTime;
		}
	}
	//Open achievement if user don't use skip button
	protected override void TryUnlockAchievement(){
		//Try unlock achievement
		//Check if player use skip bottom or use achievement time
		if(!usedSkipButton && time_achievement <= TIME_TO_ACHIEVEMENT){
			//Unlock 2 achievement
			player.playerAchievements.UnlockAchievement(2);
		}
	}
}
