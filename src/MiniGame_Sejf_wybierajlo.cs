using UnityEngine;

/// <summary>
/// One dial wheel: it follows a drag around its screen centre, then snaps to one of 10 positions
/// and reports that digit to the core.
/// </summary>
public class MiniGame_Sejf_wybierajlo : MonoBehaviour {
	/// <summary>
	/// Y angle of the snapped position for digit step 0; each further step adds 36 degrees.
	/// </summary>
	protected const float START_ROTATION = 50.0f; 
	//Find core that handle close and value in our wheel
	public MiniGame_Sejf_core coreScript;

	//Index of this wheel
	public int myID;
	
	//How long was the touch
	protected Vector2 startVector; 
	//Mouse down or up
	protected bool mouseDown;
	//Position in 2D world
	protected Vector2 screenMiddle = new Vector2(0.0f, 0.0f); 
	//Rotation transform
	protected Transform myTransform;

	//Animation
	protected Quaternion startAnimation;
	/// <summary>
	/// Snap target reached when the animation time hits 1.
	/// </summary>
	protected Quaternion finishAnimation;
	/// <summary>
	/// Values above 1 mean no snap is running; Awake sets 3 so nothing animates at start.
	/// </summary>
	protected float timeAnimation;


	//Flag is it a first gesture
	protected bool firstGesture = true;

	/// <summary>
	/// The screen centre is worked out once, so the wheel or camera must not move afterwards.
	/// </summary>
	void Awake(){
		//Set an animation as finish
		timeAnimation = 3.0f;
		//Load a transform of this object
		myTransform = this.gameObject.transform;
		//Find a middle point for our mini game button in 2D world for terms of simplicity
		Vector3 screenPoint = coreScript.player.gameCamera.WorldToScreenPoint(myTransform.position);
		// Only x and y are kept because drags are measured in screen space.
		screenMiddle.Set(screenPoint.x, screenPoint.y);
	}

	/// <summary>
	/// While dragging, turns the wheel by the angle between the last and current touch vectors;
	/// after release, plays the snap animation.
	/// </summary>
	void Update () {
		//If in game time is zero - don't work
		if(Time.timeScale == 0.0f)
			return;

		//Mini game move
		if(mouseDown){
			//User start rotate wheel
			if(Input.touches.Length > 0){ 
				//Count our rotatiion
				if(firstGesture){
					// The first touch frame only records the start vector; no rotation is applied
					// yet.
					firstGesture = false;
					//Set touch as a begining
					startVector.Set(Input.mousePosition.x - screenMiddle.x, Input.mousePosition.y - screenMiddle.y);
				}else{
					//Count a angle between our middle point and our mouse position
					Vector2 newVector = new Vector2(Input.mousePosition.x - screenMiddle.x, Input.mousePosition.y - screenMiddle.y);
					// Vector2.Angle returns 0 to 180 degrees without sign, so the cross product
					// below chooses the direction.
					float wheelRotation = -Vector2.Angle(startVector, newVector);
					// No change in angle means nothing to rotate this frame.
					if(wheelRotation != 0.0f){
						//Setup a side
						Vector3 wheelRotationSide = Vector3.Cross(startVector, newVector);
						// A positive z of the cross product means a counter-clockwise drag.
						if(wheelRotationSide.z > 0.0f){
							//Turn to another side
							wheelRotation = -wheelRotation;
						}
						//Fix Rotation for terms of framerate
						float maxFrameRotation = Time.deltaTime*360.0f;
						// Limits turning to 360 degrees per second; at 60 fps that is 6 degrees a
						// frame.
						if(wheelRotation > maxFrameRotation){
							// Large jumps are cut to the per-frame limit.
							wheelRotation = maxFrameRotation;
						}else if(wheelRotation < -maxFrameRotation){
							// The same limit is applied in the negative direction.
							wheelRotation = -maxFrameRotation;
						}
						//Rotate wheel
						myTransform.localRotation = Quaternion.Euler(270.0f, myTransform.localRotation.eulerAngles.y - wheelRotation, 0.0f);
					}
					//Set new position as begining
					startVector = newVector;
				}
			}else{
				//Player stop rotate try checking combination
				mouseDown = false;
				//Set animation if we answer for the combination
				tryMyCombination();
			}
		}else{
			//Animation engine
			if(timeAnimation <= 1.0f){
				//Count animation time ; *3 because we want that animation last a third of a second
				timeAnimation += Time.deltaTime*3.0f;
				//Check if it is a maximum and set to another number then we don't lose performance in the game
				if(timeAnimation > 1.0f){
					//Set a rotation
					myTransform.localRotation = finishAnimation;
				}else{
					//Find a rotation by spherical interpolatinon
					myTransform.localRotation = Quaternion.Slerp(startAnimation, finishAnimation, timeAnimation);
				}
			}
		} 
	}

	//Check if we should move wheel to another position - by animation in sprite - 10 positions
	protected void tryMyCombination(){
		//Set start animation to the current position
		startAnimation = myTransform.localRotation;
		//Start animation
		timeAnimation = 0.0f;
		//Count choosen value
		int choosenValue = 1;
		// Angles below 32 snap to 14 degrees and report digit 1.
		if(myTransform.localRotation.eulerAngles.y < 32.0f){
			//Wheel is not a choosen set as a default rotation
			finishAnimation = Quaternion.Euler(270.0f, 14.0f, 0.0f);
		}else{
			//Find korespond animation
			choosenValue = Mathf.FloorToInt((myTransform.localRotation.eulerAngles.y - 32.0f)/36.0f);
			// Example: y = 140 gives floor(108/36) = 3, snap to 158 degrees, reported digit 10 - 3
			// = 7.
			finishAnimation = Quaternion.Euler(270.0f, choosenValue*36.0f + START_ROTATION, 0.0f);
			//Fix value
			if(choosenValue > 0){
				// Step 0 reports 0; steps 1 to 9 report 9 to 1, so the digits count down as the
				// angle grows.
				choosenValue = 10 - choosenValue;
			}
		}
		//Set change
		coreScript.changeValue(myID, choosenValue);
	}
	
	/// <summary>
	/// Starts a drag only if none is in progress; firstGesture makes the next frame record the
	/// start.
	/// </summary>
	void OnMouseDown (){
		// A second press during a drag is ignored.
		if(!mouseDown){
			// The drag lasts until no touch is present in Update.
			mouseDown = true;
			// The next frame records the start vector instead of rotating.
			firstGesture = true;
		}
	}

}
