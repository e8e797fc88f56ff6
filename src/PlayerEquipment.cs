/*
 * Keeps one EquipmentItem per type slot, five slots indexed by the Type_equipment number, and
 * mirrors each slot's item id in preferences. Cofigure must run first: it builds the arrays,
 * reloads saved ids and hides the visuals of empty slots. LoadEquipmentByID maps an id to a slot
 * and item and swaps it in, while bonuses are applied separately by AddEquipmentBonuses and taken
 * off by ResetAllEquipment or by replacement.
 */
using UnityEngine;

[System.Serializable]
public class PlayerEquipment
{
    [HideInInspector]
    public const int ITEM_TYPE_COUNT = 5;

    //EQUIPMENT ID'S
    [HideInInspector]
    public const int HEALTH_ARMOR_LEVEL_1 = 1;

	[HideInInspector]
	public Player player;


    [HideInInspector]
	public EquipmentItem[] currentEquipment;
	[HideInInspector]
    public bool[] itemIsAlreadySet;
	[HideInInspector]
	public bool shouldRebuildEqWindow = false;

	public PlayerEquipment_Element[] equipmentElements;
	
	
	/*******************************************/
	
	public void Cofigure(Player player)
	{
		this.player = player;
		
		currentEquipment = new EquipmentItem[ITEM_TYPE_COUNT];
		itemIsAlreadySet = new bool[ITEM_TYPE_COUNT];
		
		for(int i=0;i<ITEM_TYPE_COUNT;i++)
		{
			// A missing key or one that passes VerifyInt is read; a key that fails verification is
			// reset to 0. A missing key reads as 0, so nothing loads.
			if(PlayerPrefs.HasKey("SA_equipmentType_"+i) == false || PlayerPrefsElite.VerifyInt("SA_equipmentType_"+i,0) == true)
			{
				int id = PlayerPrefs.GetInt("SA_equipmentType_"+i, 0);
				
				// isNewItem false means the restored item is neither saved again nor flags a
				// rebuild; no bonus is applied here.
				if(id > 0)
                    LoadEquipmentByID(id, false);
			}
			else
				PlayerPrefsElite.SetInt("SA_equipmentType_"+i ,0 , 0);
		}
		
		// Indexes itemIsAlreadySet by element position, so elements must line up with slot
		// numbers.
		for(int i=0;i<equipmentElements.Length;i++)
		{
			if(itemIsAlreadySet[i] == false)
				equipmentElements[i].DisableArmor();
		}
	}
    
    public void AddEquipmentBonuses()
    {        
		for(int i=0;i<currentEquipment.Length;i++)
		{
			if(currentEquipment[i] != null)
				currentEquipment[i].AddItemBonus();
		}
    }
    
    /// <summary>
    /// Takes each bonus off before clearing the slot and writing 0 to its saved key; visuals and
    /// itemIsAlreadySet are left as they are.
    /// </summary>
    public void ResetAllEquipment()
    {        
		for(int i=0;i<ITEM_TYPE_COUNT;i++)
		{
			if(currentEquipment[i] != null)
            {
                currentEquipment[i].RemoveItemBonus();
                
                currentEquipment[i] = null;
                PlayerPrefsElite.SetInt("SA_equipmentType_"+i, 0, 0);
            }
		}
    }
    
    public void LoadEquipmentByID(int eqID, bool isNewItem)
    {
        int eqTypeNumber;
        
        switch(eqID)
        {
            case HEALTH_ARMOR_LEVEL_1:
                /*********************************************/
                /******************** ARMOR *******************/
                eqTypeNumber = 0;
                
                // The level-1 item replaces only an empty slot or a level below 1, so loading the
                // same id twice does nothing the second time.
                if(currentEquipment[eqTypeNumber] == null || currentEquipment[eqTypeNumber].eqLevel < 1)
                {
                    // The old bonus comes off first so health_Max changes don't stack across
                    // replacements.
                    if(currentEquipment[eqTypeNumber] != null)
                        currentEquipment[eqTypeNumber].RemoveItemBonus();
                    
                    currentEquipment[eqTypeNumber] = new Equipment_HealthArmor(this, Type_equipment.ARMOR, eqID, HEALTH_ARMOR_LEVEL_1, 0.1f);
                    
                    if(isNewItem)
                    {
                        currentEquipment[eqTypeNumber].SaveEquipmentElement();
						shouldRebuildEqWindow = true;
                    }
                    
                    // itemIsAlreadySet makes EnableArmor run once per slot.
                    if(itemIsAlreadySet[eqTypeNumber] == false)
                    {
                        itemIsAlreadySet[eqTypeNumber] = true;
                        equipmentElements[eqTypeNumber].EnableArmor();
                    }
                }
                /*********************************************/
                break;
        }
    }
}
