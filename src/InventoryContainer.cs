/*
 * Shows the level's inventory window one sub-window at a time, with sub-window 0 showing the
 * player's equipment. onAwake must run before OpenSubWindow, because it stores the level manager
 * and sizes equipmentSprites to match equipmentSlots. Opening any sub-window also calls
 * levelManager.HideExtraInterface. Subclasses override SetInt and translateInventory to add
 * level-specific content.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryContainer : MonoBehaviour {

	protected LevelManager levelManager;
	
	public GameObject[] subWindows;

	public Text[] equipmentTexts;
	public Transform[] equipmentSlots;
	protected GameObject[] equipmentSprites;
	
	protected bool shouldRebuildEqWindow = true;

	public virtual void onAwake(LevelManager levelManager)
	{
		// One sprite holder per slot, so equipmentSlots, equipmentTexts and the player's
		// currentEquipment are all indexed in parallel with this array.
		equipmentSprites = new GameObject[equipmentSlots.Length];
		this.levelManager = levelManager;
	}

	public virtual bool SetInt(int value)
	{
		// The base inventory has no per-index state, so it always reports completion.
		return true;
	}

	public void OnOpenInventory()
	{
		OpenSubWindow(0);
	}

	public virtual void OpenSubWindow(int windowValue)
	{
		levelManager.player.playerMenu.PlayButtonSound();

		for(int i = 0;i<subWindows.Length; i++)
		{
			subWindows[i].SetActive(false);
		}
		subWindows[windowValue].SetActive(true);

		levelManager.HideExtraInterface();

		if(windowValue == 0)
		{
			// The equipment view is rebuilt only when this container's flag or the player
			// equipment's flag is set. For each slot the old image is destroyed and its text
			// cleared; the equipped item's image is then instantiated under the slot at local
			// origin and unit scale. Translate runs before myDescription is read, so the text uses
			// the current language.
			if(shouldRebuildEqWindow  || levelManager.player.playerEquipment.shouldRebuildEqWindow)
			{
				for(int i=0; i<equipmentSprites.Length; i++)
				{
					if(equipmentSprites[i] != null)
					{
						Destroy(equipmentSprites[i]);
						equipmentSprites[i] = null;
						equipmentTexts[i].text = string.Empty;
					}
					if(levelManager.player.playerEquipment.currentEquipment[i] != null)
					{
						Transform equipmentImage = (Instantiate(levelManager.player.playerEquipment.currentEquipment[i].myImageObject)as GameObject).transform;
						equipmentImage.SetParent(equipmentSlots[i]);
						equipmentImage.localPosition = new Vector3(0,0,0);
						equipmentImage.localScale = new Vector3(1,1,1);
						equipmentSprites[i] = equipmentImage.gameObject;
						
						levelManager.player.playerEquipment.currentEquipment[i].Translate();
						equipmentTexts[i].text = levelManager.player.playerEquipment.currentEquipment[i].myDescription;
					}
				}
			}
			
		}
	}
	
	public virtual void translateInventory()
	{

	}

}
