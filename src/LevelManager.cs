/*
 * Runs one level. In Awake it finds the player, checks chapter access, builds the quest and
 * inventory windows from prefabs and restores a matching save. In Start it hands itself to the
 * player, reads the per-level experience records and picks a random level bonus. Update drives an
 * autosave timer. SaveLevel writes the level, experience, active sector indices, the player and
 * every SaveElement to one of two files, and LoadLevel reads them back before Start. Two seconds
 * after Start the sectors are trimmed to the saved ones, or to sector 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class LevelManager : MonoBehaviour {
	
	[HideInInspector]
	public const int SAVETYPE_CHECKPOINT = 0;
	[HideInInspector]
	public const int SAVETYPE_AUTOSAVE = 1;
	/// <summary>
	/// Seconds between autosaves. Update counts timeToSaveLeft down from this, and SaveLevel resets
	/// it.
	/// </summary>
	protected const float MAX_TIME_TO_SAVE = 300;
	[HideInInspector]
	public const float TIME_TO_SAVE_IN_MENU = 60;

	/// <summary>
	/// Values of currentLevelBonus_Type. StartFunc draws one at random, and knife is drawn only
	/// while dagger_Max is below 3.
	/// </summary>
	[HideInInspector]
	public const int BONUS_LEVEL_ARMOR = 0;
	[HideInInspector]
	public const int BONUS_LEVEL_STAMINA = 1;
	[HideInInspector]
	public const int BONUS_LEVEL_KNIFE = 2;

	/// <summary>
	/// Set by LoadLevel when the save belongs to this level. StartFunc then skips the bonus offer.
	/// </summary>
	[HideInInspector]
	public bool usedSavePoint;
	protected float timeToSaveLeft;
	[HideInInspector]
	public float timeToSaveInMenu;
	
	[HideInInspector]
	public const float ADVERTISEMENTS_EXPERIENCE_BONUS = 0.25f;

	[HideInInspector]
	public const int MIN_LEVEL_ID = 1;
	[HideInInspector]
	public const int MAX_LEVEL_COUNT = 8;
	[HideInInspector]
	public const int LOADING_LEVEL_OFFSET = 2;
	[HideInInspector]
	public const int LOADING_SCENE_ID = 1;
	[HideInInspector]
	public const int CHAPTER0_LEVEL_MIN = 1;
	[HideInInspector]
	public const int CHAPTER1_LEVEL_MIN = 4;

	[HideInInspector]
	public Player player;
	[HideInInspector]
	public Tutorial tutorial;
	public int levelID;
	public int chapterID;

	public bool extraLightsActive;

	/// <summary>
	/// Real-time start of the level, read by the level 6 time check. It is kept in PlayerPrefs so a
	/// pass through the loading scene keeps the first start.
	/// </summary>
	protected float levelStartedTime;

	//0 - armor; 1 - stamina; 2 - knife
	[HideInInspector]
	public int currentLevelBonus_Type;
	[HideInInspector]
	public bool currentLevelBonus_isActive;

	public GameObject[] levelSectors;
	public EnemiesContainer enemiesContainer;
	
	public int currentExperience;
	[HideInInspector]
	public int currentAdsExperience;
	[HideInInspector]
	public int adsExperience_toAdd;
	[HideInInspector]
	public int lastExperience;
	[HideInInspector]
	public int lastAdsExperience;
	public int maxExperience;

	public GameObject objectivesWindow;
	[HideInInspector]
	public ObjectivesContainer objectives;

	public GameObject inventoryWindow;
	[HideInInspector]
	public InventoryContainer inventory;

	/// <summary>
	/// Indices of sectors to keep active. LoadLevel fills it from the save, and SaveLevel fills it
	/// from the sectors active at save time.
	/// </summary>
	protected List<int> sectorToLeaveClear = new List<int>();
	
	[HideInInspector]
	public bool isShowingQuest;
	
	//level settings
	[HideInInspector]
	public int currentExpDaggers;
	/// <summary>
	/// Counted once in AwakeFunc from the objects tagged ExperienceDagger that exist at that
	/// moment.
	/// </summary>
	[HideInInspector]
	public int maxExpDaggers;
	public Color lightningColor;
	
	void Awake()
	{
		AwakeFunc();
	}
	/// <summary>
	/// Shared Awake body, also called by subclasses that declare their own Awake. Everything here,
	/// LoadLevel included, completes in Awake, so usedSavePoint, currentExperience and
	/// sectorToLeaveClear are set before StartFunc reads them.
	/// </summary>
	protected void AwakeFunc()
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		// Chapters above 0 need a pack flag. The level continues only when
		// SA_boughtPacks_<chapterID> exists, passes PlayerPrefsElite.VerifyInt and is nonzero. A
		// missing key, a zero value or a failed check unpauses the player if needed and loads
		// scene 0.
		if(chapterID > 0)
		{
			if(!PlayerPrefs.HasKey("SA_boughtPacks_"+chapterID) || PlayerPrefsElite.VerifyInt("SA_boughtPacks_"+chapterID,0))
			{
				if(PlayerPrefs.GetInt("SA_boughtPacks_"+chapterID,0) == 0)
				{
					if(player.isPaused) player.PauseMenu_Button(false);
					StartCoroutine( player.LoadLevel(0));
				}
			}
			else
			{
				if(player.isPaused) player.PauseMenu_Button(false);
				StartCoroutine( player.LoadLevel(0));
			}
		}

		PlayerPrefs.SetInt("SA_LastMiniGame_Randomized",-1);
		PlayerPrefsElite.SetInt("SA_level_saved",levelID,0);

		maxExpDaggers = GameObject.FindGameObjectsWithTag("ExperienceDagger").Length;

		currentExperience = 0;
		timeToSaveLeft = MAX_TIME_TO_SAVE;
		timeToSaveInMenu = 0;

		player.playerMenu.QuestWindow_Clear();
		player.playerMenu.InventoryWindow_Clear();
		if(objectivesWindow)
		{
			GameObject newQuestsWindow = Instantiate(objectivesWindow,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			objectives = newQuestsWindow.GetComponent<ObjectivesContainer>();
			player.playerMenu.QuestWindow_BuildLevel(newQuestsWindow);
			newQuestsWindow = null;
			objectives.onAwake(this);
		}

		if(inventoryWindow)
		{
			GameObject newInventoryWindow = Instantiate(inventoryWindow,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			inventory = newInventoryWindow.GetComponent<InventoryContainer>();
			player.playerMenu.InventoryWindow_BuildLevel(newInventoryWindow);
			newInventoryWindow = null;
			inventory.onAwake(this);
		}

		// currentExperience was reset above, and LoadLevel overwrites it only when the save's
		// levelID matches.
		LoadLevel();

		player.playerActions.ResetCameraOffset();
		player.playerActions.UpdateCameraPosition(false);
		player.lightNormal.GetComponent<Light>().color = lightningColor;
	}
	//If we didnt used the loading Scene
	public virtual void OnAwakeLevelWithoutLoadingState()
	{
		// Stored through PlayerPrefsElite so OnAwakeLevelWithLoadingState can pick up the same
		// start after the loading scene.
		levelStartedTime = Time.realtimeSinceStartup;
		PlayerPrefsElite.SetFloat("SA_LevelStartTime",levelStartedTime,0);
		StartCoroutine(ShowQuestMessage());
	}
	//If we used the Loading Scene
	public virtual void OnAwakeLevelWithLoadingState()
	{
		// Reuses the stored start only when the key exists and verifies. Otherwise the clock
		// starts now and is stored.
		if(PlayerPrefs.HasKey("SA_LevelStartTime") && PlayerPrefsElite.VerifyFloat("SA_LevelStartTime",0))
		{
			levelStartedTime = PlayerPrefs.GetFloat("SA_LevelStartTime",Time.realtimeSinceStartup);
		}
		else
		{
			levelStartedTime = Time.realtimeSinceStartup;
			PlayerPrefsElite.SetFloat("SA_LevelStartTime",levelStartedTime,0);
		}
		
		StartCoroutine(ShowQuestMessage());
	}
	/// <summary>
	/// Waits one second, then polls every second until player.CanMakeAction(false) allows the next
	/// quest to be shown. isShowingQuest makes a second call during the wait end at once, so only
	/// one quest is shown per wait.
	/// </summary>
	public IEnumerator ShowQuestMessage()
	{
		if(!isShowingQuest)
		{
			isShowingQuest = true;
			yield return new WaitForSeconds(1);
			while(!player.CanMakeAction(false))
			{
				yield return new WaitForSeconds(1);
			}
			objectives.ShowNextQuest();
			isShowingQuest = false;
		}
	}
	void Start()
	{
		StartFunc();
	}
	void Update () 
	{
		LevelManager_UpdateFunc();
	}
	protected void LevelManager_UpdateFunc()
	{
		// timeToSaveInMenu only counts up here. AwakeFunc sets it to 0.
		timeToSaveLeft	-= Time.deltaTime;
		timeToSaveInMenu += Time.deltaTime;

		// When the timer runs out while player.actualMiniGame and player.currentAttackGame are
		// both set, the save is put off by 30 seconds (300 / 10) and retried. Otherwise SaveLevel
		// writes an autosave and resets the timer to 300.
		if(timeToSaveLeft <= 0)
		{
			if(player.actualMiniGame && player.currentAttackGame)
			{
				timeToSaveLeft = LevelManager.MAX_TIME_TO_SAVE/10;
			}
			else
			{
				SaveLevel(false);
			}
		}
	}

	/// <summary>
	/// Shared Start body. The player receives this manager and loads translations before the bonus
	/// texts below read player.translator.
	/// </summary>
	protected void StartFunc()
	{
		player.OnAwakeLevel(this);
		player.translator.LoadLevelTranslations();
		
		// Per-level records of experience already credited. Missing keys are created at 0. A key
		// that fails PlayerPrefsElite.VerifyInt calls player.setAntyCheat and leaves
		// lastExperience and lastAdsExperience unread. Otherwise both records are read.
		if(!PlayerPrefs.HasKey("SA_levelLastExp_"+levelID) || !PlayerPrefs.HasKey("SA_levelLastAdExp_"+levelID))
		{
			AddKeyToDictionary();
		}
		else if(PlayerPrefs.HasKey("SA_levelLastExp_"+levelID) && !PlayerPrefsElite.VerifyInt("SA_levelLastExp_"+levelID,0))
		{
			player.setAntyCheat();
		}
		else if(PlayerPrefs.HasKey("SA_levelLastAdExp_"+levelID) && !PlayerPrefsElite.VerifyInt("SA_levelLastAdExp_"+levelID,0))
		{
			player.setAntyCheat();
		}
		else
		{
			lastExperience = PlayerPrefs.GetInt("SA_levelLastExp_"+levelID,0);
			lastAdsExperience = PlayerPrefs.GetInt("SA_levelLastAdExp_"+levelID,0);
			PlayerPrefs.SetInt("SA_verifyAntyCheat_Try",0);
		}

		// Random.Range with ints excludes the upper bound, so this picks armor, stamina or knife.
		// Once dagger_Max has reached 3, only armor or stamina can be picked.
		if(player.playerStats.dagger_Max < 3)
		{
			currentLevelBonus_Type = Random.Range(0,3);
		}
		else
		{
			currentLevelBonus_Type = Random.Range(0,2);
		}
		
		// No bonus is offered on level 1 or after a save was restored.
		if(levelID > 1 && !usedSavePoint)
		{
			StartCoroutine( StartShowAddBonusInfo());
		}

		if(levelSectors.Length > 1)
		{
			StartCoroutine( ClearLevelSector());
		}

	}

	/// <summary>
	/// With no saved sector list, only sector 0 stays active and the enemies container keeps
	/// sub-level 0. Otherwise every sector whose index is not in sectorToLeaveClear is hidden and
	/// the container receives the list. For example, a saved list {0, 2} with four sectors hides
	/// sectors 1 and 3.
	/// </summary>
	protected IEnumerator ClearLevelSector()
	{
		yield return new WaitForSeconds(2);
		if(sectorToLeaveClear.Count == 0)
		{
			for (int i = 1; i < levelSectors.Length; ++i) {
				levelSectors[i].SetActive(false);
			}
			enemiesContainer.LeaveOneSubLevel(0);
		}
		else
		{
			for (int i = 0; i < levelSectors.Length; ++i) {
				if(!sectorToLeaveClear.Contains(i))
				{
					levelSectors[i].SetActive(false);
				}
			}
			enemiesContainer.LeaveOneSubLevel(sectorToLeaveClear);
		}
	}
	/// <summary>
	/// Hides the sectors that SaveLevel switched on for writing, except the recorded ones. It does
	/// nothing when the list is empty.
	/// </summary>
	protected void ClearLevelSector_Immediate()
	{
		if(sectorToLeaveClear.Count > 0)
		{
			for (int i = 0; i < levelSectors.Length; ++i) {
				if(!sectorToLeaveClear.Contains(i))
				{
					levelSectors[i].SetActive(false);
				}
			}
			enemiesContainer.LeaveOneSubLevel(sectorToLeaveClear);
		}
	}
	/// <summary>
	/// Activates every sector and every enemy sub-level so SaveLevel's FindObjectsOfType call also
	/// reaches objects in hidden sectors.
	/// </summary>
	protected void TurnOnAllSectors()
	{
		for (int i = 0; i < levelSectors.Length; ++i) {
			levelSectors[i].SetActive(true);
		}
		enemiesContainer.TurnOnAllSubLevels();
	}

	/// <summary>
	/// Waits one frame, then offers the bonus only if the player is not loading a level.
	/// </summary>
	protected IEnumerator StartShowAddBonusInfo()
	{
		yield return null;
		if(!player.levelIsLoading) ShowAddBonusInfo();
	}

	/// <summary>
	/// All three offers share title menuWords[61] and differ only in body text and in the sprite,
	/// which is indexed by bonus type. The first callback is player.playerAds.AddLevelBonus_OK and
	/// the second is ResumeGame_withExtraFunc, which subclasses can override.
	/// </summary>
	public void ShowAddBonusInfo()
	{
		switch(currentLevelBonus_Type)
		{
		case BONUS_LEVEL_ARMOR:
			player.playerMenu.OpenQuestionImageWindow(player.translator.menuWords[61],player.translator.menuWords[62],player.playerAds.AddLevelBonus_OK,ResumeGame_withExtraFunc,player.playerAds.bonusLevelSprites[currentLevelBonus_Type]);
			break;
		case BONUS_LEVEL_STAMINA:
			player.playerMenu.OpenQuestionImageWindow(player.translator.menuWords[61],player.translator.menuWords[64],player.playerAds.AddLevelBonus_OK,ResumeGame_withExtraFunc,player.playerAds.bonusLevelSprites[currentLevelBonus_Type]);
			break;
		case BONUS_LEVEL_KNIFE:
			player.playerMenu.OpenQuestionImageWindow(player.translator.menuWords[61],player.translator.menuWords[63],player.playerAds.AddLevelBonus_OK,ResumeGame_withExtraFunc,player.playerAds.bonusLevelSprites[currentLevelBonus_Type]);
			break;
		}
	}

	/// <summary>
	/// currentLevelBonus_isActive grants the bonus at most once per level: +10 max armor, +25 max
	/// stamina, or one more dagger slot plus a dagger while dagger_Max is under 3. The game resumes
	/// whether or not anything was granted.
	/// </summary>
	public void AddBonusToLevel()
	{
		if(!currentLevelBonus_isActive)
		{
			currentLevelBonus_isActive = true;
			switch(currentLevelBonus_Type)
			{
			case BONUS_LEVEL_ARMOR:
				player.playerStats.AddMaxArmor(10);
				break;
			case BONUS_LEVEL_STAMINA:
				player.playerStats.AddMaxStamina(25);
				break;
			case BONUS_LEVEL_KNIFE:
				if(player.playerStats.dagger_Max < 3)
				{
					player.playerStats.dagger_Max ++;
					player.playerStats.AddDagger();
				}
				break;
			}
		}
		ResumeGame_withExtraFunc();
	}

	/// <summary>
	/// Creates both experience records for this level at 0.
	/// </summary>
	protected void AddKeyToDictionary()
	{
		lastExperience = 0;
		lastAdsExperience = 0;
		PlayerPrefsElite.SetInt("SA_levelLastExp_"+levelID,0,0);
		PlayerPrefsElite.SetInt("SA_levelLastAdExp_"+levelID,0,0);
	}

	/// <summary>
	/// Experience is capped at maxExperience, but the popup shows the amount passed in. For
	/// example, with 5 points left below the cap, a gain of 20 adds 5 and shows 20.
	/// </summary>
	public void GainExperience(int experience,bool showAnimation)
	{
		currentExperience += experience;
		if(currentExperience > maxExperience) currentExperience = maxExperience;
		if(showAnimation)
		{
			player.playerInterface._tExperienceGainMessage_Parent.position = player.playerActions.playerTransform.position;

			player.playerInterface.experienceGainMessage_Object.SetActive(true);
			player.playerInterface.experienceGainMessage_Text.text = experience.ToString();
		}
	}
	/// <summary>
	/// Credits only the experience above the best already recorded for this level, then records the
	/// new total. For example, lastExperience 100 and currentExperience 130 add 30 and store 130,
	/// while a run ending at 90 adds nothing and leaves 100 stored.
	/// </summary>
	public void SaveExperienceToPlayer_EndLevel()
	{
		int experienceGain = currentExperience - lastExperience;//SECURITY
		if(experienceGain > 0)
		{
			//dodwanie doświadczenia do gracza 
			player.playerExperience.AddExperience(experienceGain);
			//zapisanie że na tym poziomie zostałe to doświadczenie (SECURITY)
			PlayerPrefsElite.SetInt("SA_levelLastExp_"+levelID,currentExperience,0);
		}
		currentExperience = 0;
		player.isTutorialEnabled = false;
	}
	/// <summary>
	/// Credits adsExperience_toAdd when currentAdsExperience is positive and records
	/// currentAdsExperience for the level. Both counters are cleared either way.
	/// </summary>
	public void SaveAdsExperienceToPlayer()
	{
		if(currentAdsExperience >0)
		{
			//dodwanie doświadczenia do gracza 
			player.playerExperience.AddExperience(adsExperience_toAdd);
			//zapisanie że na tym poziomie zostałe to doświadczenie (SECURITY)
			PlayerPrefsElite.SetInt("SA_levelLastAdExp_"+levelID,currentAdsExperience,0);
		}
		currentAdsExperience = 0;
		adsExperience_toAdd = 0;
		player.isTutorialEnabled = false;
	}

	/// <summary>
	/// Marks an objective done only once, so repeat calls do nothing. An end objective ends the
	/// level one second later through Invoke, which finds EndLevel by name. Otherwise the level
	/// ends when every objective's doneObject is active, and only that path deletes both save files
	/// first.
	/// </summary>
	public void doneObjective(int objectiveID)
	{
		if(!objectives.objectives[objectiveID].isDone)
		{
			objectives.objectives[objectiveID].SetDone();
			if(objectives.objectives[objectiveID].isEndObjective)
			{
				Invoke("EndLevel",1.0f);
			}
			else
			{
				bool allDone = true;
				for(int i=0;i<objectives.objectives.Length;i++)
				{
					if(!objectives.objectives[i].doneObject.activeSelf)
					{
						allDone = false;
						break;
					}
				}
				if(allDone)
				{
					LevelManager.DeleteSave(true);
					Invoke("EndLevel",1.0f);
				}
			}
		}
	}

	public void EndLevel()
	{
		player.playerMenu.OpenWindow_LevelDone();
	}
	
	/// <summary>
	/// The base level allows no extra action. LevelManager_level2 returns true while the mouse is
	/// over its tip area.
	/// </summary>
	public virtual bool ExtraCanMakeAction()
	{
		return false;
	}
	
	public virtual void OnEnemyDestroy(bool useFullScript)
	{
		
	}
	
	public virtual void OnLevelDestroy()
	{
		if(tutorial !=null)
		{
			player.playerMenu.SkipTutorial_Func();
		}
	}
	
	public virtual void ShowExtraInterface()
	{
		
	}
	
	public virtual void HideExtraInterface()
	{
		
	}

	/// <summary>
	/// Called after the bonus dialog: it resumes the game and calls player.onChangeResolution.
	/// </summary>
	public virtual void ResumeGame_withExtraFunc()
	{
		player.playerMenu.ResumeGame();
		player.onChangeResolution();
	}

	public virtual void TranslateExtraInterface()
	{
		
	}

	/// <summary>
	/// Levels 1 to 3 feed three achievements that span those levels, and level 6 feeds a time
	/// limit. In the first branch, levelID - 1 indexes a three-slot array, so levelID must be at
	/// least 1.
	/// </summary>
	public virtual void FindDoneLevelAchievements()
	{
		if(levelID <=3)
		{
			//FIREWORKS
			if(!player.playerAchievements.LookIfDone(PlayerAchievements.AID_0_PREDATOR))
			{
				// Counts only when no ActiveObject_enemy remains in the scene.
				ActiveObject_enemy[] allEnemies = GameObject.FindObjectsOfType<ActiveObject_enemy>();
				if(allEnemies.Length == 0)
				{
					// The stored value is a bitmask of levels 1 to 3 cleared this way, one bit
					// levelID - 1 for each level. It is decoded from the highest bit down; for
					// example, 5 gives bits 2 and 0, meaning levels 3 and 1. A key that fails
					// verification skips the check.
					if(!PlayerPrefs.HasKey("SA_AchievementStore_"+0) || PlayerPrefsElite.VerifyInt("SA_AchievementStore_"+0,0))
					{
						int newFireworksLevel = PlayerPrefs.GetInt("SA_AchievementStore_"+0,0);
						
						bool [] fireworkLevels = new bool[3];
						for(int i=2;i>=0;i--)
						{
							int powOfi = (int)Mathf.Pow(2,i);
							if(newFireworksLevel >= powOfi)
							{
								fireworkLevels[i] = true;
								newFireworksLevel -= powOfi;
							}
							else
							{
								fireworkLevels[i] = false;
							}
						}
						// Decoding drained newFireworksLevel to 0. So it is rebuilt from the flags
						// when this level is new and re-read from PlayerPrefs otherwise.
						// Continuing the example, finishing level 2 gives 1 + 2 + 4 = 7, meaning
						// all three levels, and the achievement unlocks.
						if(!fireworkLevels[levelID-1])
						{
							fireworkLevels[levelID-1] = true;
							newFireworksLevel = 0;
							for(int i=0;i<3;i++)
							{
								if(fireworkLevels[i])
								{
									newFireworksLevel += (int)Mathf.Pow(2,i);
								}
							}
						
							PlayerPrefsElite.SetInt("SA_AchievementStore_"+0,newFireworksLevel,0);
						}
						else
						{
							newFireworksLevel = PlayerPrefs.GetInt("SA_AchievementStore_"+0,0);
						}
						if(newFireworksLevel >= 7)
						{
							player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_0_PREDATOR);
						}
					}
				}
			}
			
			//EXPERIENCED
			if(!player.playerAchievements.LookIfDone(PlayerAchievements.AID_3_SHADOW_ASSASSIN))
			{
				// Needs full experience in this run. The other two of levels 1 to 3 need stored
				// experience of at least 130, 285 and 200 for levels 1, 2 and 3 respectively. For
				// example, finishing level 2 at maxExperience needs level 1 at 130 or more and
				// level 3 at 200 or more.
				if(currentExperience >= maxExperience)
				{
					bool levelBeated = true;
					int[] levelExp = new int[4];
					levelExp[1] = 130;
					levelExp[2] = 285;
					levelExp[3] = 200;
					
					for(int i=1;i<=3;i++)
					{
						if(i != levelID)
						{
							if(PlayerPrefs.GetInt("SA_levelLastExp_"+i,0) < levelExp[i])
							{
								levelBeated = false;
								break;
							}
						}
					}
					if(levelBeated)
					{
						player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_3_SHADOW_ASSASSIN);
					}
				}
			}
			
			//UNTOUCHABLE
			if(!player.playerAchievements.LookIfDone(PlayerAchievements.AID_4_MISSION_IMPOSSIBLE))
			{
				// Uses the same bitmask scheme as the enemy check, under SA_AchievementStore_4,
				// and counts levels finished without player.playerStats.getHurtInLevel set.
				if(!player.playerStats.getHurtInLevel)
				{
					if(!PlayerPrefs.HasKey("SA_AchievementStore_"+4) || PlayerPrefsElite.VerifyInt("SA_AchievementStore_"+4,0))
					{
						int newUntouchableLevel = PlayerPrefs.GetInt("SA_AchievementStore_"+4,0);
						
						bool [] untouchableLevels = new bool[3];
						for(int i=2;i>=0;i--)
						{
							int powOfi = (int)Mathf.Pow(2,i);
							if(newUntouchableLevel >= powOfi)
							{
								untouchableLevels[i] = true;
								newUntouchableLevel -= powOfi;
							}
							else
							{
								untouchableLevels[i] = false;
							}
						}
						if(!untouchableLevels[levelID-1])
						{
							untouchableLevels[levelID-1] = true;
							newUntouchableLevel = 0;
							for(int i=0;i<3;i++)
							{
								if(untouchableLevels[i])
								{
									newUntouchableLevel += (int)Mathf.Pow(2,i);
								}
							}
						
							PlayerPrefsElite.SetInt("SA_AchievementStore_"+4,newUntouchableLevel,0);
						}
						else
						{
							newUntouchableLevel = PlayerPrefs.GetInt("SA_AchievementStore_"+4,0);
						}
						
						if(newUntouchableLevel >= 7)
						{
							player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_4_MISSION_IMPOSSIBLE);
						}
					}
				}
			}
		}
		else if(levelID == 6)
		{
			if(!player.playerAchievements.LookIfDone(PlayerAchievements.AID_9_SPEEDY_GONZALES))
			{
				// The limit is 420 s, which is 7 minutes of real time measured from
				// levelStartedTime. A non-positive span, such as a start time stored from an
				// earlier session, does not count.
				float timePassed = Time.realtimeSinceStartup - levelStartedTime;
				if(timePassed > 0 && timePassed <= 420)
				{
					player.playerAchievements.UnlockAchievement(PlayerAchievements.AID_9_SPEEDY_GONZALES);
				}
			}
		}
	}

	/// <summary>
	/// A checkpoint deletes both files first, and an autosave deletes only the old autosave.
	/// SA_SAVETYPE tells LoadLevel which file to read.
	/// </summary>
	public void SaveLevel(bool isCheckpoint)
	{
		timeToSaveLeft = MAX_TIME_TO_SAVE;
		string saveFile;
		if(isCheckpoint)
		{
			DeleteSave(true);
			saveFile = "sa_checkpoint.txt";
			PlayerPrefs.SetInt("SA_SAVETYPE", SAVETYPE_CHECKPOINT);
		}
		else
		{
			DeleteSave(false);
			saveFile = "sa_autosave.txt";
			PlayerPrefs.SetInt("SA_SAVETYPE", SAVETYPE_AUTOSAVE);
		}

		// With no health left nothing is written, although the old file has already been deleted
		// and the timer reset.
		if(player.playerStats.health_Current > 0)
		{
			using (ES2Writer writer = ES2Writer.Create(saveFile))
			{
				writer.Write(levelID, "levelID");
				writer.Write(currentExperience, "currentExperience");


				// Records the active sectors. The tag is omitted when none are active, and
				// ClearLevelSector then keeps only sector 0 after loading.
				sectorToLeaveClear.Clear();
				for(int i =0; i<levelSectors.Length; i++)
				{
					if(levelSectors[i].activeSelf)
					{
						sectorToLeaveClear.Add(i);
					}
				}
				if(sectorToLeaveClear.Count > 0)
				{
					writer.Write(sectorToLeaveClear.ToArray(),"sectorToLeaveClear");
				}

				// Every sector is switched on before the player and the SaveElements write,
				// because FindObjectsOfType returns only active objects.
				// ClearLevelSector_Immediate hides the unrecorded ones again after writer.Save.
				TurnOnAllSectors();

				player.SavePlayer(writer);

				SaveElement[] allSaveElements = GameObject.FindObjectsOfType<SaveElement>();
				for (var i = 0; i < allSaveElements.Length; ++i)
				{
					allSaveElements[i].Save(writer);
				}
				allSaveElements = null;

				writer.Save();

				ClearLevelSector_Immediate();
			}
		}
	}
	/// <summary>
	/// The autosave is read only once, because choosing it resets SA_SAVETYPE to checkpoint, and
	/// unknown types fall back to the checkpoint. The file is applied only when its levelID matches
	/// this level. The reader is disposed in finally even if a read throws.
	/// </summary>
	public void LoadLevel()
	{
		string saveFile = string.Empty;
		switch(PlayerPrefs.GetInt("SA_SAVETYPE", SAVETYPE_CHECKPOINT))
		{
		case SAVETYPE_CHECKPOINT:
			saveFile = "sa_checkpoint.txt";
			break;
		case SAVETYPE_AUTOSAVE:
			saveFile = "sa_autosave.txt";
			PlayerPrefs.SetInt("SA_SAVETYPE", SAVETYPE_CHECKPOINT);
			break;
		default:
			saveFile = "sa_checkpoint.txt";
			break;
		}
		if(ES2.Exists(saveFile))
		{
			ES2Reader reader = ES2Reader.Create(saveFile);
			try
			{
				if(reader.Read<int>("levelID") == levelID)
				{
					usedSavePoint = true;
					currentExperience = reader.Read<int>("currentExperience");

					sectorToLeaveClear.Clear();
					if(reader.TagExists("sectorToLeaveClear"))
					{
						int[] content = reader.ReadArray<int> ("sectorToLeaveClear");
						for(int i=0;i<content.Length;i++)
						{
							sectorToLeaveClear.Add(content[i]);
						}
					}

					SaveElement[] allSaveElements = GameObject.FindObjectsOfType<SaveElement>();
					for (var i = 0; i < allSaveElements.Length; ++i)
					{
						allSaveElements[i].Load(reader);
					}
					allSaveElements = null;

					if(player == null) player =  GameObject.FindObjectOfType<Player>();

					player.LoadPlayer(reader);

					// A restored save skips and destroys any tutorial together with its
					// TutorialLayer object.
					Tutorial tutorialObject = GameObject.FindObjectOfType<Tutorial>();
					if(tutorialObject)
					{
						player.playerMenu.SkipTutorial_Func();
						tutorial = null;
						Destroy(tutorialObject);
						Destroy(GameObject.Find("TutorialLayer"));
					}
				}
			}
			finally
			{
				if (reader != null)
					reader.Dispose();
			}
		}
	}
	/// <summary>
	/// Removes any autosave, and the checkpoint as well when forceAll is set. It then resets
	/// SA_SAVETYPE to checkpoint and SA_level_saved to 0.
	/// </summary>
	public static void DeleteSave(bool forceAll)
	{
		if(forceAll && ES2.Exists("sa_checkpoint.txt") )
		{
			ES2.Delete("sa_checkpoint.txt");
		}  
		if(ES2.Exists("sa_autosave.txt"))
		{
			ES2.Delete("sa_autosave.txt");
		}
		
		PlayerPrefs.SetInt("SA_SAVETYPE", SAVETYPE_CHECKPOINT);
		PlayerPrefsElite.SetInt("SA_level_saved",0,0);
	}

}
