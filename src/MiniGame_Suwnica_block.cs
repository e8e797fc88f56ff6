using UnityEngine;

/// <summary>
/// Sliding block that the player drags along one axis; the axis is read from its Rigidbody
/// constraints.
/// </summary>
public class MiniGame_Suwnica_block : MonoBehaviour {
	//Core script
	public MiniGame_Suwnica_core coreScript;

	//Save rigitbody component
	[HideInInspector]
	public Rigidbody myBody;
	//Save transform
	[HideInInspector]
	public Transform myTransform;
	//Is this block horizontal
	[HideInInspector]
	public bool isHorizontal;
	
	/// <summary>
	/// Constraints are read once, so changing them later will not change the drag axis.
	/// </summary>
	void Awake(){
		//Load a rigidbody
		myBody = this.gameObject.GetComponent<Rigidbody>();
		//Load a transform
		myTransform = this.gameObject.transform;
		//Check if this block is horizontal
		if(myBody.constraints == (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation)){
			// Frozen X and Z with frozen rotation leaves only Y movement, so the block is
			// vertical.
			isHorizontal = false;
		}else{
			// Any other constraint set counts as horizontal.
			isHorizontal = true;
		}
	}
	/// <summary>
	/// Only one block can be dragged at a time; a touch on another block during a drag is ignored.
	/// </summary>
	void OnMouseDown () {
		//Check if player not set block before
		if(!coreScript.activeBlock){
			//Set active block 
			coreScript.SetActiveBlock(this);
		}
	}

	void OnMouseUp () {
		//Mouse released - the core lets the block go
		coreScript.mouseHeld = false;
	}
}
