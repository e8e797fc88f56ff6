using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Safe dial game: each wheel reports a digit, and the safe opens when every digit equals the value
/// held in the level inventory.
/// </summary>
public class MiniGame_Sejf_core : MiniGame_core {
	//Button Close
	public GameObject closeButton;
	/// <summary>
	/// Hidden while help is showing and shown again by HideHelp.
	/// </summary>
	public GameObject helpButton;
	/// <summary>
	/// Tracks whether the help panel is currently open.
	/// </summary>
	protected bool showingHelp;

	//Help container and text
	public GameObject helpContainer;
	/// <summary>
	/// Help text comes from the translator, so it follows the chosen language.
	/// </summary>
	public Text helpText;

	/// <summary>
	/// Only the notes the player has found in the level inventory are shown here.
	/// </summary>
	public GameObject[] notesObjects;
	/// <summary>
	/// The length of this array sets how many digits the combination has.
	/// </summary>
	public Text[] notesTexts;
	/// <summary>
	/// Filled at runtime by PrepareGame and changeValue, so it is hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public int[] actualValues;

	//Container object with all values
	protected InventoryContainer_level2 actualInventory;

	/// <summary>
	/// Opens with help shown and time stopped, so the wheels stay still until HideHelp.
	/// </summary>
	public override void PrepareGame(bool useCameraAnimation = true, float startOffset = 0){
		//Set Light object for this mini game
		player.SetGameLight();
		//Set Mini game in player - for back button
		player.actualMiniGame = this;
		//Clear targeted object in player interface
		player.playerInterface.ClearActiveObject();
		//Disable counter info
		player.playerInterface.searchText_GO.SetActive(false);

		//Initialize arrays and clear values
		actualValues = new int[notesTexts.Length];
		// Every digit starts at 0 each time the game opens.
		for(int i = 0; i < actualValues.Length; i++){
			// The combination is checked only inside changeValue, so a zero start cannot open the
			// safe by itself.
			actualValues[i] = 0;
		}

		//Find text for help
		helpContainer.SetActive(false);
		// Help text is set before ShowHelp displays the panel.
		helpText.text = player.translator.systemWords[19];

		//Find inventory object
		actualInventory = player.levelManager.inventory as InventoryContainer_level2;
		//Copy values
		for(int i = 0; i < notesObjects.Length; i++){
			//Check if the notes object on container is active
			if(actualInventory.notesObjects[i].activeSelf){
				//Enable insert and copy text
				notesObjects[i].SetActive(true);
				// The note text is copied from the level inventory's matching slot by index.
				notesTexts[i].text = actualInventory.notesTexts[i].text;
			}else{
				//Disable value object
				notesObjects[i].SetActive(false);
			}
		}

		//Enable help
		ShowHelp();

	}

	/// <summary>
	/// Update does nothing more than return while time is stopped.
	/// </summary>
	void Update () {
		//If in game time is zero - don't work
		if(Time.timeScale == 0.0f)
			return;
	}

	//Close without changings
	public void onLose(){
		//Close this game
		closeGame(true);
		//Send defined message
		player.SendInfoMessage(player.translator.systemWords[2], false);
	}

	#region Button and value changings methods

	//Show Tutorial
	public void ShowHelp(){
		//set true
		showingHelp = true;

		//disable buttons
		closeButton.SetActive(false);
		// The help button is hidden while the help panel is open.
		helpButton.SetActive(false);
		
		//Enable help container
		player.playerInterface.systemInterface.SetActive(false);
		// Shows the help panel in place of the system interface.
		helpContainer.SetActive(true);
		// Stopping time also freezes the wheels' Update.
		Time.timeScale = 0.0f;
		
		//Play sound
		player.playerMenu.PlayButtonSound();
	}
	
	//Hide Tutorial
	public void HideHelp(){
		//set false
		showingHelp = false;
		
		//enable buttons
		closeButton.SetActive(true);
		// The help button is shown again once the panel closes.
		helpButton.SetActive(true);
		
		//Disable help container
		player.playerInterface.systemInterface.SetActive(true);
		// Hides the help panel now that play resumes.
		helpContainer.SetActive(false);
		// Time restarts at normal speed, so the wheels read input again.
		Time.timeScale = 1.0f;
		
		//Play sound
		player.playerMenu.PlayButtonSound();
	}

	//Change value of the position
	public void changeValue(int position, int value){
		//Play sound
		player.playerMenu.PlayButtonSound();

		//Change value
		actualValues[position] = value;
		//Loop for values if we have correct
		bool checkResult = true;
		// Stops at the first digit that does not match, comparing each position against the
		// inventory value.
		for(int i = 0; i < actualValues.Length; i++){
			//Compare if value in this position is the same as in the original value on safe
			if(actualValues[i] != actualInventory.notesValues[i]){
				//Set as not completed in this loop
				checkResult = false;
				// One mismatch is enough to know the safe stays shut.
				break;
			}
		}
		//If we have checkResult true then  notes is correct and player can open save and win in game
		if(checkResult){
			//We win
			onWin();
		}

	}

	/// <summary>
	/// Shows the success message, marks the active object done and closes the game.
	/// </summary>
	public void onWin(){
		//Show result
		player.SendInfoMessage(player.translator.systemWords[3], false);
		//Call after succes in active object
		activeObject.afterSucces(true);
		//Close game
		closeGame(true);
	}
	#endregion
}
