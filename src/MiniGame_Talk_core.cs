using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

/// <summary>
/// Memory game: shows a random button sequence, then the player repeats it; the length grows from 3
/// by 2 each round, and the game is won once the length passes 7.
/// </summary>
public class MiniGame_Talk_core : MiniGame_core {
	//Animation time between buttons
	protected const float ANIMATION_TIME = 0.5f;
	/// <summary>
	/// Rounds use lengths 3, 5 and 7.
	/// </summary>
	protected const int STARTING_NUMBER = 3;
	/// <summary>
	/// Once currentNumber passes this, RandomSequence calls onWin.
	/// </summary>
	protected const int ENDING_NUMBER = 7;

	/// <summary>
	/// Length of the next round's sequence.
	/// </summary>
	protected int currentNumber;

	//Save activeObject_npc
	protected ActiveObject_npc activeObject_npc;

	//Window text
	public Text messageText;

	//Active button images
	public Image[] activeButtonImages;
	/// <summary>
	/// Resting colour of the buttons.
	/// </summary>
	public Color normalColor;
	/// <summary>
	/// Colour used to show a button during the sequence.
	/// </summary>
	public Color correctColor;
	/// <summary>
	/// Colour shown while hovering over a button.
	/// </summary>
	public Color chooseColor;

	/// <summary>
	/// Needs at least ENDING_NUMBER entries, because indexes run up to the round length minus 1.
	/// </summary>
	public GameObject[] sequenceImages_bg;
	/// <summary>
	/// Same length rule; entries light up as the player enters correct buttons.
	/// </summary>
	public GameObject[] sequenceImages_ok;

	//Say player if he could smash the button
	protected bool buttonsUnlocked;

	//Array with sequences - integers with index of buttons in activeButtonImages
	protected List<int> buttonSequence = new List<int>();
	//Current number of buttons that should be pressend
	protected int currentImagePosition;

	/// <summary>
	/// Starts the first round at once; buttons stay locked until the sequence finishes playing.
	/// </summary>
	public override void PrepareGame(bool useCameraAnimation, float startOffset = 0) {
		//Set Mini game in player - for back button
		player.actualMiniGame = this;
		//Clear targeted object in player interface
		player.playerInterface.ClearActiveObject();
		//Disable counter info
		player.playerInterface.searchText_GO.SetActive(false);

		//Load activeObject_npc object
		activeObject_npc = activeObject as ActiveObject_npc;

		//Clear button images
		for(int i = 0; i < activeButtonImages.Length; i++){
			// Every button starts in the normal colour.
			activeButtonImages[i].color = normalColor;
		}

		//Initialize a current number
		currentNumber = STARTING_NUMBER;
		//Start button sequence
		StartCoroutine(RandomSequence());
	}

	//Method for sequence animation with random buttons
	protected IEnumerator RandomSequence(){
		//Checkign if we don't finish a game
		if(currentNumber <= ENDING_NUMBER){
			//Waiting until user watch the sequence
			buttonsUnlocked = false;
			//Set all images on clear
			for(int i = 0; i < sequenceImages_bg.Length;i++)
				sequenceImages_bg[i].SetActive(false);
			//Set button images as normal
			for(int i = 0; i < activeButtonImages.Length; i++){
				// Clears any highlight left from the previous round.
				activeButtonImages[i].color = normalColor;
			}
			//Count how our numbers we generate
			int alreadyChoosen = 0;
			// Each step waits, lights a random button, then waits again, so it takes two
			// ANIMATION_TIME periods (1 second per button).
			while(alreadyChoosen < currentNumber){
				//Wait until animation finish
				yield return new WaitForSeconds(ANIMATION_TIME);
				//Select button randomly
				int choosenButton = Random.Range(0, activeButtonImages.Length);
				//Save sequence
				buttonSequence.Add(choosenButton);
				//Set bars below with name
				sequenceImages_bg[alreadyChoosen].SetActive(true);
				// Marks from the previous round are cleared as each slot is shown again.
				sequenceImages_ok[alreadyChoosen].SetActive(false);
				//Set color correct color on active button image
				activeButtonImages[choosenButton].color = correctColor;
				//Wait again for animation finish
				yield return new WaitForSeconds(ANIMATION_TIME);
				//Set color as normal
				activeButtonImages[choosenButton].color = normalColor;
				//Increase buttons shown
				alreadyChoosen++;
			}
			//Set current position as first
			currentImagePosition = 0;
			//unlock buttons - player can start smash them
			currentNumber += 2;
			// Input is accepted only after the whole sequence has been shown.
			buttonsUnlocked = true;
		}else{
			//We win
			onWin();
		}

	}

	//Close game - send info message and close button
	public void onLose(){
		//Show information to player through popup
		player.SendInfoMessage(player.translator.systemWords[13], false);
		//Show wrong message for the character
		activeObject_npc.ShowWrongMessage();
		//Close this mini game
		closeGame(true);
	}
	/// <summary>
	/// Counts wins in PlayerPrefs; the 20th win unlocks achievement 7, and a value that fails the
	/// check is reset to 1.
	/// </summary>
	public void onWin(){
		//Unlock achievement based on stored win count
		if(!player.playerAchievements.LookIfDone(7)){
			// A missing key counts as valid, so the first win starts counting at 1.
			if(!PlayerPrefs.HasKey("SA_AchievementStore_" + 7) || PlayerPrefsElite.VerifyInt("SA_AchievementStore_" + 7, 0)){
				//Verify int and increase
				int foundNumbers = PlayerPrefs.GetInt("SA_AchievementStore_" + 7, 0);
				//Increase number
				foundNumbers++;
				//Check if user won 20 times - lets open the next achievement
				if(foundNumbers >= 20){
					//Unlock achievement
					player.playerAchievements.UnlockAchievement(7);
				}
				//Save 
				PlayerPrefsElite.SetInt("SA_AchievementStore_" + 7, foundNumbers, 0);
			}else{
				//If bug - player changed his file
				PlayerPrefsElite.SetInt("SA_AchievementStore_" + 7, 1, 0);
			}	
		}

		//Show result
		player.SendInfoMessage(player.translator.systemWords[3], false);
		//Set active object as finish
		activeObject_npc.afterSucces(true);
		//Close game
		closeGame(true);
	}

	//Check button sequence correctness
	public void UseButton(int buttonID){
		//Load correct sequence
		if(buttonsUnlocked && buttonSequence.Count > 0){
			//Find sequence
			if(buttonSequence[0] == buttonID){
				//Compare choosen button with sequence
				//Set button images reac
				for(int i = 0; i < activeButtonImages.Length; i++){
					// Clears the hover colour after a correct press.
					activeButtonImages[i].color = normalColor;
				}
				//Set image as correct in this place
				sequenceImages_ok[currentImagePosition].SetActive(true);
				//Set button as finished
				buttonSequence.RemoveAt(0);
				//Checking if user finish print until all correct
				if(buttonSequence.Count == 0){
					//User finish and win sequence
					StartCoroutine(RandomSequence());
				}else{
					//User does not finish 
					currentImagePosition++;
				}
			}else{
				//Player as a lose and close game
				onLose();
			}
		}
	}
	/// <summary>
	/// Hover colour is applied only while input is open.
	/// </summary>
	public void OnHoverButton(int buttonID){
		if(buttonsUnlocked)
			activeButtonImages[buttonID].color = chooseColor;
	}
	/// <summary>
	/// Restores the normal colour when the pointer leaves, only while input is open.
	/// </summary>
	public void OnOverButton(int buttonID){
		if(buttonsUnlocked)
			activeButtonImages[buttonID].color = normalColor;
	}
}
