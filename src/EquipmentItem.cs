/*
 * Holds one equipment item's type, id and level, with empty virtual bonus hooks that subclasses
 * override, and saves the id under a key built from the type number. EquipmentItem_Prefab is the
 * pickup that flies toward the player: up one unit over 2 s, then to the player while shrinking to
 * zero, and finally it hands its eqID to PlayerEquipment, recalculates stats and opens the
 * inventory.
 */
using UnityEngine;

public class EquipmentItem
{
	protected PlayerEquipment playerEquipment;

    public Type_equipment eqType;
    public int eqID;
    public int eqLevel;
	
	[HideInInspector]
    public GameObject myImageObject;
	[HideInInspector]
	public string myDescription;
    
    
    public EquipmentItem(PlayerEquipment pe, Type_equipment type , int id , int level)
    {
        eqType = type;
        eqID = id;
        eqLevel = level;
		
		playerEquipment = pe;
		
		// The as cast leaves myImageObject null when no GameObject is found at "Equipment/eq_"
		// plus the id.
		myImageObject = Resources.Load("Equipment/eq_"+eqID) as GameObject;
    }
	
	public void Translate()
	{
		myDescription = playerEquipment.player.translator.GetInventoryDescription(eqID);
	}
    
    public virtual void AddItemBonus(){}
    
    public virtual void RemoveItemBonus(){}
    
    public void SaveEquipmentElement()
    {
        PlayerPrefsElite.SetInt("SA_equipmentType_"+(int)eqType, eqID, 0);
    }
    
    /// <summary>
    /// An empty slot or a strictly lower level counts as better; an equal level does not.
    /// </summary>
    public bool ItemIsBetterThenCurrent()
    {
        if(playerEquipment.currentEquipment[(int)eqType] == null || playerEquipment.currentEquipment[(int)eqType].eqLevel < eqLevel)
            return true;
            
        return false;
    }
}

public class EquipmentItem_Prefab : MonoBehaviour
{
	protected Player player;
	protected Transform myTransform;
	
	public int eqID;

	/***********************************************/
	
	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		
		myTransform = gameObject.transform;
		
        // iTween calls onCompleteMoveTop by its name string, so renaming that method silently
        // breaks the second stage.
        iTween.MoveTo(gameObject, iTween.Hash("position", myTransform.position + new Vector3( 0f , 1f , 0f ), "time", 2.0f,"oncompletetarget", this.gameObject, "oncomplete", "onCompleteMoveTop"));
	}
	
	protected void onCompleteMoveTop()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", player.playerActions.playerTransform, "time", 1f,"oncompletetarget", this.gameObject, "oncomplete", "OnCompleteFunc"));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f,0f,0f), "time", 0.9f));
	}
	
	protected void OnCompleteFunc()
    {
		// Passing true saves the id and flags the window for rebuild; stats are recalculated
		// before the inventory opens so it shows the new values.
		player.playerEquipment.LoadEquipmentByID(eqID , true);
		player.playerStats.RecalculateStats(false);
		
		player.playerMenu.OpenWindow_Inventory();

		Destroy(gameObject);
    }
}
