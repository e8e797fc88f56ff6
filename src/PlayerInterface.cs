/*
 * Runs a touch-driven radial action menu and two-finger camera orbiting for the player, plus a few
 * interface, info-panel and music toggles. A Player instance owns it and must call onAwake, then
 * onChangeResolution to size the menu from the button layout, then onUpdate every frame.
 * SetActiveObject opens the ring at the touch point and fills slots with action images.
 * Listener_activeButtons tracks the pointer, and ChangeActiveButton and SaveNewActiveButton move
 * the highlight. FinishActiveObject runs the chosen action and ClearActiveObject tears the ring
 * down. While a menu is open, activeObject is non-null and the global Time.timeScale may be
 * slowed.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// Marked serializable so Unity saves the inspector-assigned references of this plain
/// (non-MonoBehaviour) class inside its owner.
/// </summary>
[System.Serializable]
public class PlayerInterface {
	/// <summary>
	/// Time.timeScale used while a menu is held, so the game runs at one fifth of normal speed;
	/// TIMEPAUSE is how much scaled time must pass before that slowdown starts, and enemy menus
	/// preload the counter with it so they slow at once.
	/// </summary>
	protected const float ACTIVE_SKILL_TIMESCALE = 0.2f;
	protected const float ACTIVE_SKILL_TIMEPAUSE = 0.25f;
	/// <summary>
	/// Playlist ids compared with playlistID in ChangeMusicPlaylist; any other id is stored there
	/// but switches nothing.
	/// </summary>
	[HideInInspector]
	public const int NORMAL_MUSIC = 0;
	[HideInInspector]
	public const int COMBAT_MUSIC = 1;
	/// <summary>
	/// Accumulates Time.deltaTime while a menu is open; SetActiveObject resets it to 0, or to
	/// ACTIVE_SKILL_TIMEPAUSE for enemies, each time a menu opens.
	/// </summary>
	protected float timeToStopTime_afterButtonUse = 0f;
	/// <summary>
	/// Radius, in the same screen units as Input.mousePosition, of the centre dead zone: a pointer
	/// closer than this to startingPosition selects slot 0. Only onChangeResolution writes it, so
	/// until then it is 0 and any movement leaves the centre.
	/// </summary>
	[HideInInspector]
	public float ACTIVEBUTTON_ANGLESIZE;
	/// <summary>
	/// Screen distance from the left or top edge under which SetActiveObject reorders where extra
	/// buttons go; set by onChangeResolution.
	/// </summary>
	[HideInInspector]
	public float minButtonDeltaFromEdge;
	
	public Player player;
	public GameObject loadingLayer;
	
	//Player bars
	public Image healthBar;
	public Image staminaBar;
	public Image armorBar;
	public Image buffBar;
	public GameObject[] daggerStatusBars;
	
	//ActiveButtons
	public RectTransform activeButtons_container;
	/// <summary>
	/// Slot 0 is the centre button and slots 1 to 8 the ring, numbered clockwise from straight up
	/// by the angle sectors in Listener_activeButtons. An enabled Image marks a slot as used by the
	/// current menu, and ChangeActiveButton only selects enabled slots. Entries must not be null
	/// because onAwake dereferences each.
	/// </summary>
	public Image[] activeButtons;
	/// <summary>
	/// Cached transforms, parallel to activeButtons, used to place images on slots and reset their
	/// scale.
	/// </summary>
	protected Transform[] _tActiveButtons;
	
	//System interface
	public GameObject systemInterface;
	[HideInInspector]
	public Text messageText;
	public GameObject messageText_GO;
	public GameObject searchText_GO;
	public Text searchText;
	[HideInInspector]
	public RectTransform _tSearchText;
	[HideInInspector]
	public Vector3 searchStartingPos;
	public GameObject getHit_GO;
	
	//Active interface images
	public GameObject[] activeButtons_images_gameObjects;
	protected Transform[] _tActiveButtons_images;
	protected Image[] activeButtons_images;
	/// <summary>
	/// For each slot, the image id that the latest SetActiveObject placed on it. onAwake
	/// reallocates it to activeButtons.Length, so inspector values are discarded.
	/// </summary>
	public int[] activeButtons_imagesPointers;
	
	/// <summary>
	/// Parallel to activeButtons and at least as long, since slots index it. All are enabled while
	/// a menu is open with nothing picked yet, and SaveNewActiveButton reads animators[0].enabled
	/// to detect that first pick.
	/// </summary>
	public Animator[] activeButtons_animators;
	
	/// <summary>
	/// Slot currently highlighted after neighbour fallback. activeButton_PhysicalIdentifier is the
	/// raw sector under the pointer, which differs when that sector holds no button.
	/// </summary>
	[HideInInspector]
	public int activeButton_Identifier = 0;
	[HideInInspector]
	public int activeButton_PhysicalIdentifier = 0;
	/// <summary>
	/// Image id of the slot chosen when FinishActiveObject ran; it stays set after the menu is
	/// cleared.
	/// </summary>
	[HideInInspector]
	public int activeButtonAction_Identifier = 0;
	/// <summary>
	/// Tints for ring buttons; hover marks the highlighted slot, while action images use the
	/// player's own colours.
	/// </summary>
	protected Color color_activeButton_normal;
	protected Color color_activeButton_hover;
	
	//ActionStart
	public GameObject actionStart_Container;
	[HideInInspector]
	public Transform _tActionStart_Container;
	public GameObject actionStart_cursorStart_floor;
	[HideInInspector]
	public Transform _tActionStart_cursorStart_floor;
	public GameObject actionStart_cursorEnd_floor;
	[HideInInspector]
	public Transform _tActionStart_cursorEnd_floor;
	/// <summary>
	/// Lifts the start cursor 0.1 units above the floor hit point.
	/// </summary>
	[HideInInspector]
	public Vector3 actionStart_cursor_Offset = new Vector3(0, .1f, 0);
	
	/// <summary>
	/// Non-null exactly while a menu is open; ClearActiveObject and StopRotateCamera null it.
	/// activeObject_lastFinish keeps the last object FinishActiveObject acted on.
	/// </summary>
	[HideInInspector]
	public ActiveObject activeObject;
	[HideInInspector]
	public ActiveObject activeObject_lastFinish;
	
	//Interface
	public Transform mainInterfaceContainer;
	[HideInInspector]
	public Vector2 mainInterfaceSizeDelta;
	public RectTransform playerInterfaceContainer;
	public RectTransform _tButtonMenu;
	
	//Experience gain message
	public GameObject experienceGainMessage_Object;
	[HideInInspector]
	public Transform _tExperienceGainMessage_Parent;
	[HideInInspector]
	public TextMesh experienceGainMessage_Text;
	
	//Active info
	public GameObject activeObject_info;
	public GameObject[] activeObject_infoImages;
	public Text activeObject_infoText;
	/// <summary>
	/// Info image currently shown. It starts at 1, so the first TurnOnActive_info hides image 1,
	/// and activeObject_infoImages needs at least two entries.
	/// </summary>
	protected int activeObject_currentInfo = 1;
	
	//MasterAudio
	[HideInInspector]
	public int playlistID = 0;
	
	/// <summary>
	/// Screen point where the current menu opened; it is the centre for both the dead-zone distance
	/// and the sector angle.
	/// </summary>
	protected Vector2 startingPosition = new Vector2(0f, 0f);
	/// <summary>
	/// Reference direction pointing right. Vector2.Angle only uses its direction; its length of 20
	/// just scales cross.z, whose sign is all that is read.
	/// </summary>
	[HideInInspector]
	public Vector2 startingPositionAngle = new Vector2(20f, 0f);
	/// <summary>
	/// World point under the opening touch. If the raycast in SetActiveObject misses, it keeps the
	/// previous menu's value.
	/// </summary>
	protected Vector3 startingPosition_worldSpace = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// True from the first two-finger frame until every touch lifts; while true, menu input is not
	/// read.
	/// </summary>
	[HideInInspector]
	public bool rotatingCamera = false;
	/// <summary>
	/// False means the next two-finger frame must re-capture rotateAngle instead of rotating, so
	/// lifting and replacing a finger does not make the camera jump.
	/// </summary>
	protected bool got2Fingers = false;
	/// <summary>
	/// Angle in radians of the vector from touch 1 to touch 0 on the previous rotating frame.
	/// </summary>
	protected float rotateAngle = 0f;
	
	/// <summary>
	/// Caches components and hides every menu part. It must run before any other method, because
	/// they all use the arrays and transforms filled here, and every inspector reference it touches
	/// must be assigned.
	/// </summary>
	public void onAwake(){
		//Search text
		_tSearchText = searchText_GO.GetComponent<RectTransform>();
		
		//Active button
		startingPositionAngle.Set (20f, 0f);
		
		//ActionStart
		messageText = messageText_GO.GetComponent<Text>();
		_tActionStart_Container = actionStart_Container.transform;
		_tActionStart_cursorStart_floor = actionStart_cursorStart_floor.transform;
		_tActionStart_cursorEnd_floor = actionStart_cursorEnd_floor.transform;
		
		//Hide actionStart
		actionStart_cursorStart_floor.SetActive(false);
		actionStart_cursorEnd_floor.SetActive(false);
		
		//Hide and set color active buttons
		activeButtons_container.gameObject.SetActive (false);
		// Resets the global time scale in case an earlier menu left it slowed.
		Time.timeScale = 1f;
		color_activeButton_normal = new Color(1f, 1f, 1f, 0.941176471f);
		color_activeButton_hover = new Color(0f, 1f, 0f, 0.941176471f);
		
		//Initialize active attack arrows
		activeButtons_images = new Image[activeButtons_images_gameObjects.Length];
		_tActiveButtons_images = new Transform[activeButtons_images_gameObjects.Length];
		// Null entries leave null gaps in both parallel arrays rather than shifting ids, so image
		// ids stay stable.
		for(int i = 0; i < activeButtons_images_gameObjects.Length; i++) {
			if(activeButtons_images_gameObjects[i] != null) {
				activeButtons_images[i] = activeButtons_images_gameObjects[i].GetComponent<Image>();
				_tActiveButtons_images[i] = activeButtons_images_gameObjects[i].transform;
				activeButtons_images_gameObjects[i].SetActive(false);
			}
		}
		_tActiveButtons = new Transform[activeButtons.Length];
		for(int i = 0; i < activeButtons.Length; i++) {
			_tActiveButtons[i] = activeButtons[i].transform;
			// A disabled Image means "slot unused"; SetActiveObject enables only the slots a menu
			// fills.
			activeButtons[i].enabled = false;
		}
		activeButtons_imagesPointers = new int[activeButtons.Length];
		
		//Experience
		_tExperienceGainMessage_Parent = experienceGainMessage_Object.transform.parent;
		experienceGainMessage_Text = experienceGainMessage_Object.GetComponent<TextMesh>();
		experienceGainMessage_Object.SetActive(false);
		
		//Hide active info
		TurnOffActive_info();
	}
	
	/// <summary>
	/// Per-frame entry point; all input handling goes through Listener_activeButtons.
	/// </summary>
	public void onUpdate(){
		//Check input
		Listener_activeButtons();
	}
	
	public void TurnOffActive_info() {
		activeObject_info.SetActive(false);
	}
	
	/// <summary>
	/// Hides the previously shown info image before showing the new one, so only one is visible.
	/// buttonID is an image id, so activeObject_infoImages and translator.buttonWords must be
	/// indexed the same way as activeButtons_images_gameObjects.
	/// </summary>
	public void TurnOnActive_info(int buttonID) {
		activeObject_infoImages[activeObject_currentInfo].SetActive(false);
		activeObject_currentInfo = buttonID;
		
		//Set new info
		activeObject_info.SetActive(true);
		activeObject_infoImages[activeObject_currentInfo].SetActive(true);
		activeObject_infoText.text = player.translator.buttonWords[buttonID];
	}
	
	/// <summary>
	/// Has three branches. With two or more touches outside tutorial, pause and mini-games, the
	/// camera orbits. Otherwise, when not rotating, an open menu tracks the pointer. Otherwise a
	/// rotation is winding down as fingers lift.
	/// </summary>
	public void Listener_activeButtons(){
		//Rotate camera
		if(Input.touches.Length > 1 && !player.isTutorialEnabled && !player.isPaused && !player.currentAttackGame && !player.actualMiniGame) {
			//First check if any previous movement was cancelled
			if (activeObject)
				ClearActiveObject();
			
			if(!player.isPunchingCamera) {
				// The first frame, or the first frame after a finger was replaced, only records
				// the finger angle, so the rotation always starts from zero.
				if(!rotatingCamera || !got2Fingers) {
					rotatingCamera = true;
					got2Fingers = true;
					
					Vector2 diff = Input.GetTouch(0).position - Input.GetTouch(1).position;
					rotateAngle = Mathf.Atan2(diff.y, diff.x);
				}
				else {
					//Calculate difference
					Vector2 diff = Input.GetTouch(0).position - Input.GetTouch(1).position;
					float angle = Mathf.Atan2(diff.y, diff.x);
					
					//Rotate camera
					player.playerActions.UpdateCameraPosition(false);
					// Atan2 gives radians; the signed difference between previous and current
					// angle is scaled by 57.29578 (degrees per radian) and applied about the world
					// up axis through the player. Example: the finger line turns from 0.10 to 0.15
					// rad, giving about -2.9 degrees.
					float rotationAngle = 57.29578f * Mathf.DeltaAngle(angle, rotateAngle);
					player._tMainCamera.RotateAround(player.playerActions.playerTransform.position, new Vector3(0, 1, 0), rotationAngle);
					// Stores the new camera-to-player offset so the camera code keeps the rotated
					// orbit instead of snapping back.
					player.playerActions.cameraOffsetVector = player._tMainCamera.position - player.playerActions.playerTransform.position;
					rotateAngle = angle;
				}
			}
		}
		//Check touches
		else if (!rotatingCamera) {
			if(activeObject) {
				//Stop time when object is active
				timeToStopTime_afterButtonUse += Time.deltaTime;
				if(!player.isTutorialEnabled && timeToStopTime_afterButtonUse >= ACTIVE_SKILL_TIMEPAUSE)
					Time.timeScale = ACTIVE_SKILL_TIMESCALE;
				
				//Calculate angle between center and current mouse position
				Vector2 currentPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				// Mouse position doubles as the first touch on mobile; its distance from the menu
				// centre decides centre versus ring.
				float deltaDistanceFromCenter = Vector2.Distance(startingPosition, currentPosition);
				
				//So max size of angle is the actual size of the button
				if(deltaDistanceFromCenter > ACTIVEBUTTON_ANGLESIZE)
				{
					//Calculate angle offset
					currentPosition -= startingPosition;
					
					//Calculate relative angle
					float angle = -Vector2.Angle(startingPositionAngle, currentPosition);
					
					//Check if vector is going up of down
					if(angle != 0)
					{
						// Vector2.Angle is unsigned (0 to 180), so the sign comes from the z of
						// (20,0,0) x (dx,dy,0), which equals 20*dy. A pointer above the centre
						// gives positive z, and the flip below turns the negated angle positive,
						// so up is +90 and down is -90.
						Vector3 cross = Vector3.Cross(startingPositionAngle, currentPosition);
						// Sectors are 45 degrees wide: about 0 gives slot 3, +45 slot 2, +90 slot
						// 1, +135 slot 8, ±180 slot 7, -135 slot 6, -90 slot 5, -45 slot 4.
						// Example: pointer offset (10,10) gives Angle 45, negated to -45; cross.z
						// = 200 > 0 flips it to 45, which is over 22.5, so slot 2.
						if(cross.z > 0) angle = -angle;
					}
					
					//Change index of active button
					if (angle > 157.5f) {
						//Left-Down arrow
						ChangeActiveButton( 7 );
					} else if (angle > 112.5f) {
						//Left arrow
						ChangeActiveButton( 8 );
					} else if (angle > 67.5f) {
						//Left-Up arrow
						ChangeActiveButton( 1 );
					} else if (angle > 22.5f) {
						//Up arrow
						ChangeActiveButton( 2 );
					} else if (angle < -157.5f) {
						// Left-Down arrow
						ChangeActiveButton( 7 );
					} else if (angle < -112.5f) {
						// Down arrow
						ChangeActiveButton( 6 );
					} else if (angle < -67.5f) {
						// Right-Down arrow
						ChangeActiveButton( 5 );
					} else if (angle < -22.5f) {
						//Right arrow
						ChangeActiveButton( 4 );
					} else {
						//Right-Up arrow
						ChangeActiveButton( 3 );
					}
				}
				else
				{
					//Go or cancel operator
					ChangeActiveButton( 0 );
				}
			}
		}
		else {
			// Dropping to one finger keeps the rotation mode but forces a new reference angle;
			// lifting all fingers ends rotation and re-enables menu input.
			if (got2Fingers && Input.touches.Length == 1)
				got2Fingers = false;
			else if (Input.touches.Length == 0)
				StopRotateCamera();
		}
	}
	
	/// <summary>
	/// Only drops the reference; the rotation branch has already cleared any menu through
	/// ClearActiveObject.
	/// </summary>
	protected void StopRotateCamera() {
		activeObject = null;
		rotatingCamera = false;
	}
	
	/// <summary>
	/// Opens the ring at the current pointer. Slot 0 always gets the object's main action and later
	/// slots follow a preference order that avoids screen edges. It resets selection to the centre
	/// with all animators on, and shows the info for the centre action.
	/// </summary>
	public void SetActiveObject(ActiveObject activeObject) {
		this.activeObject = activeObject;
		//Show active buttons
		activeButtons_container.gameObject.SetActive (true);
		// The container is placed in screen space at the touch; startingPosition stays the centre
		// for later angle math.
		startingPosition.Set(Input.mousePosition.x, Input.mousePosition.y);
		activeButtons_container.position = new Vector3(startingPosition.x, startingPosition.y, 0f);
		RaycastHit hit = new RaycastHit();
		// The ray goes through the touch in viewport coordinates (pixel divided by screen size)
		// and only hits colliders on layer 8 (mask 1 << 8), with no distance limit.
		if(Physics.Raycast(player.mainCamera.ViewportPointToRay(new Vector3(startingPosition.x / Screen.width, startingPosition.y / Screen.height, 0f)), out hit, Mathf.Infinity, (1 << 8)))
			startingPosition_worldSpace = hit.point;
		
		
		//Check current mouse position from corners or sides
		int[] initRotationAngles_order = new int[8];
		// The order lists ring slots by preference, and each menu fills them from entry 0 onward.
		// Only the left and top edges are tested, within minButtonDeltaFromEdge.
		if(startingPosition.x < minButtonDeltaFromEdge) {
			// Screen y grows upward, so Screen.height minus y is the distance to the top edge.
			if(Screen.height - startingPosition.y < minButtonDeltaFromEdge) {
				//Active buttons at top left
				initRotationAngles_order[0] = 3;
				initRotationAngles_order[1] = 4;
				initRotationAngles_order[2] = 5;
				initRotationAngles_order[3] = 6;
				initRotationAngles_order[4] = 7;
				initRotationAngles_order[5] = 8;
				initRotationAngles_order[6] = 1;
				initRotationAngles_order[7] = 2;
			} else {
				//Active buttons at left
				initRotationAngles_order[0] = 2;
				initRotationAngles_order[1] = 3;
				initRotationAngles_order[2] = 4;
				initRotationAngles_order[3] = 5;
				initRotationAngles_order[4] = 6;
				initRotationAngles_order[5] = 7;
				initRotationAngles_order[6] = 8;
				initRotationAngles_order[7] = 1;
			}
		} else {
			if(Screen.height - startingPosition.y < minButtonDeltaFromEdge) {
				//Active buttons at top
				initRotationAngles_order[0] = 6;
				initRotationAngles_order[1] = 5;
				initRotationAngles_order[2] = 4;
				initRotationAngles_order[3] = 3;
				initRotationAngles_order[4] = 2;
				initRotationAngles_order[5] = 1;
				initRotationAngles_order[6] = 8;
				initRotationAngles_order[7] = 7;
			} else {
				//Active buttons away from the edges
				initRotationAngles_order[0] = 1;
				initRotationAngles_order[1] = 8;
				initRotationAngles_order[2] = 7;
				initRotationAngles_order[3] = 6;
				initRotationAngles_order[4] = 5;
				initRotationAngles_order[5] = 4;
				initRotationAngles_order[6] = 3;
				initRotationAngles_order[7] = 2;
			}
		}
		
		
		// Each case repeats one step per button: show image k, move it onto the slot's world
		// position, draw it on top with SetAsLastSibling, tint it inactive, enable the slot, and
		// record k in activeButtons_imagesPointers. Slot 0 always gets the primary image, and in
		// every named case order[0] gets image 8.
		switch(activeObject.typeOfObject) {
			case Type_activeObject.floor:
				// Non-enemy menus start the slowdown counter at 0, so time slows only after the
				// menu has been held for ACTIVE_SKILL_TIMEPAUSE.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[0].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 5;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Floor cursor location
				actionStart_cursorStart_floor.SetActive(true);
				// The start cursor marks the floor hit, raised by actionStart_cursor_Offset.
				_tActionStart_cursorStart_floor.position = startingPosition_worldSpace + actionStart_cursor_Offset;
				break;
			case Type_activeObject.enemy:
				if(!player.isTutorialEnabled)
					Time.timeScale = ACTIVE_SKILL_TIMESCALE;
				// Enemy menus slow time at once (unless in the tutorial) and preload the counter
				// so Listener_activeButtons keeps it slowed from its first frame.
				timeToStopTime_afterButtonUse = ACTIVE_SKILL_TIMEPAUSE;
				//Button 1 --> Speak with enemy
				activeButtons_images_gameObjects[3].SetActive(true);
				_tActiveButtons_images[3].position = _tActiveButtons[0].position;
				_tActiveButtons_images[3].SetAsLastSibling();
				activeButtons_images[3].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 3;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Button 4 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 5;
				
				//Button 5 --> Throw daggers
				activeButtons_images_gameObjects[2].SetActive(true);
				_tActiveButtons_images[2].position = _tActiveButtons[initRotationAngles_order[3]].position;
				_tActiveButtons_images[2].SetAsLastSibling();
				activeButtons_images[2].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[3]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[3]] = 2;
				
				//Need to un-hide Shadow Strike
				if(player.playerStats.shadowStrikeUnlocked) {
					//Button 6 --> Shadow Strike
					activeButtons_images_gameObjects[14].SetActive(true);
					// This sixth button is added only when the player's stats report Shadow Strike
					// unlocked; otherwise order[4] stays unused.
					_tActiveButtons_images[14].position = _tActiveButtons[initRotationAngles_order[4]].position;
					_tActiveButtons_images[14].SetAsLastSibling();
					activeButtons_images[14].color = player.color_unactiveButton;
					activeButtons[initRotationAngles_order[4]].enabled = true;
					activeButtons_imagesPointers[initRotationAngles_order[4]] = 14;
				}
				break;
			case Type_activeObject.item:
				// Unlike the floor case, the item case moves the start cursor but does not
				// activate it.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Examine item button
				activeButtons_images_gameObjects[7].SetActive(true);
				_tActiveButtons_images[7].position = _tActiveButtons[0].position;
				_tActiveButtons_images[7].SetAsLastSibling();
				activeButtons_images[7].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 7;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Button 4 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 5;
				
				//Button 5 --> Pick Up
				activeButtons_images_gameObjects[6].SetActive(true);
				_tActiveButtons_images[6].position = _tActiveButtons[initRotationAngles_order[3]].position;
				_tActiveButtons_images[6].SetAsLastSibling();
				activeButtons_images[6].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[3]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[3]] = 6;
				
				//Floor cursor location
				_tActionStart_cursorStart_floor.position = startingPosition_worldSpace + actionStart_cursor_Offset;
				break;
			case Type_activeObject.trap:
				// Four buttons; it moves no cursor.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Zoom button
				activeButtons_images_gameObjects[6].SetActive(true);
				_tActiveButtons_images[6].position = _tActiveButtons[0].position;
				_tActiveButtons_images[6].SetAsLastSibling();
				activeButtons_images[6].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 6;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Button 4 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 5;
				break;
			case Type_activeObject.hole:
				// Five buttons; the dig image reuses image id 7, the same id the item menu puts in
				// its centre.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Etinerary button
				activeButtons_images_gameObjects[1].SetActive(true);
				_tActiveButtons_images[1].position = _tActiveButtons[0].position;
				_tActiveButtons_images[1].SetAsLastSibling();
				activeButtons_images[1].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 1;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Button 4 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 5;
				
				//Button 5 --> Dig button
				activeButtons_images_gameObjects[7].SetActive(true);
				_tActiveButtons_images[7].position = _tActiveButtons[initRotationAngles_order[3]].position;
				_tActiveButtons_images[7].SetAsLastSibling();
				activeButtons_images[7].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[3]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[3]] = 7;
				break;
			case Type_activeObject.player:
				// Player menus place menu-window images (ids 9 to 12) that FinishActiveObject maps
				// to window openers.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Character button
				activeButtons_images_gameObjects[9].SetActive(true);
				_tActiveButtons_images[9].position = _tActiveButtons[0].position;
				_tActiveButtons_images[9].SetAsLastSibling();
				activeButtons_images[9].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 9;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Goal button
				activeButtons_images_gameObjects[11].SetActive(true);
				_tActiveButtons_images[11].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[11].SetAsLastSibling();
				activeButtons_images[11].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 11;
				
				//Button 4 --> Bag button
				activeButtons_images_gameObjects[10].SetActive(true);
				_tActiveButtons_images[10].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[10].SetAsLastSibling();
				activeButtons_images[10].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 10;
				
				//Button 5 --> Skills button
				activeButtons_images_gameObjects[12].SetActive(true);
				_tActiveButtons_images[12].position = _tActiveButtons[initRotationAngles_order[3]].position;
				_tActiveButtons_images[12].SetAsLastSibling();
				activeButtons_images[12].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[3]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[3]] = 12;
				break;
			case Type_activeObject.npc:
				// Five buttons, with image 3 on order[3].
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Speak with npc
				activeButtons_images_gameObjects[13].SetActive(true);
				_tActiveButtons_images[13].position = _tActiveButtons[0].position;
				_tActiveButtons_images[13].SetAsLastSibling();
				activeButtons_images[13].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 13;
				
				//Button 2 --> Back button
				activeButtons_images_gameObjects[8].SetActive(true);
				_tActiveButtons_images[8].position = _tActiveButtons[initRotationAngles_order[0]].position;
				_tActiveButtons_images[8].SetAsLastSibling();
				activeButtons_images[8].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[0]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[0]] = 8;
				
				//Button 3 --> Go to location
				activeButtons_images_gameObjects[4].SetActive(true);
				_tActiveButtons_images[4].position = _tActiveButtons[initRotationAngles_order[1]].position;
				_tActiveButtons_images[4].SetAsLastSibling();
				activeButtons_images[4].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[1]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[1]] = 4;
				
				//Button 4 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[initRotationAngles_order[2]].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[2]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[2]] = 5;
				
				//Button 5
				activeButtons_images_gameObjects[3].SetActive(true);
				_tActiveButtons_images[3].position = _tActiveButtons[initRotationAngles_order[3]].position;
				_tActiveButtons_images[3].SetAsLastSibling();
				activeButtons_images[3].color = player.color_unactiveButton;
				activeButtons[initRotationAngles_order[3]].enabled = true;
				activeButtons_imagesPointers[initRotationAngles_order[3]] = 3;
				break;
			default:
				// Unknown object types get only the centre button, so every pointer direction
				// falls back to slot 0 in ChangeActiveButton.
				timeToStopTime_afterButtonUse = 0f;
				//Button 1 --> Floor button
				activeButtons_images_gameObjects[5].SetActive(true);
				_tActiveButtons_images[5].position = _tActiveButtons[0].position;
				_tActiveButtons_images[5].SetAsLastSibling();
				activeButtons_images[5].color = player.color_unactiveButton;
				activeButtons[0].enabled = true;
				activeButtons_imagesPointers[0] = 5;
				break;
		}
		// Set directly instead of through SaveNewActiveButton, so nothing is tinted yet and the
		// animators below stay on until the first sector change.
		activeButton_Identifier = 0;
		activeButton_PhysicalIdentifier = 0;
		
		//Show all animators
		for(int i = 0; i < activeButtons_animators.Length; i++)
			activeButtons_animators[i].enabled = true;
		
		// Shows the info of the centre action, since slot 0 is the default choice.
		TurnOnActive_info(activeButtons_imagesPointers[0]);
	}
	
	/// <summary>
	/// Runs the action of the highlighted slot, then always records the object and clears the menu.
	/// It does nothing when no menu is open.
	/// </summary>
	public void FinishActiveObject() {
		if(activeObject != null) {
			// The pointer table turns the selected slot into the image id, and FinishActiveObject
			// uses that id as the action id.
			activeButtonAction_Identifier = activeButtons_imagesPointers[activeButton_Identifier];
			
			switch(activeButtonAction_Identifier) {
			// Window and throw actions hide the end cursor because no walk target is marked.
			case PlayerActions.ACTION_ID_DAGGER: //Throw dagger
				if(activeObject) {
					player.playerActions.ThrowDagger(activeObject.gameObject.transform.position);
					actionStart_cursorEnd_floor.SetActive(false);
				}
				break;
			case PlayerActions.ACTION_ID_STONE: //Throw stone
				player.playerActions.ThrowStone(startingPosition_worldSpace);
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			case PlayerActions.ACTION_ID_CHARACTER: //Character window
				player.playerMenu.OpenWindow_Character();
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			case PlayerActions.ACTION_ID_INVENTORY: //Inventory window
				player.playerMenu.OpenWindow_Inventory();
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			case PlayerActions.ACTION_ID_QUEST: //Quest window
				player.playerMenu.OpenWindow_Quest();
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			case PlayerActions.ACTION_ID_SKILL: //Skills window
				player.playerMenu.OpenWindow_Skills();
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			case PlayerActions.ACTION_ID_SHADOWSTRIKE: //Shadow Strike
				player.playerActions.ShadowStrike();
				actionStart_cursorEnd_floor.SetActive(false);
				break;
			default:
				// A new order takes the end cursor back from an enemy it followed.
				_tActionStart_cursorEnd_floor.SetParent(_tActionStart_Container);
				// The end cursor is re-parented first because the enemy branch below parents it to
				// the enemy so it follows; without this it would stay attached to that enemy.
				if(activeButtonAction_Identifier == PlayerActions.ACTION_ID_SEARCH && activeObject.searchFromDistance) {
					activeObject.SearchAction();
					actionStart_cursorEnd_floor.SetActive(false);
				} else if (activeObject && activeObject.target_defaultMovement.Length > 0) {
					// Picks the nearest of the object's movement targets, using only X and Z so
					// height differences are ignored. Example: player at (0,0), targets at (3,4)
					// and (1,1); distances 5 and about 1.41, so index 1.
					int positionID = 0;
					if(activeObject.target_defaultMovement.Length > 1) {
						Vector2 playerPosition = new Vector2(player.playerActions.playerTransform.position.x, player.playerActions.playerTransform.position.z);
						Vector2 finishPosition0 = new Vector2(activeObject.target_defaultMovement[0].position.x, activeObject.target_defaultMovement[0].position.z);
						float distance = Vector2.Distance(playerPosition, finishPosition0);
						for(int i = 1; i < activeObject.target_defaultMovement.Length; i++) {
							Vector2 finishPosition = new Vector2(activeObject.target_defaultMovement[i].position.x, activeObject.target_defaultMovement[i].position.z);
							float distanceAux = Vector2.Distance(playerPosition, finishPosition);
							if(distanceAux < distance) {
								positionID = i;
								distance = distanceAux;
							}
						}
					}
					// Walks to the chosen target and marks it with the end cursor.
					player.playerActions.MoveCharacter (activeObject.target_defaultMovement[positionID].position); //Move to objective
					actionStart_cursorEnd_floor.SetActive(true);
					_tActionStart_cursorEnd_floor.position = activeObject.target_defaultMovement[positionID].position;
				} else if (activeObject && activeObject.typeOfObject == Type_activeObject.enemy) {
					// Moves toward the enemy's transform; the cursor becomes a child half a unit
					// below its origin, so it tracks the moving enemy.
					player.playerActions.MoveCharacter (activeObject.gameObject.transform); //Attack enemy
					actionStart_cursorEnd_floor.SetActive(true);
					_tActionStart_cursorEnd_floor.SetParent(activeObject.gameObject.transform);
					_tActionStart_cursorEnd_floor.localPosition = new Vector3(0f, -.5f, 0f);
				} else {
					// Falls back to walking to the floor hit; the end cursor copies the start
					// cursor, which already includes the 0.1 lift.
					player.playerActions.MoveCharacter (startingPosition_worldSpace); //Move to floor
					actionStart_cursorEnd_floor.SetActive(true);
					_tActionStart_cursorEnd_floor.position = _tActionStart_cursorStart_floor.position;
				}
				break;
			}
			// Recorded before clearing, since ClearActiveObject nulls activeObject.
			activeObject_lastFinish = activeObject;
			ClearActiveObject();
		}
	}
	
	/// <summary>
	/// Undoes everything SetActiveObject set up and restores normal time unless the tutorial or
	/// pause owns the time scale. It is safe to call with nothing open, and Listener_activeButtons
	/// calls it when a rotation starts.
	/// </summary>
	public void ClearActiveObject() {
		TurnOffActive_info();
		activeButtons[activeButton_Identifier].color = color_activeButton_normal;
		for(int i = 0; i < activeButtons.Length; i++)
		{
			// Animators may have left a scale on the button, so scale is reset only where one was
			// still running.
			if(activeButtons_animators[i].enabled) {
				activeButtons_animators[i].enabled = false;
				_tActiveButtons[i].localScale = Vector3.one;
			}
			activeButtons[i].enabled = false;
		}
		for(int i = 0; i < activeButtons_images_gameObjects.Length; i++)
		{
			if(activeButtons_images_gameObjects[i] != null)
			{
				// Images go back under the main interface container at the front of its children,
				// undoing the SetAsLastSibling ordering used while the menu was open.
				_tActiveButtons_images[i].SetParent(mainInterfaceContainer);
				_tActiveButtons_images[i].SetAsFirstSibling();
				activeButtons_images_gameObjects[i].SetActive(false);
			}
		}
		
		activeButtons_container.gameObject.SetActive (false);
		
		//Set back time to normal
		if(!player.isTutorialEnabled && !player.isPaused)
			Time.timeScale = 1f;
		
		//Hide cursor location
		actionStart_cursorStart_floor.SetActive (false);
		activeObject = null;
	}
	
	//Select button
	public void ChangeActiveButton(int newID) {
		// Work happens only when the pointer enters a different sector, so holding still in one
		// sector re-tints nothing.
		if(activeButton_PhysicalIdentifier != newID) {
			activeButton_PhysicalIdentifier = newID;
			//If current button is available, then select it
			if(activeButtons[newID].enabled) {
				//If new selection is different from last one, save it
				if(activeButton_Identifier != newID)
				{
					SaveNewActiveButton(newID);
				}
			} else {
				//Check right button (+1)
				int rightID = (newID + 1) % activeButtons.Length;
				if(rightID == 0)
					rightID = 1;
				if(activeButtons[rightID].enabled) {
					//If new selection is different from last one, save it
					if(activeButton_Identifier != rightID)
					{
						SaveNewActiveButton(rightID);
					}
				} else {
					// Then tries the counter-clockwise neighbour; slot 1 wraps to the last slot.
					// Slot 0 is enabled by every SetActiveObject case, so this search is not
					// reached for it.
					int leftID = (newID - 1);
					if(leftID == 0)
						leftID = activeButtons.Length - 1;
					if(activeButtons[leftID].enabled) {
						//If new selection is different from last one, save it
						if(activeButton_Identifier != leftID)
						{
							SaveNewActiveButton(leftID);
						}
					} else {
						//Worst case, go (or cancel)
						if(activeButton_Identifier != 0)
						{
							SaveNewActiveButton(0);
						}
					}
				}
			}
		}
	}
	
	//Save a new active button
	public void SaveNewActiveButton(int newID) {
		//Selection of active buttons
		if(activeButtons_animators[0].enabled) {
			// First pick after opening: stops every animator and resets the colour and scale of
			// every slot, because all were animating.
			for(int i = 0; i < activeButtons.Length; i++) {
				activeButtons_animators[i].enabled = false;
				activeButtons[i].color = color_activeButton_normal;
				_tActiveButtons[i].localScale = Vector3.one;
			}
		} else {
			//Reset old active button
			activeButtons[activeButton_Identifier].color = color_activeButton_normal;
		}
		// Un-highlights the image of the previous slot through the pointer table before switching.
		activeButtons_images[activeButtons_imagesPointers[activeButton_Identifier]].color = player.color_unactiveButton;
		
		//Save new active button
		activeButton_Identifier = newID;
		
		//Mark new active button
		activeButtons[activeButton_Identifier].color = color_activeButton_hover;
		
		//Mark new active button
		activeButtons_images[activeButtons_imagesPointers[activeButton_Identifier]].color = player.color_activeSetButton;
		
		// Info follows the highlight, keyed by image id.
		TurnOnActive_info(activeButtons_imagesPointers[activeButton_Identifier]);
	}
	
	
	/// <summary>
	/// These toggles act through player.playerInterface rather than directly on this instance.
	/// </summary>
	public void turnOffWholeInterface() {
		player.playerInterface.mainInterfaceContainer.gameObject.SetActive(false);
	}
	public void turnOnWholeInterface() {
		player.playerInterface.mainInterfaceContainer.gameObject.SetActive(true);
		player.playerInterface.searchText_GO.SetActive (false);
		player.playerInterface.messageText_GO.SetActive (false);
		// The player interface is shown again only when the game camera is disabled.
		if(!player.gameCamera.enabled) {
			turnOnInterface();
		}
	}
	public void turnOffInterface() {
		player.playerInterface.playerInterfaceContainer.gameObject.SetActive(false);
	}
	public void turnOnInterface() {
		player.playerInterface.playerInterfaceContainer.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Ignores a repeated id, so calling every frame restarts nothing. Normal music resumes its
	/// paused controller, keeping its position. Combat starts its controller with the named
	/// playlist after pausing all others. playlistID starts at 0, so an early NORMAL_MUSIC request
	/// is a no-op.
	/// </summary>
	public void ChangeMusicPlaylist(int playlistID) {
		if(player.playerInterface.playlistID != playlistID) {
			player.playerInterface.playlistID = playlistID;
			switch(playlistID) {
			case NORMAL_MUSIC: //Normal music
				MasterAudio.PauseAllPlaylists();
				MasterAudio.ResumePlaylist("PlaylistController_normal");
				break;
			case COMBAT_MUSIC: //Combat music
				MasterAudio.PauseAllPlaylists();
				MasterAudio.StartPlaylist("PlaylistController_combat", "Combat Music");
				break;
			}
		}
	}
	
	public void onChangeResolution() {
		//Calculate min button delta from edge
		RectTransform activeButton = activeButtons[0].GetComponent<RectTransform>();
		// On-screen button width is sizeDelta.x times lossyScale.x. The edge margin is two widths
		// and the dead-zone radius is 0.625 widths. Example: a width of 100 at scale 1 gives a
		// margin of 200 and a radius of 62.5.
		minButtonDeltaFromEdge = activeButton.sizeDelta.x * activeButton.lossyScale.x * 2f;
		//Calculate max touch angle size
		ACTIVEBUTTON_ANGLESIZE = activeButton.sizeDelta.x * activeButton.lossyScale.x * .625f;
		
		//Calculate main interface size
		RectTransform mainInterfaceTransform = mainInterfaceContainer.gameObject.GetComponent<RectTransform>();
		// Uses localScale rather than lossyScale, so any parent scaling is not included in
		// mainInterfaceSizeDelta.
		mainInterfaceSizeDelta.Set(mainInterfaceTransform.sizeDelta.x * mainInterfaceTransform.localScale.x, mainInterfaceTransform.sizeDelta.y * mainInterfaceTransform.localScale.y);
		
		//Save search text original position
		searchStartingPos = _tSearchText.position;
	}
}
