/*
 * Tutorial boards built on TutorialBoard: Tutorial.SetTutorialBoard calls SetPositions when a
 * board is shown, and Tutorial.Update calls AcceptAction when the player releases the ring on the
 * target slot. The assassinate, character and disarm boards keep a RectTransform marker over their
 * target's screen position and open the ring through Tutorial.StartAction with the centre slot as
 * target. The blank board hides itself at once so the next resume advances past it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for one instruction board. The shared static tutorial reference is filled in lazily, on
/// first use, through the LevelManager tag.
/// </summary>
public class TutorialBoard : MonoBehaviour
{
	protected static Tutorial tutorial;
	public bool shouldPause;
	
	/// <summary>
	/// Every board's SetPositions passes through here, so showing a board sets Time.timeScale to 0
	/// or 1 by its shouldPause flag.
	/// </summary>
	public virtual void SetPositions()
	{
		if(tutorial == null)
		{
			tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
		}
		if(shouldPause)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// No action by default.
	/// </summary>
	public virtual void AcceptAction()
	{
	}
}

public class TutorialBoard_AssassinateStart : TutorialBoard
{
	public ActiveObject target;
	public RectTransform objectToMoveThere;
	
	//used automatically
	protected Vector3 startCameraPos;
	
	/// <summary>
	/// Records the camera position Update compares against and places the marker over the target's
	/// projected screen point; nothing is placed when target or marker is unset.
	/// </summary>
	public override void SetPositions()
	{
		base.SetPositions();
		
		if(target != null)
		{
			if(objectToMoveThere != null)
			{
				startCameraPos = tutorial.player._tMainCamera.position;
				objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
			}
		}
	}
	
	/// <summary>
	/// Re-projects only when the camera has moved since the last placement.
	/// </summary>
	void Update()
	{
		if(tutorial.player._tMainCamera.position != startCameraPos)
		{
			startCameraPos = tutorial.player._tMainCamera.position;
			objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
		}
	}
	
	/// <summary>
	/// Button 0 makes the centre slot the target; the call does nothing if a ring is already open.
	/// </summary>
	public void StartAssassinate()
	{
		if(tutorial == null)
		{
			tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
		}

		tutorial.StartAction(0, Type_activeObject.enemy, this);
	}

	/// <summary>
	/// Moves the player onto the target with identifier 3, parks the end cursor under the target
	/// 0.5 units down, records it as the last finished object and hides the tutorial without
	/// advancing.
	/// </summary>
	public override void AcceptAction()
	{
		tutorial.player.playerInterface.activeButtonAction_Identifier = 3;
		tutorial.player.playerActions.MoveCharacter(this.target.transform);
		//end movement by second action from the list
		tutorial.player.playerInterface.actionStart_cursorEnd_floor.SetActive(true);
		tutorial.player.playerInterface._tActionStart_cursorEnd_floor.SetParent(target.transform);
		tutorial.player.playerInterface._tActionStart_cursorEnd_floor.localPosition = new Vector3(0.0f, -0.5f, 0.0f);

		tutorial.player.playerInterface.activeObject_lastFinish = target;
		tutorial.player.playerInterface.ClearActiveObject(); //clear active_object for future
		tutorial.TurnOffTutorial();
	}
}

public class TutorialBoard_Blank : TutorialBoard
{
	public bool shouldThrowStoneFlag;
	
	public override void SetPositions()
	{
		base.SetPositions();
		if(tutorial == null)
		{
			tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
		}
			
		// Runs after the base has set the time scale, so a pausing blank board is unpaused again
		// and the next ResumeCurrentBoard skips past it.
		tutorial.HideCurrentBoard();
		if(shouldThrowStoneFlag)
		{
			tutorial.isThrowingStone = true;
		}
	}
}

public class TutorialBoard_Character : TutorialBoard
{
	public ActiveObject target;
	public RectTransform objectToMoveThere;
	
	//used automatically
	protected Vector3 startCameraPos;
	
	public override void SetPositions()
	{
		base.SetPositions();
		
		if(target != null)
		{
			if(objectToMoveThere != null)
			{
				startCameraPos = tutorial.player._tMainCamera.position;
				objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
			}
		}
	}
	
	void Update()
	{
		// Also stops updating once target evaluates false, as a destroyed Unity object does.
		if(tutorial.player._tMainCamera.position != startCameraPos && target)
		{
			startCameraPos = tutorial.player._tMainCamera.position;
			objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
		}
	}
	
	public void StartCharacter()
	{
		if(tutorial == null)
		{
			tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
		}

		tutorial.StartAction(0, Type_activeObject.player, this);
	}
	
	public override void AcceptAction()
	{
		// OpenCharacterWindow also advances the tutorial to the next board.
		tutorial.OpenCharacterWindow();
	}
}

public class TutorialBoard_Disarm : TutorialBoard
{
	public ActiveObject target;
	public RectTransform objectToMoveThere;
	
	//used automatically
	protected Vector3 startCameraPos;
	
	public override void SetPositions()
	{
		base.SetPositions();
		
		if(target != null)
		{
			if(objectToMoveThere != null)
			{
				startCameraPos = tutorial.player._tMainCamera.position;
				objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
			}
		}
	}
	
	void Update()
	{
		if(tutorial.player._tMainCamera.position != startCameraPos)
		{
			startCameraPos = tutorial.player._tMainCamera.position;
			objectToMoveThere.position = Mathematica.StabilizeScreenVector3(tutorial.player.mainCamera.WorldToScreenPoint(target.transform.position));
		}
	}
	
	public void Disarm()
	{
		if(tutorial == null)
		{
			tutorial = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<Tutorial>();
		}
		
		tutorial.StartAction(0, Type_activeObject.trap, this);
	}
	
	/// <summary>
	/// Walks to the default movement point nearest the player on the ground (XZ) plane; with a
	/// single point, index 0 is used without measuring. For example, with the player at (0,0) and
	/// points at (3,4) and (1,1), the distances are 5 and about 1.41, so index 1 wins.
	/// </summary>
	public override void AcceptAction()
	{
		tutorial.player.playerInterface.activeButtonAction_Identifier = 6;
		//movement to best target
		int closestIdentifier = 0;
		if(target.target_defaultMovement.Length > 1)
		{
			Vector2 playerGroundPosition = new Vector2(tutorial.player.playerActions.playerTransform.position.x, tutorial.player.playerActions.playerTransform.position.z);
			float minDistance = float.MaxValue;
			float distance;
			
			for(int ii = 0; ii < target.target_defaultMovement.Length; ii++)
			{
				distance = Vector2.Distance(playerGroundPosition, new Vector2(target.target_defaultMovement[ii].position.x, target.target_defaultMovement[ii].position.z));
				
				if(distance < minDistance)
				{
					closestIdentifier = ii;
					minDistance = distance;
				}
			}
		}

		tutorial.player.playerActions.MoveCharacter(target.target_defaultMovement[closestIdentifier].position);
		//end movement by second action from the list
		tutorial.player.playerInterface.actionStart_cursorEnd_floor.SetActive(true);
		// The end cursor is placed at that same point rather than parented to the target.
		tutorial.player.playerInterface._tActionStart_cursorEnd_floor.position = target.target_defaultMovement[closestIdentifier].position;

		tutorial.player.playerInterface.activeObject_lastFinish = target;
		tutorial.player.playerInterface.ClearActiveObject(); //clear active_object for future
		tutorial.TurnOffTutorial();
	}
}
