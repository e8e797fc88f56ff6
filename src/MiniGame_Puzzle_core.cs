using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// Sliding-tile mini game: the pieces are shuffled into a grid of holders, one piece is hidden as
/// the blank, and swipes move a neighbour into the blank until every piece sits on the holder
/// matching its identifier.
/// </summary>
public class MiniGame_Puzzle_core : MiniGame_core {
	//Some important constants
	protected const float  PUZZLE_SIZE = 1.5f;
	/// <summary>
	/// Offset of each arrow from the centre of the blank piece; the arrows are parented to the
	/// blank so they follow it when it moves.
	/// </summary>
	protected const float ARROW_DELTA_POSITION_XY = 0.55f;
	/// <summary>
	/// Small depth offset so the arrows sit in front of the blank piece rather than level with it.
	/// </summary>
	protected const float ARROW_DELTA_POSITION_Z = 0.03f;

	//Number of puzzles in one row 3x3 => 3
	public int elementsInRow;
	//Nawigation arrows - up, down, left, right
	public GameObject[] nawigationArrows;
	//Main puzzle image - only to find him
	public GameObject puzzleContainer;
	//All puzzles
	public GameObject[] puzzlesGameObjects;
	//Container positions of all puzzles
	protected Vector3[] containersPositions;
	// Living puzzle instances - only for check if puzzle is solvable
	protected MiniGame_Puzzle_piece[] puzzlesPieces;
	//Current containers
	protected Transform[] _tPuzzles_actual; 
	//Identifier of the last puzzle in puzzle holders
	protected int blankPuzzleIdentifier;
	//Current position of the last puzzle ( blank )
	protected int blankPuzzlePosition;
	//Find minimal length of touch to  detect touch like swipe
	protected float MIN_SWIPE_DELTA;
	//How long was the touch
	protected Vector2 startVector = new Vector2(0.0f, 0.0f);
	//Mouse down or up
	protected bool mouseDown;
	//True if the swap of puzzle place animation is working
	protected bool animationPlaying;

	//Button Close
	public GameObject closeButton;
	/// <summary>
	/// Hidden while help is showing and shown again by HideHelp.
	/// </summary>
	public GameObject helpButton;
	/// <summary>
	/// While true, the close button hides the help instead of closing the game.
	/// </summary>
	protected bool showingHelp;

	//Help container and text
	public GameObject helpContainer;
	public Text helpText;

	//Skip button
	public GameObject skipButton;

	//Check if player start game
	protected bool alreadyStarted;
	
	/// <summary>
	/// Runs once per opening; it fills the holder positions from where the pieces currently stand,
	/// so the scene must place piece i on holder i before the shuffle.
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
		//Set swipe, if we swipe and swap a puzzles
		mouseDown = false;
		//Set animation as not work
		animationPlaying = false;
		//Find a lower resolution
		if(Screen.width < Screen.height){
			//If is it a width we count a percent of width
			MIN_SWIPE_DELTA = 0.2f*Screen.width;
		}else{
			//If is it a height we count a percent of height
			MIN_SWIPE_DELTA = 0.2f*Screen.height;
		}
		//Create instances
		puzzlesPieces = new MiniGame_Puzzle_piece[puzzlesGameObjects.Length];
		//Load a positions of puzzle containers - holders grid[3:3]
		containersPositions = new Vector3[puzzlesGameObjects.Length];
		//Current instances in levels - their transform - will be moved to area[3:3]
		_tPuzzles_actual = new Transform[puzzlesGameObjects.Length];

		//Create a helper - to mix our puzzle
		List<int> unplacedIdentifiers = new List<int>(puzzlesGameObjects.Length);

		//------ CREATING MIXED PUZZLES
		for(int i = 0; i < puzzlesGameObjects.Length; i++){
			//Load a transform
			_tPuzzles_actual[i] = puzzlesGameObjects[i].transform;
			//Set container positions based on current start position of puzzles ( We will mix them ) 
			containersPositions[i] = _tPuzzles_actual[i].position;
			//Set identifier in our helpers
			unplacedIdentifiers.Add(i);
		}
		//Set blank puzzle
		blankPuzzleIdentifier = 8;
		//Hide/disable a blank puzzle
		puzzlesGameObjects[blankPuzzleIdentifier].GetComponent<MeshRenderer>().enabled = false;

		//Load blank puzzle transform
		Transform blankTransform = puzzlesGameObjects[blankPuzzleIdentifier].transform;
		//Set all nawigation arrows on blank puzzle ( different parent ) and disable them
		for(int i = 0; i < nawigationArrows.Length; i++){
			// Reparenting makes the arrows move with the blank piece, so localPosition below is
			// relative to the blank.
			nawigationArrows[i].transform.parent = blankTransform;
			// Arrows start hidden; changeNawigationArrows later turns on only those the blank's
			// position allows.
			nawigationArrows[i].SetActive(false);
		}

		//Set arrow position based on blank puzzle
		nawigationArrows[0].transform.localPosition = new Vector3(-ARROW_DELTA_POSITION_XY, 0.0f, ARROW_DELTA_POSITION_Z);
		// Arrow order is left, down, right, up; the swipe code and changeNawigationArrows both
		// depend on these indexes.
		nawigationArrows[1].transform.localPosition = new Vector3(0.0f, -ARROW_DELTA_POSITION_XY, ARROW_DELTA_POSITION_Z);
		nawigationArrows[2].transform.localPosition = new Vector3(ARROW_DELTA_POSITION_XY, 0.0f, ARROW_DELTA_POSITION_Z);
		nawigationArrows[3].transform.localPosition = new Vector3(0.0f, ARROW_DELTA_POSITION_XY, ARROW_DELTA_POSITION_Z);

		//Set a position of first puzzle 
		int actual_position = 0;

		//Trying to mixed a puzzle
		while(unplacedIdentifiers.Count > 0){
			//Find random number in helpers - index is open now
			int randomIndex = UnityEngine.Random.Range(0, unplacedIdentifiers.Count);
			//We try to not have the same position as previous - first and second time is 0 position after this loop we have 1
			if(randomIndex == actual_position)
				//Move position of the next puzzle randomly
				randomIndex = (randomIndex + 1) % unplacedIdentifiers.Count;
			//Load identifier of puzzle on random position from helper
			int pieceIdentifier = unplacedIdentifiers[randomIndex];
			//Load puzzle to our puzzle's instances - sequentially from 0 to total count
			puzzlesPieces[actual_position] = puzzlesGameObjects[pieceIdentifier].GetComponent<MiniGame_Puzzle_piece>();
			//Set identifier for this puzzle - targeted position in [3:3] game
			puzzlesPieces[actual_position].identifier = pieceIdentifier;
			//Load a current puzzle transform
			_tPuzzles_actual[pieceIdentifier].position = containersPositions[actual_position];
			//If is it a blank puzzle we need his position to swap
			if(pieceIdentifier == blankPuzzleIdentifier)
				//Load blank puzzle position
				blankPuzzlePosition = actual_position;
			//Remove from the helpers list
			unplacedIdentifiers.RemoveAt(randomIndex);
			//Increase postion
			actual_position++;
		}
		//Checking if the game is solvable
		if(!isSolvable()){
			//If is not solvable - reverse positions of two cells
			int firstSwapIndex =  0;
			// Swapping two non-blank pieces flips the inversion parity, which makes an unsolvable
			// shuffle solvable.
			int secondSwapIndex = 1;
			//If blank puzzle is on 0 or 1 position we need to swap a puzzles on bottom corner
			if(blankPuzzlePosition <= 1){
				//Load a place in holders grid - the last second position in big array ( is sequentially )
				firstSwapIndex = puzzlesGameObjects.Length - 2;
				//Load a next place sequentially
				secondSwapIndex = puzzlesGameObjects.Length - 1;
			}
			//Disable nawigation arrows
			for(int i = 0; i < nawigationArrows.Length; i++)
				nawigationArrows[i].SetActive(false);
			//Load MiniGame_Puzzle_piece for this puzzle from memory
			MiniGame_Puzzle_piece swappedPiece = puzzlesPieces[firstSwapIndex];
			//Change puzzles in places
			puzzlesPieces[firstSwapIndex] = puzzlesPieces[secondSwapIndex];
			// Only the piece slots and their transforms swap; blankPuzzlePosition stays valid
			// because the blank is never one of the two swapped cells.
			puzzlesPieces[secondSwapIndex] = swappedPiece;
			//Clear memory
			swappedPiece = null;
			//Move new instances to the other holders
			_tPuzzles_actual[puzzlesPieces[firstSwapIndex].identifier].position =  containersPositions[firstSwapIndex];
			// Each piece is found by its identifier, since _tPuzzles_actual stays indexed by
			// identifier, not by holder.
			_tPuzzles_actual[puzzlesPieces[secondSwapIndex].identifier].position =  containersPositions[secondSwapIndex];
		}
		//Finally find blank position and set arrow nawigation  
		changeNawigationArrows();
		//Enable close button if we have no tutorial
		if(player.isTutorialEnabled){
			// During the tutorial the close button stays hidden until AfterCloseTutorial shows it.
			closeButton.SetActive(false);
		}else{
			closeButton.SetActive(true);
		}
		//Set helpContainer and text
		helpContainer.SetActive(false);
		// Help text comes from the translator's system word table, so it follows the chosen
		// language.
		helpText.text = player.translator.systemWords[18];

	}
	
	//Method for checking if game can be solvable
	protected bool isSolvable(){
		//If number of cell in row is odd
		if(elementsInRow % 2 == 1)
			//Is it odd - inversions must be even
			return (sumInversions() % 2 == 0);
		else
			//If is not - count the row of the blank puzzle too
			return ((sumInversions() + elementsInRow - (blankPuzzlePosition / elementsInRow)) % 2 == 0);

	}
	//Return number of inversions from sequence of cell on selected position
	protected int countInversions(int tileNum){
		//Set count to zero
		int inversionSum = 0;
		//Load desired puzzle identifier
		int value = puzzlesPieces[tileNum].identifier;
		//if its a last don't count inversions
		if(value == puzzlesGameObjects.Length - 1)
			return 0;
		//Count all invertions on other place
		for(int i = tileNum + 1; i < puzzlesGameObjects.Length; i++)
			if(value  > puzzlesPieces[i].identifier && value != puzzlesGameObjects.Length - 1)
				//Increase inversions
				inversionSum++;
		//Return inversions
		return inversionSum;
	}
	//Return number of inversions ( clue is in function isSolvable )
	protected int sumInversions(){
		//Count all inversions for one puzzle
		int inversionSum = 0;
		//Count inversions for all puzzles
		for(int i = 0; i < puzzlesGameObjects.Length; i++)
			inversionSum += countInversions(i);
		//Return all inversions
		return inversionSum;
	}
	/// <summary>
	/// Shows the close button that PrepareGame hid while the tutorial was running.
	/// </summary>
	public override void AfterCloseTutorial(){
		closeButton.SetActive(true);
	}

	/// <summary>
	/// Input is ignored while time is stopped, for example while help is open.
	/// </summary>
	void Update () {
		//If in game time is zero - don't work
		if(Time.timeScale == 0.0f)
			return;
		//Using gesture control
		puzzleUpdateFunc();
	}
	/// <summary>
	/// Reads the first touch position as the start, then on later frames fires one swap once the
	/// drag passes MIN_SWIPE_DELTA on an axis whose arrow is active; horizontal is checked before
	/// vertical.
	/// </summary>
	protected void puzzleUpdateFunc(){
		//Find touch with sort
		if(Input.touches.Length > 0){
			//If this is first touch
			if(!mouseDown){
				//Set mouse down
				mouseDown = true;
				//Set array for our touch vector get x as horizontal - y as vertical
				startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
			}else{
				//Touch is down - check if is it greater then our defined min looking for horizontal or vertical swab
				//Looking our position
				float swipeDelta = Input.mousePosition.x - startVector.x;
				//Find wich gesture we have - horizontal do we need move right or left
				if(swipeDelta > MIN_SWIPE_DELTA  && nawigationArrows[0].activeSelf){
					//Swap right
					swapPuzzles(1);
				}else if(swipeDelta < -MIN_SWIPE_DELTA  && nawigationArrows[2].activeSelf){
					//Swap left
					swapPuzzles(-1);
				}else{
					//If we didn't make it find top - bottom gesture
					swipeDelta = Input.mousePosition.y - startVector.y;
					//Find wich gesture we have - vertical do we need move top or down
					if(swipeDelta > MIN_SWIPE_DELTA  && nawigationArrows[3].activeSelf){
						//Swap up
						swapPuzzles(-elementsInRow);
					}else if(swipeDelta < -MIN_SWIPE_DELTA  && nawigationArrows[1].activeSelf){
						//Swap down
						swapPuzzles(elementsInRow);
					}
				}
			}
		}else{
			// Lifting the finger ends the gesture, so the next touch sets a new start point.
			if(mouseDown)
				mouseDown = false;
		}

	}
	//Method for swapping puzzles 
	protected void swapPuzzles(int blankIndexChange){

		//Check if this is a first action in the game - for saying if user started the game
		if(!alreadyStarted)
			alreadyStarted = true;

		//Disable nawigation - we will choose better position later in this method
		for(int i = 0; i < nawigationArrows.Length; i++)
			nawigationArrows[i].SetActive(false);
			
		//Find a position in our holders [9]
		int newPosition = blankPuzzlePosition + blankIndexChange;
		//Change places between number and blank puzzle
		MiniGame_Puzzle_piece swappedPiece = puzzlesPieces[newPosition];
		// The piece next to the blank and the blank trade places in the grid array.
		puzzlesPieces[newPosition] = puzzlesPieces[blankPuzzlePosition];
		// After the swap the moved piece's slot is blankPuzzlePosition and the blank's slot is
		// newPosition.
		puzzlesPieces[blankPuzzlePosition] = swappedPiece;
		//Clear memory
		swappedPiece = null;
		//Change transforms between puzzle and blank space
		_tPuzzles_actual[puzzlesPieces[newPosition].identifier].position = _tPuzzles_actual[puzzlesPieces[blankPuzzlePosition].identifier].position;
		//Blocking smashing on puzzle while animation is working
		animationPlaying = true;
		
		//iTween animation for moving puzzles
		iTween.MoveTo(puzzlesGameObjects[puzzlesPieces[blankPuzzlePosition].identifier], iTween.Hash("position", containersPositions[blankPuzzlePosition], "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "afterAnimationComplete", "oncompletetarget", this.gameObject));
		//Save new blank position - then we can continue
		blankPuzzlePosition = newPosition;
	}
	//After animation is ready
	protected void afterAnimationComplete(){
		// On a win, animationPlaying and mouseDown stay set, so no further swaps can start.
		if(LookIfWin()){
			//Play sound
			MasterAudio.PlaySound("Treasure Chest (open)", 1f, 1f);
			//Move puzzle container down
			iTween.MoveTo(puzzleContainer, iTween.Hash("position", new Vector3(0.0f, -0.06f, 0.0f), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "AfterWinAnimation", "oncompletetarget", this.gameObject));
		}else{
			//Set as finish animation and stop moving
			animationPlaying = false;
			// mouseDown is cleared so the swipe that caused the move is not used for another swap.
			mouseDown = false;
			//Check new nawigation arrow
			changeNawigationArrows();
		}
	}
	//Check in correct position in 3:3 grid
	protected bool LookIfWin(){
		//Look if identifier for each puzzle in the grid is the same as his position 
		for(int i = 0; i < puzzlesPieces.Length; i++)
			if(puzzlesPieces[i].identifier != i)
				return false;
		//If all the puzzle is in correct position return true
		return true;
	}
	/// <summary>
	/// Called by the iTween oncomplete of the container drop after a win.
	/// </summary>
	protected void AfterWinAnimation(){
		//Check if tutorial is working now
		if(player.isTutorialEnabled){
			//If is it resume pause tutorial
			player.levelManager.tutorial.ResumeCurrentBoard();
		}
		//Unlock achievement if he not use skip button
		TryUnlockAchievement();
		//Show message
		player.SendInfoMessage(player.translator.systemWords[3], false);
		//Set active object as done
		activeObject.afterSucces(true);
		//Close the game
		closeGame(true);
	}
	//Very important method - check blank space and set possible nawigation arrow
	protected void changeNawigationArrows(){
		//Looking our blank position
		/*
		 * 0 1 2
		 * 3 4 5
		 * 6 7 8
		 */
		//Set a wich arrow will be showed
		//Any other arrows apear
		if(blankPuzzlePosition > 2){
			//Checking the top arrow - do not set on the top line
			nawigationArrows[3].SetActive(true);
		}
		// Positions 0 to 5 have a row below; these bounds assume a 3x3 grid.
		if(blankPuzzlePosition < 6){
			//Checking the bottom arrow - do not set on the bottom line
			nawigationArrows[1].SetActive(true);
		}
		// A blank in the last column has no piece to its right, so the left-pointing arrow stays
		// off.
		if(blankPuzzlePosition%elementsInRow != 2){
			//Checking the left arrow - do not set on the left line
			nawigationArrows[0].SetActive(true);
		}
		// A blank in the first column has no piece to its left, so the right-pointing arrow stays
		// off.
		if(blankPuzzlePosition%elementsInRow != 0){
			//Checking the right arrow - do not set on the right line
			nawigationArrows[2].SetActive(true);
		}
	}

	#region Button Methods
	//Close - X button
	public void UseButtonClose(){
		// While help is open, the X button closes the help, not the game.
		if(showingHelp){
			HideHelp();
		}else{
			//Close game
			closeGame(true);
		}
	}

	//Show Tutorial
	public void ShowHelp(){
		//set true
		showingHelp = true;

		//disable buttons
		closeButton.SetActive(false);
		// Skip is hidden too, so it cannot be pressed while time is stopped.
		helpButton.SetActive(false);
		// HideHelp shows skip again, even if it was hidden before the help opened.
		skipButton.SetActive(false);

		//Enable help container
		player.playerInterface.systemInterface.SetActive(false);
		// Time.timeScale of 0 stops Update input handling and the iTween moves until HideHelp.
		helpContainer.SetActive(true);
		// Time stays stopped until HideHelp sets it back to 1.
		Time.timeScale = 0.0f;
		// Any gesture that began before help opened is dropped.
		mouseDown = false;

		//Play sound
		player.playerMenu.PlayButtonSound();
	}

	//Hide Tutorial
	public void HideHelp(){
		//set false
		showingHelp = false;
		
		//enable buttons
		if(!player.isTutorialEnabled)
			closeButton.SetActive(true);

		// Help and skip are always shown again; close only when no tutorial runs.
		helpButton.SetActive(true);
		// Skip is shown again here together with the help button.
		skipButton.SetActive(true);

		//Disable help container
		player.playerInterface.systemInterface.SetActive(true);
		// Hides the help panel now that play resumes.
		helpContainer.SetActive(false);
		// Time restarts at normal speed, whatever it was before help opened.
		Time.timeScale = 1.0f;
		// A touch that closed the help must not be read as the start of a swipe.
		mouseDown = false;
		
		//Play sound
		player.playerMenu.PlayButtonSound();
	}
	
	#endregion
}
