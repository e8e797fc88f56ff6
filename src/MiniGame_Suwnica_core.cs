using UnityEngine;

/// <summary>
/// Sliding-block escape: the player drags one block at a time, and the game is won when the key
/// block enters the exit trigger.
/// </summary>
public class MiniGame_Suwnica_core : MiniGame_core {
	//Const for velocity changing
	protected const float MOVE_UNIT = 50.0f;
	//If you change faster that we have too small velocity
	protected const float MIN_MOVE_UNIT = 5.0f;

	//Block that is moved now
	[HideInInspector]
	public MiniGame_Suwnica_block activeBlock;
	//Block is held by the mouse (no touch) until its OnMouseUp
	[HideInInspector]
	public bool mouseHeld;
	
	//How long was the touch
	protected Vector2 startVector = new Vector2(0.0f, 0.0f); 

	/// <summary>
	/// Unlike the other games, this one shows no help and hides no buttons when it starts.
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

	}

	/// <summary>
	/// Each frame, the touch movement since the last frame sets the sign of the velocity change,
	/// then the start point is reset.
	/// </summary>
	void Update () {
		//Change active block if necessary
		if(activeBlock){
			//If player try move this block
			if(Input.touches.Length > 0 || mouseHeld){
				// Only the block's free axis gets velocity; the other stays 0.
				if(activeBlock.isHorizontal){
					//Change velocity for horizontal block
					activeBlock.myBody.velocity = new Vector2(calculateVelocity(Input.mousePosition.x - startVector.x, activeBlock.myBody.velocity.x), 0.0f);
				}else{
					//Change velocity for vertical block
					activeBlock.myBody.velocity = new Vector2(0.0f, calculateVelocity(Input.mousePosition.y - startVector.y, activeBlock.myBody.velocity.y));
				}
				//Reset touch
				startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
			}else{
				//Player reset his touch
				ResetActiveBlock();
			}
		}
	}
	//Calculate a velocity in current block correct for framerate
	protected float calculateVelocity(float currentDiff, float currentVelocity){
		//Check if need change velocity from positive or negative
		if(currentDiff > 0.0f){
			//Is positive movement
			if(currentVelocity >= 0.0f && currentVelocity < MIN_MOVE_UNIT){
				//If we have a lower velocity positive set as min positive velocity
				currentVelocity = MIN_MOVE_UNIT;
			}else{
				//We change our velocity correct to framerate
				currentVelocity += Time.deltaTime*MOVE_UNIT;
				//Fix velocity 
				if(currentVelocity > MOVE_UNIT)
					currentVelocity = MOVE_UNIT;
			}
		}else if(currentDiff < 0.0f){
			//Is negative movement
			if(currentVelocity <= 0.0f && currentVelocity > -MIN_MOVE_UNIT){
				//If we have a lower velocity position set as min negative velocity
				currentVelocity = -MIN_MOVE_UNIT;
			}else{
				//We change our velocity correct to framerate
				currentVelocity -= Time.deltaTime*MOVE_UNIT;
				//Fix velocity 
				if(currentVelocity < -MOVE_UNIT)
					currentVelocity = -MOVE_UNIT;
			}
		}else{
			//Player does not do anything
			if(currentVelocity > 0.0f){
				//Decrease if velocity is positive
				currentVelocity -= Time.deltaTime*MOVE_UNIT;
				// Slowing stops at 0 instead of reversing direction.
				if(currentVelocity < 0.0f)
					currentVelocity = 0.0f;
			}else if(currentVelocity < 0){
				//Increase if velocity is negative
				currentVelocity += Time.deltaTime*MOVE_UNIT;
				// Same clamp at 0 for the negative side.
				if(currentVelocity > 0.0f)
					currentVelocity = 0.0f;
			}
		}
		// Result lies within -50..50; speeding up starts at 5, then adds 50 per second.
		return currentVelocity;
	}
	
	#region  Activie block methods
	/// <summary>
	/// Setting a block non-kinematic lets physics move it and stop it on other blocks.
	/// </summary>
	public void SetActiveBlock(MiniGame_Suwnica_block block){
		//Set active block
		activeBlock = block;
		//Set block as dynamic
		activeBlock.myBody.isKinematic = false;
		//Pressed by the mouse, not a finger
		mouseHeld = Input.touches.Length == 0;
		//Set a first touch
		startVector.Set(Input.mousePosition.x, Input.mousePosition.y);
	}
	/// <summary>
	/// Releasing makes the block kinematic again, so it cannot be pushed by other blocks.
	/// </summary>
	protected void ResetActiveBlock(){
		//Set active blok velocity as zero
		activeBlock.myBody.velocity = Vector2.zero;
		//Set block as kinematic
		activeBlock.myBody.isKinematic = true;
		//Clear active block
		activeBlock = null;
	}
	#endregion

	//Exit - player win
	public void onWin(){
		//Show result
		player.SendInfoMessage(player.translator.systemWords[3], false);
		//Call after succes in active object
		activeObject.afterSucces(true);
		//Close game
		closeGame(true);
	}
}
