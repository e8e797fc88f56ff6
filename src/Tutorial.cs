/*
 * Runs a tutorial that advances through its boards in index order and drives a press-and-drag ring
 * of action buttons. Start finds the tagged Player, shows board 0, and hides and caches every ring
 * slot and icon. A board opens the ring with StartAction, which fills the centre and up to four
 * outer slots with icons for the target type and marks one slot as the target. Update maps the
 * drag angle to a slot and, once no touches remain, calls the board's AcceptAction if the target
 * slot is highlighted, then closes the ring. After the last board, SetTutorialOff restores time
 * and destroys the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
	/// <summary>
	/// Found by the "Player" tag in Start; most members reach the interface, menu and translator
	/// through it, so they need Start to have run first.
	/// </summary>
	[HideInInspector]
	public Player player;
	/// <summary>
	/// Index into boards of the board on screen; GoToNextBoard treats boards.Length - 1 as the last
	/// one.
	/// </summary>
	[HideInInspector]
	public int actualBoard;
	
	public GameObject tutorialObject;
	public GameObject tutorialSystemButton;
	
	public TutorialBoard[] boards;
	public Text[] boardTexts;
	
	/// <summary>
	/// Written by TurnOffTutorial and TurnOnTutorial only when their useExtraFlag is true, so it
	/// keeps the last visibility chosen with the flag on.
	/// </summary>
	[HideInInspector]
	public bool isActive_beforePause = true;
	
	/// <summary>
	/// Set by HideCurrentBoard and cleared by SetTutorialBoard; when true, ResumeCurrentBoard
	/// advances to the next board instead of restoring the board's pause.
	/// </summary>
	[HideInInspector]
	public bool endAfterResume = false;
	
	/// <summary>
	/// Set true by TutorialBoard_Blank boards whose shouldThrowStoneFlag is on.
	/// </summary>
	[HideInInspector]
	public bool isThrowingStone = false;
	
	/// <summary>
	/// The target slot gets spriteOnline when the ring opens; every slot is reset to spriteOffline
	/// in Start and on close.
	/// </summary>
	public Sprite spriteOnline;
	public Sprite spriteOffline;
	
	//used for activeButtons
	public GameObject activeButtons_Container;
	protected RectTransform activeButtons_ContainerRect;
	protected TutorialBoard activeTutorialBoard;
	/// <summary>
	/// Ring slots: index 0 is the centre, chosen while the drag stays inside the dead zone, and 1
	/// to 8 are the eight 45-degree sectors picked in Update, so at least nine entries are needed.
	/// </summary>
	public GameObject[] activeButtons;
	protected Transform[] _tActiveButtons;
	protected Image[] activeButtons_Images;
	protected Vector2 startingPosition_active = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Slot the current board wants picked, set in StartAction.
	/// </summary>
	protected int activeTargetIdentifier;
	/// <summary>
	/// Slot now highlighted, after ChangeActiveButton's fallback to a visible neighbour.
	/// </summary>
	protected int activeIdentifier;
	/// <summary>
	/// Raw sector under the pointer; compared on each change so the fallback search runs only when
	/// the sector changes.
	/// </summary>
	protected int activePhysicalIdentifier;
	/// <summary>
	/// True from StartAction until release; while true, further StartAction calls are ignored and
	/// Update tracks the drag.
	/// </summary>
	protected bool isActiveButtonAlready = false;
	/// <summary>
	/// Slot tints: white when untouched, green when the highlighted slot is the target, grey when
	/// it is not.
	/// </summary>
	protected Color color_activeNormal = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	protected Color color_activeOnline = new Color(0.0f, 1.0f, 0.0f, 1.0f);
	protected Color color_activeOffline = new Color(0.3f, 0.3f, 0.3f, 1.0f);
	
	/// <summary>
	/// Icons indexed by the same codes stored in activeButtons_pointers; null entries are skipped
	/// when hiding.
	/// </summary>
	public GameObject[] activeButtons_images_gameObjects;
	protected Transform[] _tActiveButtons_images;
	/// <summary>
	/// Per slot, the icon code passed to TurnOnActive_info; in every case StartAction stores the
	/// same number as the index of the icon it places there.
	/// </summary>
	protected int[] activeButtons_pointers;
	/* activeButtons_pointers ->
		1 - hole_single
		2 - enemy_chest
		3 - enemy
		4 - enemy_netman
		5 - floor_grappling
		6 - trap_net
		7 - treasure
		8 - floor_run
		9 - player_camera
		10 - player_rotation
		11 - player_movement
		12 - player_unify
	*/
	
	void Start ()
	{
		//getting and setting actual board and a quest to achieve
		actualBoard = 0;
		
		//finding objects and setting them
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		player.isTutorialEnabled = true;
		player.levelManager.tutorial = this;
		
		player.translator.LoadTutorialTranslations();
		// Board 0 is shown before the ring arrays below are built, with isFirst true so no
		// previous board is hidden.
		SetTutorialBoard(actualBoard, true);
		
		activeButtons_ContainerRect = activeButtons_Container.GetComponent<RectTransform>();
		// The ring stays hidden until StartAction places it at the pointer.
		activeButtons_Container.gameObject.SetActive(false);
		
		activeButtons_Images = new Image[activeButtons.Length];
		_tActiveButtons = new Transform[activeButtons.Length];
		activeButtons_pointers = new int[activeButtons.Length];
		
		//setting buttons for changing
		for(int ii = 0; ii < activeButtons.Length; ii++)
		{
			activeButtons_Images[ii] = activeButtons[ii].GetComponent<Image>();
				activeButtons_Images[ii].sprite = this.spriteOffline;
			_tActiveButtons[ii] = activeButtons[ii].transform;
			activeButtons[ii].SetActive(false);
		}
		
		//setting _transform of all images
		_tActiveButtons_images = new Transform[activeButtons_images_gameObjects.Length];
		for(int ii = 0; ii < activeButtons_images_gameObjects.Length; ii++)
		{
			if(activeButtons_images_gameObjects[ii] != null)
			{
				_tActiveButtons_images[ii] = activeButtons_images_gameObjects[ii].transform;
				activeButtons_images_gameObjects[ii].SetActive(false);
			}
		}
	}
	
	void Update()
	{
		if(isActiveButtonAlready)
		{
			//set active button of this inteface
			if(Input.touches.Length <= 0)
			{
				// On release, the board's action runs only if the slot left highlighted is the one
				// it asked for; releasing anywhere else just closes the ring.
				if(activeTargetIdentifier == activeIdentifier && activeTutorialBoard != null) //completing action we need in this board
				{
					activeTutorialBoard.AcceptAction();
				}
				//turn off all active buttons
				TurnOffActiveButtons();
				isActiveButtonAlready = false;
			}
			else
			{
				// Pointer offsets within ACTIVEBUTTON_ANGLESIZE of the press point count as the
				// centre slot.
				Vector2 newVector = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				float dist = Vector2.Distance(startingPosition_active, newVector);
				
				if(dist > player.playerInterface.ACTIVEBUTTON_ANGLESIZE)
				{
					newVector -= startingPosition_active;
					// Vector2.Angle is unsigned (0 to 180); the sign of the cross product's z
					// restores the side, giving a signed angle in -180..180 measured from
					// startingPositionAngle.
					float angle = -Vector2.Angle(player.playerInterface.startingPositionAngle, newVector);
					//clockwise direction
					if(angle != 0)
					{		   
						Vector3 direction = Vector3.Cross(player.playerInterface.startingPositionAngle, newVector);
						if (direction.z > 0.0)
						{
							angle = -angle;
						}
					}
					
					// Eight 45-degree sectors with boundaries at 22.5 plus multiples of 45: for
					// example 100 degrees falls between 67.5 and 112.5 and selects slot 1, -30
					// selects slot 4, and both ends near plus or minus 180 select slot 7.
					if(angle > 180-22.50f)
					{
						ChangeActiveButton(7); //left
					}
					else if(angle > 90+22.50f)
					{
						ChangeActiveButton(8); //bottom left
					}
					else if(angle > 90-22.50f)
					{
						ChangeActiveButton(1); //bottom
					}
					else if(angle > 22.50f)
					{
						ChangeActiveButton(2); //bottom right
					}
					else if(angle < -(180-22.50f))
					{
						ChangeActiveButton(7); //left
					}
					else if(angle < -(90+22.50f))
					{
						ChangeActiveButton(6); //top left
					}
					else if(angle < -(90-22.50f))
					{
						ChangeActiveButton(5); //top
					}
					else if(angle < -22.50f)
					{
						ChangeActiveButton(4); //top right
					}
					else
					{
						ChangeActiveButton(3); //right
					}
				}
				else
				{
					ChangeActiveButton(0); //idle
				}
			}
		}
	}
	
	/// <summary>
	/// Maps a raw sector to a visible slot: the sector itself, else the next slot (wrapping past
	/// the last to 1, never 0), else the previous one (1 wraps to the last slot), else the centre.
	/// With nine slots and sector 8 hidden it tries 1, then 7. SaveNewActiveButton runs only when
	/// the result differs from the current highlight.
	/// </summary>
	protected void ChangeActiveButton(int newActiveButton)
	{
		if(activePhysicalIdentifier != newActiveButton)
		{
			activePhysicalIdentifier = newActiveButton;
			
			if(activeButtons[newActiveButton].activeSelf)
			{
				if(activeIdentifier != newActiveButton)
				{
					SaveNewActiveButton(newActiveButton);
				}
			}
			else
			{
				int tempIdentifier = (newActiveButton + 1) % activeButtons.Length;
				if(tempIdentifier == 0)
				{
					tempIdentifier += 1;
				}
				
				if(activeButtons[tempIdentifier].activeSelf)
				{
					if(activeIdentifier != tempIdentifier)
					{
						SaveNewActiveButton(tempIdentifier);
					}
				}
				else
				{
					tempIdentifier = newActiveButton - 1;
					if(tempIdentifier == 0)
					{
						tempIdentifier = activeButtons.Length - 1;
					}
					
					if(activeButtons[tempIdentifier].activeSelf)
					{
						if(activeIdentifier != tempIdentifier)
						{
							SaveNewActiveButton(tempIdentifier);
						}
					}
					else
					{
						if(activeIdentifier != 0)
						{
							SaveNewActiveButton(0);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the old slot to white, tints the new one green if it is the target and grey
	/// otherwise, and shows the info for its icon code.
	/// </summary>
	public void SaveNewActiveButton(int newID)
	{
		activeButtons_Images[activeIdentifier].color = color_activeNormal;
		
		activeIdentifier = newID;
		
		if(activeTargetIdentifier == activeIdentifier)
		{
			activeButtons_Images[activeIdentifier].color = color_activeOnline;
		}
		else
		{
			activeButtons_Images[activeIdentifier].color = color_activeOffline;
		}
		
		player.playerInterface.TurnOnActive_info(activeButtons_pointers[activeIdentifier]);
	}
	
	/// <summary>
	/// Copies translated strings by position, so tutorialWords must hold at least boardTexts.Length
	/// entries in matching order.
	/// </summary>
	public void SetTranslation()
	{
		for(int ii = 0; ii < boardTexts.Length; ii++)
		{
			boardTexts[ii].text = player.translator.tutorialWords[ii];
		}
	}
	
	#region activeButtons
	/// <summary>
	/// Opens the ring at the pointer. buttonID picks the target: 0 is the centre, n of 1 or more is
	/// the nth slot in the fill order computed below. Ignored while a ring is already open.
	/// </summary>
	public void StartAction(int buttonID, Type_activeObject actionType, TutorialBoard activeTutorialBoard)
	{
		if(!isActiveButtonAlready) //first time
		{
			this.activeTutorialBoard = activeTutorialBoard;
			startingPosition_active.Set(Input.mousePosition.x, Input.mousePosition.y);
			activeButtons_Container.SetActive(true);
			activeButtons_ContainerRect.position = new Vector3(startingPosition_active.x, startingPosition_active.y, 0);
			
			//setting positions of buttons
			int[] succeedUnits = new int[8];
			if(startingPosition_active.x < player.playerInterface.minButtonDeltaFromEdge) //left most
			{
				if(Screen.height - startingPosition_active.y < player.playerInterface.minButtonDeltaFromEdge) //bottom most
				{
					succeedUnits[0] = 3;
					succeedUnits[1] = 4;
					succeedUnits[2] = 5;
					succeedUnits[3] = 6;
					succeedUnits[4] = 7;
					succeedUnits[5] = 8;
					succeedUnits[6] = 1;
					succeedUnits[7] = 2;
				}
				else
				{
					succeedUnits[0] = 2;
					succeedUnits[1] = 3;
					succeedUnits[2] = 4;
					succeedUnits[3] = 5;
					succeedUnits[4] = 6;
					succeedUnits[5] = 7;
					succeedUnits[6] = 8;
					succeedUnits[7] = 1;
				}
			}
			else if(Screen.height - startingPosition_active.y < player.playerInterface.minButtonDeltaFromEdge) //bottom most
			{
				succeedUnits[0] = 6;
				succeedUnits[1] = 5;
				succeedUnits[2] = 4;
				succeedUnits[3] = 3;
				succeedUnits[4] = 2;
				succeedUnits[5] = 1;
				succeedUnits[6] = 8;
				succeedUnits[7] = 7;
			}
			else
			{
				succeedUnits[0] = 1;
				succeedUnits[1] = 8;
				succeedUnits[2] = 7;
				succeedUnits[3] = 6;
				succeedUnits[4] = 5;
				succeedUnits[5] = 4;
				succeedUnits[6] = 3;
				succeedUnits[7] = 2;
			}
			
			//setting pictures for button
			switch(actionType) //depending on target
			{
				case Type_activeObject.floor:
					activeButtons_images_gameObjects[5].SetActive(true); //running_floor
					_tActiveButtons_images[5].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[5].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 5;
					
					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					//setting action of assasinating target
					activeButtons_images_gameObjects[4].SetActive(true); //kill_enemy
					_tActiveButtons_images[4].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[4].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 4;
				break;
				
				case Type_activeObject.enemy:
					activeButtons_images_gameObjects[3].SetActive(true); //run_enemy
					_tActiveButtons_images[3].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[3].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 3;

					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					//setting action of assasinating target
					activeButtons_images_gameObjects[4].SetActive(true); //kill_enemy
					_tActiveButtons_images[4].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[4].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 4;
					
					//setting action of running target to running floor
					activeButtons_images_gameObjects[5].SetActive(true);
					_tActiveButtons_images[5].SetParent(_tActiveButtons[succeedUnits[2]]);
					_tActiveButtons_images[5].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[2]].SetActive(true);
					activeButtons_pointers[succeedUnits[2]] = 5;
					
					//setting action of disarming target to trap
					activeButtons_images_gameObjects[2].SetActive(true);
					_tActiveButtons_images[2].SetParent(_tActiveButtons[succeedUnits[3]]);
					_tActiveButtons_images[2].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[3]].SetActive(true);
					activeButtons_pointers[succeedUnits[3]] = 2;
				break;
				
				case Type_activeObject.item:
					activeButtons_images_gameObjects[7].SetActive(true); //take_treasure
					_tActiveButtons_images[7].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[7].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 7;

					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					//setting action of assasinating target
					activeButtons_images_gameObjects[4].SetActive(true); //kill_enemy
					_tActiveButtons_images[4].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[4].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 4;
					
					//setting action of running target to running floor
					activeButtons_images_gameObjects[5].SetActive(true);
					_tActiveButtons_images[5].SetParent(_tActiveButtons[succeedUnits[2]]);
					_tActiveButtons_images[5].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[2]].SetActive(true);
					activeButtons_pointers[succeedUnits[2]] = 5;
					
					//disarming to netman
					activeButtons_images_gameObjects[6].SetActive(true);
					_tActiveButtons_images[6].SetParent(_tActiveButtons[succeedUnits[3]]);
					_tActiveButtons_images[6].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[3]].SetActive(true);
					activeButtons_pointers[succeedUnits[3]] = 6;
				break;
				
				case Type_activeObject.trap:
					activeButtons_images_gameObjects[6].SetActive(true); //disarm_nets
					_tActiveButtons_images[6].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[6].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 6;

					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					//setting action of assasinating target
					activeButtons_images_gameObjects[4].SetActive(true); //kill_enemy
					_tActiveButtons_images[4].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[4].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 4;
					
					//setting action of running target to running floor
					activeButtons_images_gameObjects[5].SetActive(true);
					_tActiveButtons_images[5].SetParent(_tActiveButtons[succeedUnits[2]]);
					_tActiveButtons_images[5].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[2]].SetActive(true);
					activeButtons_pointers[succeedUnits[2]] = 5;
				break;
				
				case Type_activeObject.hole:
					activeButtons_images_gameObjects[1].SetActive(true); //threw_stone
					_tActiveButtons_images[1].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[1].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 1;

					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					//setting action of assasinating target
					activeButtons_images_gameObjects[4].SetActive(true); //kill_enemy
					_tActiveButtons_images[4].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[4].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 4;
					
					activeButtons_images_gameObjects[5].SetActive(true);
					_tActiveButtons_images[5].SetParent(_tActiveButtons[succeedUnits[2]]);
					_tActiveButtons_images[5].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[2]].SetActive(true);
					activeButtons_pointers[succeedUnits[2]] = 5;
					
					//setting action of picking treasure after
					activeButtons_images_gameObjects[7].SetActive(true); //take_treasure
					_tActiveButtons_images[7].SetParent(_tActiveButtons[succeedUnits[3]]);
					_tActiveButtons_images[7].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[3]].SetActive(true);
					activeButtons_pointers[succeedUnits[3]] = 7;
				break;
				
				case Type_activeObject.player:
					activeButtons_images_gameObjects[9].SetActive(true);
					_tActiveButtons_images[9].SetParent(_tActiveButtons[0]);
					_tActiveButtons_images[9].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[0].SetActive(true);
					activeButtons_pointers[0] = 9;
					
					//setting movement mechanism of active player to move camera
					activeButtons_images_gameObjects[8].SetActive(true);
					_tActiveButtons_images[8].SetParent(_tActiveButtons[succeedUnits[0]]);
					_tActiveButtons_images[8].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[0]].SetActive(true);
					activeButtons_pointers[succeedUnits[0]] = 8;
					
					activeButtons_images_gameObjects[11].SetActive(true);
					_tActiveButtons_images[11].SetParent(_tActiveButtons[succeedUnits[1]]);
					_tActiveButtons_images[11].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[1]].SetActive(true);
					activeButtons_pointers[succeedUnits[1]] = 11;
					
					activeButtons_images_gameObjects[10].SetActive(true);
					_tActiveButtons_images[10].SetParent(_tActiveButtons[succeedUnits[2]]);
					_tActiveButtons_images[10].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[2]].SetActive(true);
					activeButtons_pointers[succeedUnits[2]] = 10;
					
					activeButtons_images_gameObjects[12].SetActive(true);
					_tActiveButtons_images[12].SetParent(_tActiveButtons[succeedUnits[3]]);
					_tActiveButtons_images[12].localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					activeButtons[succeedUnits[3]].SetActive(true);
					activeButtons_pointers[succeedUnits[3]] = 12;
				break;
			}
			
			//turning on objects needed here
			if(buttonID == 0) //center of circle
			{
				activeTargetIdentifier = 0;
				activeButtons_Images[0].color = color_activeOnline;
			}
			else
			{
				activeTargetIdentifier = succeedUnits[buttonID - 1];
				activeButtons_Images[0].color = color_activeOffline;
			}
			activeButtons_Images[activeTargetIdentifier].sprite = spriteOnline;
			
			// The highlight starts on the centre; resetting the raw sector to 0 makes the first
			// drag out of the dead zone register as a change.
			activeIdentifier = 0;
			activePhysicalIdentifier = 0;
			isActiveButtonAlready = true;
			player.playerInterface.TurnOnActive_info(activeButtons_pointers[0]);
		}
	}
	
	/// <summary>
	/// Resets every slot's sprite, tint and visibility, hides every icon, closes the ring and
	/// forgets the board. Icons stay parented to their last slot until the next StartAction moves
	/// them.
	/// </summary>
	protected void TurnOffActiveButtons()
	{
		for(int ii = 0; ii < activeButtons.Length; ii++)
		{
			activeButtons_Images[ii] = activeButtons[ii].GetComponent<Image>();
				activeButtons_Images[ii].sprite = this.spriteOffline;
				activeButtons_Images[ii].color = color_activeNormal;
			activeButtons[ii].SetActive(false);
		}
		
		for(int ii = 0; ii < activeButtons_images_gameObjects.Length; ii++)
		{
			if(activeButtons_images_gameObjects[ii] != null)
			{
				activeButtons_images_gameObjects[ii].SetActive(false);
			}
		}
		
		activeButtons_Container.SetActive(false);
		activeTutorialBoard = null;
		
		player.playerInterface.TurnOffActive_info();
	}
	#endregion
	
	#region changingBoards
	/// <summary>
	/// At or past the last index the tutorial ends, including with no boards since 0 &gt;= -1; with
	/// five boards, board 4 leads to SetTutorialOff.
	/// </summary>
	public void GoToNextBoard()
	{
		//judge if boards are ended
		if(actualBoard >= (boards.Length - 1))
		{
			SetTutorialOff();
		}
		else
		{
			SetTutorialBoard(actualBoard + 1);
		}
	}
	
	/// <summary>
	/// Hides the current board unless isFirst, clears endAfterResume, then shows boardID and calls
	/// its SetPositions, which sets the time scale. Clearing first lets that SetPositions set
	/// endAfterResume again, as TutorialBoard_Blank does through HideCurrentBoard.
	/// </summary>
	public void SetTutorialBoard(int boardID, bool isFirst = false, bool activeMainObject = false)
	{
		if(activeMainObject)
		{
			tutorialObject.SetActive(true);
		}
		
		if(!isFirst)
		{
			boards[actualBoard].gameObject.SetActive(false);
		}
		
		endAfterResume = false;
		actualBoard = boardID;
		boards[boardID].gameObject.SetActive(true);
		
		boards[boardID].SetPositions();
	}
	
	/// <summary>
	/// Unpauses if this board paused the game and marks it so the next ResumeCurrentBoard moves on.
	/// </summary>
	public void HideCurrentBoard()
	{
		if(boards[actualBoard].shouldPause)
		{
			Time.timeScale = 1;
		}
		
		endAfterResume = true;
		TurnOffTutorial();
	}
	
	/// <summary>
	/// Shows the tutorial again, then either advances past a board hidden by HideCurrentBoard or
	/// restores that board's pause.
	/// </summary>
	public void ResumeCurrentBoard()
	{
		TurnOnTutorial();
		if(endAfterResume)
		{
			GoToNextBoard();
		}
		else if(boards[actualBoard].shouldPause)
		{
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Shows the tutorial and advances whatever endAfterResume holds.
	/// </summary>
	public void EndMove()
	{
		TurnOnTutorial();
		GoToNextBoard();
	}
	
	/// <summary>
	/// Passing false hides the UI without touching isActive_beforePause.
	/// </summary>
	public void TurnOffTutorial(bool useExtraFlag = true)
	{
		tutorialObject.SetActive(false);
		if(useExtraFlag)
		{
			isActive_beforePause = false;
		}
	}
	
	public void TurnOnTutorial(bool useExtraFlag = true)
	{
		tutorialObject.SetActive(true);
		if(useExtraFlag)
		{
			isActive_beforePause = true;
		}
	}
	#endregion
	
	/// <summary>
	/// Final teardown: restores normal time, notifies the current mini game if there is one, and
	/// destroys both the tutorial UI object and this component.
	/// </summary>
	public void SetTutorialOff()
	{
		Time.timeScale = 1;
		if(player.actualMiniGame != null)
		{
			player.actualMiniGame.AfterCloseTutorial();
		}
		
		player.isTutorialEnabled = false;
		
		Destroy(this.tutorialObject);
		Destroy(this);
	}
	
	#region butonSectionTutorial
	public void FindPlayerAndPause()
	{
		player.PauseMenu_Button(false); //not picking caption but pausing
	}

	#region usingMenu
	/// <summary>
	/// Each Open*Window handler closes the other player windows, opens one (refreshing its values
	/// where the menu offers that), plays the button sound, hides the tutorial system button and
	/// main interface, and advances a board.
	/// </summary>
	public void OpenCharacterWindow()
	{
		player.playerMenu.turnOffPlayerWindows();
		player.playerMenu.windowCharacter.SetActive(true);
		player.playerMenu.GetCharacterValues();
		player.playerMenu.PlayButtonSound();

		tutorialSystemButton.SetActive(false);
		player.playerInterface.turnOffInterface();
		GoToNextBoard();
	}
	
	public void OpenQuestWindow()
	{
		player.playerMenu.turnOffPlayerWindows();
		player.playerMenu.windowQuest.SetActive(true);
		player.playerMenu.PlayButtonSound();

		tutorialSystemButton.SetActive(false);
		player.playerInterface.turnOffInterface();
		GoToNextBoard();
	}
	
	public void OpenSkillsWindow()
	{
		player.playerMenu.turnOffPlayerWindows();
		player.playerMenu.windowSkills.SetActive(true);
		player.playerMenu.GetSkillsValues();
		player.playerMenu.PlayButtonSound();

		tutorialSystemButton.SetActive(false);
		player.playerInterface.turnOffInterface();
		GoToNextBoard();
	}
	
	/// <summary>
	/// Closes the player windows, restores the main interface and advances a board.
	/// </summary>
	public void TurnOffExtraWindows_goToNextBoard()
	{
		player.playerMenu.turnOffPlayerWindows();
		player.playerInterface.turnOnInterface();
		GoToNextBoard();
	}
	#endregion
	#endregion
}
