/*
 * Finish door that keeps a door icon on the level 4 canvas 1.25 units above it while its renderer
 * is visible, mapping screen pixels to canvas units, and hides the icon otherwise.
 */
using UnityEngine;

public class ActiveObject_usableDoorFinish : ActiveObject_usableFinish
{
	protected Transform myTransform;
	public Renderer myRenderer;
	
	protected SpecialLevelCanvas_level4 specialCanvas;
	
	public ActiveDoors_Icon signObject;

	void Awake()
	{
		myTransform = gameObject.transform;
		
		// Needs the tagged SpecialLevelCanvas to carry the level 4 canvas component.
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
				
				Vector3 position = player.mainCamera.WorldToScreenPoint(myTransform.position + new Vector3(0, 1.25f, 0));
				
				position.Set(position.x / Screen.width * specialCanvas.canvasSizeDelta.x, position.y / Screen.height * specialCanvas.canvasSizeDelta.y, 0);
				
				signObject.myTransform.position = position;
			}
			else if(signObject.myGO.activeSelf)
				signObject.myGO.SetActive(false);
		}
	}
}
