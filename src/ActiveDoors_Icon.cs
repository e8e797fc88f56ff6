/*
 * On-screen door icon that hides itself on wake and passes a press to its linked usable object's
 * UseAction.
 */
using UnityEngine;
using UnityEngine.UI;


public class ActiveDoors_Icon : MonoBehaviour
{
	public ActiveObject_usable activeObject;

	[HideInInspector]
	public RectTransform myTransform;
	
	[HideInInspector]
	public GameObject myGO;
	
	void Awake()
	{
		myGO = gameObject;
		myTransform = myGO.GetComponent<RectTransform>();
		
		myGO.SetActive(false);
	}
	
	public void UseDoors()
	{
		activeObject.UseAction();
	}
}
