/*
 * Holds the player's derived combat stats and the current and maximum health, stamina, armor, buff
 * and dagger pools, keeping the interface bars in step with them. RecalculateStats derives the
 * values from level and skill-tree points, then lets each tree's SkillFunctions change them
 * through RestoreSkillsInfo, then adds equipment bonuses; that order matters because skills scale
 * the base values. SaveStats and LoadStats move pools and maxima through ES2 tags. The change
 * methods clamp each pool, recompute its percent, update its bar and send health or stamina
 * percent to fatigue when it is the lower. onUpdate regenerates stamina, armor and buff.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PlayerStats
{
	
	// Constants
	protected const float BASE_PLAYER_MOVEMENT_SPEED = 2f;
	/// <summary>
	/// Armor regained per second in onUpdate; 10 armor takes 100 s to refill.
	/// </summary>
	protected const float ARMOR_RECOVERY_PER_SECOND = 0.1f;
	/// <summary>
	/// Buff regained per second; a full MAX_BUFF_POWER of 150 refills from zero in 75 s.
	/// </summary>
	protected const float BUFF_RECOVERY_PER_SECOND = 2f;
	
	[HideInInspector]
	public const float MAX_BUFF_POWER = 150f;
	[HideInInspector]
	public const float SPECIAL_ATTACK_MODIFIER = 1.75f;

    [HideInInspector]
    public Player player;

	// Base Stats
	[HideInInspector] 
	public int strength;
	[HideInInspector] 
	public int dexterity;
	[HideInInspector] 
	public int endurance;
	
	/** Life, Stamina, Armor **/
	[HideInInspector]
	public float health_Max;
	[HideInInspector] 
	public float health_Current;
	/// <summary>
	/// Each percent field is Current/Max in 0..1 and is written straight into the matching bar's
	/// fillAmount.
	/// </summary>
	[HideInInspector] 
	public float health_percent;
	
	[HideInInspector] 
	public float stamina_Max;
	[HideInInspector] 
	public float stamina_Current;
	[HideInInspector] 
	public float stamina_percent;
	
	[HideInInspector] 
	public float armor_Max;
	[HideInInspector] 
	public float armor_Current;
	[HideInInspector] 
	public float armor_percent;
	
	[HideInInspector] 
	public bool shadowStrikeUnlocked;
	
	[HideInInspector] 
	public float buff_Max;
	[HideInInspector] 
	public float buff_Current;
	[HideInInspector] 
	public float buff_percent;
	

	/** Defenses **/
	[HideInInspector]
	public float defense_DurationMultiplier;
	
	[HideInInspector] 
	public float revenge_Chance; // Chance to generate an attack after a block
	
	[HideInInspector] 
	public float stamina_recoveryPerSecond;
	[HideInInspector] 
	public float stamina_perRun;
	[HideInInspector] 
	public float stamina_perAttack;
	[HideInInspector] 
	public float stamina_perDefense;
	[HideInInspector]
	public float stamina_perJump;
	[HideInInspector]
	public float stamina_perThrow;
	
	
	/** Attack **/
	[HideInInspector] 
	public RandomFloatValue attack_power;
	[HideInInspector] 
	public RandomFloatValue attack_speed;
	[HideInInspector] 
	public RandomFloatValue attack_duration;
	[HideInInspector] 
	public float attack_assassinationMultiplier; // Attack assassination damage = attack slash * this value (3.0)
	[HideInInspector] 
	public float attack_revengeMultiplier; // Attack revenge damage = attack slash * this value (0.5)
	[HideInInspector]  
	public float specialAttack_Chance;
	[HideInInspector] 
	public RandomFloatValue dagger_power;
	[HideInInspector] 
	public int dagger_Max;
	[HideInInspector] 
	public int dagger_Current;
	[HideInInspector] 
	public float movementSpeed;
	
	// All special skill models
	public GameObject[] specialSkillPrefabs;
	public GameObject[] specialSkillCounters;
	
	[HideInInspector] 
	public List<SpecialSkill> specialSkills = new List<SpecialSkill>(); // List of all special skills
		
	[HideInInspector]
	public bool isDead;
	[HideInInspector] // Skills Tree functions
	public SkillFunctions[][] menuSkillTree_Functions;

	[HideInInspector]
	public bool getHurtInLevel;
	
	public void Prepare(Player player)
	{
		this.player = player;
	}
	
	// Initial setup
	public void RecalculateStats(bool isRecalculateOnStart)
	{
		// ---------------------------------------------------
		// Calculate all stats!
		// ---------------------------------------------------
		
		// Base stats
		strength = 20 + player.playerExperience.currentLevel + player.playerExperience.skillTrees_points[PlayerExperience.SKILLTREE_ID_COMBAT];
		// Each base stat is 20 plus the level plus the points in its tree; for example, level 4
		// with 3 assassination points gives dexterity 27.
		dexterity = 20 + player.playerExperience.currentLevel + player.playerExperience.skillTrees_points[PlayerExperience.SKILLTREE_ID_ASSASSINATIONS];
		endurance = 20 + player.playerExperience.currentLevel + player.playerExperience.skillTrees_points[PlayerExperience.SKILLTREE_ID_ENDURANCE];
		
		
		// From base stats, calculate mana, stamina, armor, attack, attack speed and so on		    
	    health_Max = 50 + endurance * 2.5f;
        // With endurance 27 and dexterity 25, health is 117.5 and stamina is 30 + 13.5 + 12.5 =
        // 56.
        stamina_Max = 30 + endurance * 0.5f + dexterity * 0.5f;
        
        attack_power.min = strength * 0.5f;
		attack_power.max = strength * 0.5f + dexterity * 0.25f;
		
		// Higher dexterity lowers both bounds; dexterity 25 gives 1.5625 to 2.5625.
		attack_speed.min = 1.75f - (0.0075f * dexterity);
		attack_speed.max = 2.75f - (0.0075f * dexterity);
		
		attack_duration.min = 1.2f + (0.0015f * dexterity) + (0.001f * strength);	
		attack_duration.max = 1.45f + (0.0035f * dexterity) + (0.0015f * strength);	
		
		attack_assassinationMultiplier = 3; 
		attack_revengeMultiplier = 0.5f; 
		specialAttack_Chance = 0.045f; 
		movementSpeed = BASE_PLAYER_MOVEMENT_SPEED; 
		
		dagger_power.min = strength * 1 + dexterity * 2;	
		dagger_power.max = strength * 1 + dexterity * 4;
		
		defense_DurationMultiplier = 1 + dexterity * 0.002f;
		
		// Values that skills can raise are reset to their unskilled base here, so repeated
		// recalculation starts from the same point.
		revenge_Chance = 0f;
		armor_Max = 0;
		buff_Max = 0;
		
		shadowStrikeUnlocked = false;
		
		dagger_Max = 1;
		
		// Add all bonus by skills
		RestoreSkillsInfo(true);
		
		// Now add item bonus here!
		player.playerEquipment.AddEquipmentBonuses();
		
        // On start the pools are refilled to the new maxima; otherwise the current values stay and
        // only the percents are rebuilt.
        if(isRecalculateOnStart)
        {
            getHurtInLevel = false;
            
            health_Current = health_Max;
            stamina_Current = stamina_Max;
            armor_Current = armor_Max;
            buff_Current = buff_Max;
            
            health_percent = 1.0f;
            stamina_percent = 1.0f;
            
            if (armor_Max > 0)
                armor_percent = 1.0f;
            else
                armor_percent = 0f;
            
            if (buff_Max > 0)
                buff_percent = 1.0f;
            else
                buff_percent = 0f;
            
            if (dagger_Current < dagger_Max)
            {
                // Daggers are stepped one at a time so each status bar is toggled along with the
                // count.
                while (dagger_Current < dagger_Max)
                    AddDagger();
            }
            else if (dagger_Current > dagger_Max)
            {
                while (dagger_Current > dagger_Max)
                    RemoveDagger();
            }
        }
        else // Used when the player cheat by suspending the game
        {
            getHurtInLevel = false;
            // A pool below full after resuming marks the player as hurt in this level.
            health_percent = health_Current / health_Max;
            
            if(health_percent < 1f)
                getHurtInLevel = true;
            
            stamina_percent = stamina_Current / stamina_Max;
            
            if (armor_Max > 0)
            {
                armor_percent = armor_Current / armor_Max;
                if(armor_percent < 1f)
                    getHurtInLevel = true;
            }
            else
            {
                armor_percent = 0f;
            }
            
            if (buff_Max > 0)
                buff_percent = buff_Current / buff_Max;
            else
                buff_percent = 0f;
        }
        
        // Other stuff
        stamina_recoveryPerSecond = 2.5f; // Recover stamina on screen
        // Costs are stored as negative amounts.
        stamina_perRun = -2;
        stamina_perAttack = -8;
        stamina_perDefense = -2;
        
        stamina_perJump = -20;
        stamina_perThrow = -10;
		
		// The controller speed takes the final value after skills and equipment.
		player.playerActions.playerController.speed = movementSpeed;
        
		
		// Update screen
		player.playerInterface.healthBar.fillAmount = health_percent;
		player.playerInterface.staminaBar.fillAmount = stamina_percent;
		player.playerInterface.armorBar.fillAmount = armor_percent;
		player.playerInterface.buffBar.fillAmount = buff_percent;
	}
	
	// Load all passive skills
	public void RestoreSkillsInfo(bool useFullRestore)
	{
		specialSkills.Clear();
		
		// Within each tree, functions are tried in order and the first that reports too few points
		// ends that tree. Later skills therefore need the earlier ones, and each function receives
		// the tree's total points.
		for(int i = 0; i < menuSkillTree_Functions.Length; i++)
		{
			for(int a = 0; a < menuSkillTree_Functions[i].Length; a++)
			{
				// Several skill functions multiply stats on every call, so this pass must follow a
				// fresh reset of the base values.
				if(!menuSkillTree_Functions[i][a].UseSkillFunction(player.playerExperience.skillTrees_points[i], useFullRestore))
					break; // Get out if the player haven't invested sufficient skill points in this skill
			}
		}
	}
	
	// Restore all stats (used when the player enters/exits the store)
	public void RestoreStats()
	{
		// Refills every pool. Daggers are only added here, never removed.
		health_Current = health_Max;
		stamina_Current = stamina_Max;
		
		armor_Current = armor_Max;
		buff_Current = buff_Max;
		
		health_percent = 1.0f;
		stamina_percent = 1.0f;
		
		if (armor_Max > 0)
			armor_percent = 1.0f;
		else
			armor_percent = 0f;
		
		if (buff_Max > 0)
			buff_percent = 1.0f;
		else
			buff_percent = 0f;
		
		while (dagger_Current < dagger_Max)
			AddDagger();
		
		// Update screen
		player.playerInterface.healthBar.fillAmount = health_percent;
		player.playerInterface.staminaBar.fillAmount = stamina_percent;
		player.playerInterface.armorBar.fillAmount = armor_percent;
		player.playerInterface.buffBar.fillAmount = buff_percent;
		
		player.playerActions.playerController.speed = movementSpeed;
		
		// Fatigue returns to 1 to match full health and stamina.
		player.playerActions.ChangeFatigue(1f);
	}
	
	public void SaveStats(ES2Writer writer)
	{
		// These tag names are the ones LoadStats reads, so changing one stops existing saves from
		// loading that value.
		writer.Write(health_Current, "player_health");
		writer.Write(stamina_Current, "player_stamina");
		writer.Write(armor_Current, "player_armor");
		writer.Write(buff_Current, "player_buff");
		writer.Write(dagger_Current, "player_dagger");
		
		writer.Write(health_Max, "player_healthMax");
		writer.Write(stamina_Max, "player_staminaMax");
		writer.Write(armor_Max, "player_armorMax");
		writer.Write(buff_Max, "player_buffMax");
		writer.Write(dagger_Max, "player_daggerMax");
		writer.Write(movementSpeed, "player_movementSpeed");
	}
	
	public void LoadStats(ES2Reader reader)
	{
		health_Max = reader.Read<float>("player_healthMax");
		health_Current = reader.Read<float>("player_health");
		
		stamina_Max = reader.Read<float>("player_staminaMax");
		stamina_Current = reader.Read<float>("player_stamina");
		
		armor_Max = reader.Read<float>("player_armorMax");
		armor_Current = reader.Read<float>("player_armor");
		
		// Buff tags may be absent from a save; buff then loads as 0.
		if(reader.TagExists("player_buffMax"))
			buff_Max = reader.Read<float>("player_buffMax");
		else
			buff_Max = 0;
		
		if(reader.TagExists("player_buff"))
			buff_Current = reader.Read<float>("player_buff");
		else
			buff_Current = 0;
		
		// Calculate percents for bars
		health_percent = health_Current / health_Max;
		stamina_percent = stamina_Current / stamina_Max;
		
		
		if (armor_Max > 0)
			armor_percent = armor_Current / armor_Max;
		else
			armor_percent = 0f;
		
		if (buff_Max > 0)
			buff_percent = buff_Current / buff_Max;
		else
			buff_percent = 0f;
		
		dagger_Max = reader.Read<int>("player_daggerMax");
		
		// The saved count is clamped to the saved maximum, then stepped so the status bars match;
		// for example, 3 saved with a maximum of 2 ends at 2.
		int savedDagger = reader.Read<int>("player_dagger");
		
		if (savedDagger > dagger_Max)
			savedDagger = dagger_Max;
			
		if (dagger_Current < savedDagger)
		{
			while (dagger_Current < savedDagger)
				AddDagger();
		}
		else if(dagger_Current > savedDagger)
		{
			while (dagger_Current > savedDagger)
				RemoveDagger();
		}
		
		// Update screen
		player.playerInterface.healthBar.fillAmount = health_percent;
		player.playerInterface.staminaBar.fillAmount = stamina_percent;
		player.playerInterface.armorBar.fillAmount = armor_percent;
		player.playerInterface.buffBar.fillAmount = buff_percent;
		
		movementSpeed = reader.Read<float>("player_movementSpeed");
		
		player.playerActions.playerController.speed = movementSpeed;
		
		// Fatigue follows the lower of the two percents.
		if(health_percent < stamina_percent)
			player.playerActions.ChangeFatigue(health_percent);
		else
			player.playerActions.ChangeFatigue(stamina_percent);
	}
	
    /// <summary>
    /// Runs each frame; stamina regains 2.5 per second and the change methods cap it at the
    /// maximum.
    /// </summary>
    public void onUpdate()
    {
        // Recover stamina over time
        if (stamina_Current < stamina_Max)
            changeStamina(Time.deltaTime * stamina_recoveryPerSecond);

        // Recover armor over time
        if (armor_Current < armor_Max)
            changeArmor(Time.deltaTime * ARMOR_RECOVERY_PER_SECOND);

        // Recover buff over time
        if (buff_Current < buff_Max)
            changeBuff(Time.deltaTime * BUFF_RECOVERY_PER_SECOND);
    }
    
    public string getCharacterName()
    {
        // An empty or missing stored name falls back to the translated default.
        string characterName = PlayerPrefs.GetString("SA_CharacterName", string.Empty);
        
        if(characterName == string.Empty)
            characterName = player.translator.menuWords[34]; // No Name
        
        return characterName;
    }
    
    public void setCharacterName(string newName)
    {
        PlayerPrefs.SetString("SA_CharacterName", newName);
    }
	
	// --- ALL ACTION FUNCTIONS ---
	
	// Hurt the player with a damage value, taking account of armor
     public void MakeDamage(float damage)
     {
         // The hit indicator is shown on every damage call.
         if (!player.playerInterface.getHit_GO.activeSelf)
             player.playerInterface.getHit_GO.SetActive(true);

		float blockValue = 0;
		// Armor absorbs damage first, and any negative remainder returned by changeArmor goes to
		// health. For example, 5 armor and 12 damage leave armor at 0 and take 7 health.
		if(player.playerStats.armor_Current > 0)
		{
	         blockValue = player.playerStats.changeArmor(-damage);
	         if (blockValue < 0)
	             player.playerStats.changeHealth(blockValue);
		}
		else
		{
			 player.playerStats.changeHealth(-damage);
		}            

		getHurtInLevel = true;
     }
	 
	 // When his armor bar reaches 0, any value above although this method means damage in the player's health
	protected float changeArmor(float deltaValue)
	{
		float currentValue = armor_Current + deltaValue;
		// Stays 0 unless the delta drives armor below zero, in which case it holds the negative
		// remainder; any gain above the maximum is discarded.
		float returnValue = 0;

		if (currentValue > armor_Max)
		{
			armor_Current = armor_Max;
		}
		else if (currentValue < 0)
		{
			returnValue = currentValue;
			armor_Current = 0;
		}
		else
		{
			armor_Current = currentValue;
		}

		if (armor_Max > 0)
			armor_percent = armor_Current / armor_Max;
		else
			armor_percent = 0f;
		
		player.playerInterface.armorBar.fillAmount = armor_percent;
		return returnValue;
	}

	public void AddMaxArmor(float extraArmor)
	{
		// Raising current and maximum together makes the added armor usable at once.
		armor_Max += extraArmor;
		armor_Current += extraArmor;
		
		if (armor_Max > 0)
			armor_percent = armor_Current / armor_Max;
		else
			armor_percent = 0f;
		
		player.playerInterface.armorBar.fillAmount = armor_percent;
	}
	
	
	public void changeBuff(float deltaValue)
	{
		// Clamped to 0..buff_Max.
		buff_Current = buff_Current + deltaValue;
		
		if (buff_Current > buff_Max)
			buff_Current = buff_Max;
		else if(buff_Current < 0f)
			buff_Current = 0f;
			
		if (buff_Max > 0)
			buff_percent = buff_Current / buff_Max;
		else
			buff_percent = 0f;
		
		player.playerInterface.buffBar.fillAmount = buff_percent;
	}


	// Change the player's health. DeltaValue can be negative (damage) or positive (healing spells or skills)
	protected void changeHealth(float deltaValue)
	{
		// At zero or below, health is clamped to 0 and player.Death is called; the bar and fatigue
		// still update afterwards.
		health_Current = health_Current + deltaValue;
		
		if (health_Current > health_Max)
		{
			health_Current = health_Max;
		}
		else if (health_Current <= 0)
		{
			health_Current = 0f;
			player.Death();
		}
		
		health_percent = health_Current / health_Max;
		player.playerInterface.healthBar.fillAmount = health_percent;
		
		if(health_percent < stamina_percent)
			player.playerActions.ChangeFatigue(health_percent);
	}
	
	
	public bool changeStamina(float deltaValue)
	{
		// A cost larger than the current stamina is refused: stamina is left unchanged and false
		// is returned. For example, 5 stamina with a cost of 8 stays at 5.
		float currentValue = stamina_Current + deltaValue;
		bool haveEnoughStamina = true;
		
		if (currentValue > stamina_Max)
		{
			stamina_Current = stamina_Max;
		}
		else if(currentValue < 0)
		{
			haveEnoughStamina = false; 
		}
		else
		{
			stamina_Current = currentValue;
		}
		
		// stamina_percent is used as multiplier of player speed
		stamina_percent = stamina_Current / stamina_Max;
		
		player.playerInterface.staminaBar.fillAmount = stamina_percent;
		
		if(stamina_percent < health_percent)
			player.playerActions.ChangeFatigue(stamina_percent);

		return haveEnoughStamina;
	}

	public void AddMaxStamina(float extraStamina)
	{
		// Current rises with the maximum, so the gain is usable immediately.
		stamina_Max += extraStamina;
		stamina_Current += extraStamina;
		
		if (stamina_Max > 0)
			stamina_percent = stamina_Current / stamina_Max;
		else
			stamina_percent = 0f;
		
		player.playerInterface.staminaBar.fillAmount = stamina_percent;
		
		if(stamina_percent < health_percent)
			player.playerActions.ChangeFatigue(stamina_percent);
	}

	/** DAGGERS ***/
	public void AddDagger()
	{
		// Bar i shows whether dagger i+1 is held: adding lights the bar at the current count and
		// then increments, removing decrements and then hides that bar.
		if (dagger_Current < dagger_Max)
        {
            player.playerInterface.daggerStatusBars[dagger_Current].SetActive(true);
			dagger_Current++;
        }
	}

	public void RemoveDagger()
	{
		if (dagger_Current > 0)
		{
			dagger_Current--;
            player.playerInterface.daggerStatusBars[dagger_Current].SetActive(false);
		}
	}
	
	public void onDeath()
	{
		if(!isDead)
			isDead = true;
	}
	
	public void onRevive()
	{
		isDead = false;
	}
}
