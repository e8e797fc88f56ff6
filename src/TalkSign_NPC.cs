/*
 * Talk icon for an NPC that hides itself on wake and starts that NPC's talk when pressed; the NPC
 * positions it.
 */
using UnityEngine;
using UnityEngine.UI;


public class TalkSign_NPC : MonoBehaviour
{
	public ActiveObject_npc npcObject;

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

	public void TalkToNPC()
	{
		npcObject.StartTalking();
	}
}
