/*
 * Armor that raises maximum health by a fraction of the current maximum, with a removal that
 * undoes that exact raise.
 */
using UnityEngine;

public class Equipment_HealthArmor : EquipmentItem
{
    public float healthPercent;

    public Equipment_HealthArmor(PlayerEquipment pe, Type_equipment eqType,int eqID, int eqLevel, float healthPercent) : base(pe,eqType,eqID,eqLevel)
    {
        this.healthPercent = healthPercent;
    }
    
    public override void AddItemBonus()
    {
        // With health_Max 100 and healthPercent 0.1 the raise is 10, giving 110.
        float addHealth = playerEquipment.player.playerStats.health_Max * healthPercent;
        
        playerEquipment.player.playerStats.health_Max += addHealth;
    }
    
    /// <summary>
    /// Takes back what AddItemBonus added, out of the already raised maximum: 110 with 0.1 gives
    /// 100.
    /// </summary>
    public override void RemoveItemBonus()
    {
        float addHealth = playerEquipment.player.playerStats.health_Max * healthPercent / (1f + healthPercent);
        
        playerEquipment.player.playerStats.health_Max -= addHealth;
    }
}
