using UnityEngine;

public class ActiveObject_usableDoorTeleport : ActiveObject_usable {
	/// <summary>
	/// Przechowuje transform GO skryptu.
	/// </summary>
	protected Transform myTransform;

	/// <summary>
	/// Przechowuje renderer GO skryptu.
	/// </summary>
	public Renderer myRenderer;

	/// <summary>
	/// Przchowuje skrypt odpowiedzialny za wyswietlanie prostych rzeczy na canvasie z level 4.
	/// </summary>
	protected SpecialLevelCanvas_level4 specialCanvas;

	/// <summary>
	/// Zawiera obiekt znaku otwieranych drzwi.
	/// </summary>
	public ActiveDoors_Icon signObject;

	/// <summary>
	/// Zawiera obiekt docelowy gracza.
	/// </summary>
	public Transform targetTransform;

	/// <summary>
	/// Obiekt powiazany z drzwiami.
	/// </summary>
	public GameObject destroyableObject;

	/// <summary>
	/// Needs an object tagged SpecialLevelCanvas in the scene; without it this throws.
	/// </summary>
	void Awake()
	{
		myTransform = gameObject.transform;
		specialCanvas = GameObject.FindGameObjectWithTag("SpecialLevelCanvas").GetComponent<SpecialLevelCanvas_level4>();
	}

	void Update()
	{
		if(signObject != null)
		{
			if(myRenderer.isVisible)
			{
				if(!signObject.myGO.activeSelf)
					signObject.myGO.SetActive(true);
				if(player == null)
					TryToFindPlayer();
				// The icon is placed 1.25 units above the door and shown only while the door
				// renderer is visible.
				Vector3 position = player.mainCamera.WorldToScreenPoint(myTransform.position + new Vector3(0, 1.25f, 0));
				// Converts pixels to canvas units; for example x 960 on a 1920 wide screen with
				// canvas width 800 gives 400.
				position.Set(position.x / Screen.width * specialCanvas.canvasSizeDelta.x, position.y / Screen.height * specialCanvas.canvasSizeDelta.y, 0);
				signObject.myTransform.position = position;
			}
			else if(signObject.myGO.activeSelf)
				signObject.myGO.SetActive(false);
		}
	}

	/// <summary>
	/// Restuje wszystko i teleportuje.
	/// </summary>
	public override void afterSucces (bool useFullScript)
	{
		// The base door logic runs first and destroys this GameObject at frame end, so the
		// teleport below still runs in this call.
		base.afterSucces (useFullScript);
		if(signObject)
			signObject.myGO.SetActive(false);

		player.playerActions.StopMove(false);
		player.playerActions.ResetMove();
		// The controller is disabled before the position is set, which keeps it from overriding
		// the teleport.
		player.playerActions.playerController.enabled = false;
		player.playerActions.playerTransform.position = targetTransform.position;
		player.playerActions.playerTransform.rotation = targetTransform.rotation;
		player.playerActions.UpdateCameraPosition(false);
		// Movement is reset again after the camera update, once the player is at the target.
		player.playerActions.ResetMove();
	}
}
