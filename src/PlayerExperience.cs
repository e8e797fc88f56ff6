/*
 * Tracks a player's total experience, the level derived from it and the skill points spent across
 * three skill trees, storing each value under PlayerPrefs keys. The constructor builds the
 * experience table and writes zeroed progress on first run. Loading happens in
 * VerifyAndGetPlayerExperience, which reads the stored values, derives the level and unspent
 * points, and calls player.setAntyCheat when a stored value fails verification or more points are
 * spent than earned. AddExperience and addSkillPoint_toTree update the in-memory state, save it
 * through PlayerPrefsElite and ask player.playerStats to recalculate.
 */
using UnityEngine;

public class PlayerExperience{
	[HideInInspector]
	public const int SKILLTREE_ID_COMBAT   	   = 0;
	[HideInInspector]
	public const int SKILLTREE_ID_ASSASSINATIONS = 1;
	[HideInInspector]
	public const int SKILLTREE_ID_ENDURANCE    = 2;
	
	[HideInInspector]
	public const int MAX_TREE_SKILLPOINTS = 11;

	
	protected Player player;
	
	/// <summary>
	/// The index is the level and the value is the minimum total experience for that level;
	/// CreateStaticLevelCap fills it.
	/// </summary>
	[HideInInspector]
	public int[] playerLevel_experience;
	

	[HideInInspector]
	public int experience_Current;
	[HideInInspector]
	public float experience_Percent;
	[HideInInspector]
	public int currentLevel;
	[HideInInspector]
	public int skillPoints_left;
	
	[HideInInspector]
	public int[] skillTrees_points;
						
	public PlayerExperience(Player player){
		this.player = player;
		
		skillTrees_points = new int[3];

		CreateStaticLevelCap();

		// Zeroes stored progress only on first run; existing progress is left for
		// VerifyAndGetPlayerExperience to load.
		if(!PlayerPrefs.HasKey("SA_player_experience"))
			ResetCharacterProgress();
	}
	
	public void VerifyAndGetPlayerExperience(){
		bool correctData = true;
		
		// A missing key is read as zero; a present key must pass PlayerPrefsElite.VerifyInt, or
		// its value is not loaded.
		if(!PlayerPrefs.HasKey("SA_player_experience") || PlayerPrefsElite.VerifyInt("SA_player_experience", 0)){
			experience_Current = PlayerPrefs.GetInt("SA_player_experience", 0);
			currentLevel = getLevel(experience_Current);
		}else{
			player.setAntyCheat();
			correctData = false;
		}
		
		int usedPointsSkillTree = 0;
		for(int i=0;i<skillTrees_points.Length; ++i){
			if(!PlayerPrefs.HasKey("SA_player_skilltree_"+i) || PlayerPrefsElite.VerifyInt("SA_player_skilltree_"+i, 0)){
				skillTrees_points[i] = PlayerPrefs.GetInt("SA_player_skilltree_"+i, 0);
				usedPointsSkillTree += skillTrees_points[i];
			}else{
				player.setAntyCheat();
				correctData = false;
			}
		}
		
		// Each level earns one point, so level 5 with 2, 1 and 0 points spent leaves 2; a negative
		// result means the stored trees exceed the earned level.
		skillPoints_left = currentLevel - usedPointsSkillTree;
		if(skillPoints_left < 0){
			player.setAntyCheat();
			correctData = false;
		}
		
		// The anti-cheat attempt counter is reset only when every check passed.
		if(correctData)
			PlayerPrefs.SetInt("SA_verifyAntyCheat_Try", 0);
	}
	
	protected void CreateStaticLevelCap(){
		playerLevel_experience = new int[34];
		playerLevel_experience[0] = 0;
		playerLevel_experience[1] = 100;
		playerLevel_experience[2] = 200;
		playerLevel_experience[3] = 400;
		playerLevel_experience[4] = 700;
		playerLevel_experience[5] = 1000;
		playerLevel_experience[6] = 1400;
		playerLevel_experience[7] = 1800;
		playerLevel_experience[8] = 2200;
		playerLevel_experience[9] = 2700	;
		playerLevel_experience[10] = 3200	;
		playerLevel_experience[11] = 3800	;
		playerLevel_experience[12] = 4400	;
		playerLevel_experience[13] = 5100	;
		playerLevel_experience[14] = 5800	;
		playerLevel_experience[15] = 6600	;
		playerLevel_experience[16] = 7400	;
		playerLevel_experience[17] = 8300	;
		playerLevel_experience[18] =	9200;
		playerLevel_experience[19] =	10200;
		playerLevel_experience[20] =	11200;
		playerLevel_experience[21] =	12300;
		playerLevel_experience[22] =	13500;
		playerLevel_experience[23] =	14800;
		playerLevel_experience[24] =	16200;
		playerLevel_experience[25] =	17700;
		playerLevel_experience[26] =	19300;
		playerLevel_experience[27] =	21000;
		playerLevel_experience[28] =	22800;
		playerLevel_experience[29] =	24700;
		playerLevel_experience[30] =	26700;
		playerLevel_experience[31] =	28900;
		playerLevel_experience[32] =	31300;
		playerLevel_experience[33] =	33900;
	}
	
	public void ResetCharacterProgress(){
		PlayerPrefsElite.SetInt("SA_player_experience", 0, 0);
		PlayerPrefsElite.SetInt("SA_player_skilltree_"+SKILLTREE_ID_COMBAT, 0, 0);
		PlayerPrefsElite.SetInt("SA_player_skilltree_"+SKILLTREE_ID_ASSASSINATIONS, 0, 0);
		PlayerPrefsElite.SetInt("SA_player_skilltree_"+SKILLTREE_ID_ENDURANCE, 0, 0);
		
		for(int i=1; i< 9; i++){
			PlayerPrefsElite.SetInt("SA_levelLastExp_"+i, 0, 0);
			PlayerPrefsElite.SetInt("SA_levelLastAdExp_"+i, 0, 0);
		}
	}
	
	
	public void AddExperience(int additionalExperience){		
		experience_Current += additionalExperience;
		
		int levelNew = getLevel(experience_Current);
		// One gain can span several levels, and each level adds one skill point.
		int levelsGained = levelNew - currentLevel;
		currentLevel = levelNew;
		
		if(levelsGained > 0){
			skillPoints_left += levelsGained;
			player.playerStats.RecalculateStats(false);
		}
		
		PlayerPrefsElite.SetInt("SA_player_experience", experience_Current, 0);
	}
	
	public int getLevel(int experience){
		// Scans upward from currentLevel for the first threshold above the experience. With
		// currentLevel 0 and 250 experience, index 3 (400) is the first match, so level 2 is
		// returned with a percent of (250-200)/(400-200) = 0.25.
		for(int i=currentLevel; i<playerLevel_experience.Length; i++){
			if(playerLevel_experience[i] > experience){
				// The percent is computed from the experience_Current field, not from the
				// parameter.
				experience_Percent = (float)(experience_Current - playerLevel_experience[i-1]) / (playerLevel_experience[i] - playerLevel_experience[i-1]);
				return i-1;
			}
		}
		
		// At 33900 or more, the top level 33 is returned with the percent set to full.
		experience_Percent = 1;
		return playerLevel_experience.Length -1 ;
	}
	
	public void addSkillPoint_toTree(int treeID){
		// Reloads the stored values first, so the point check uses verified data.
		VerifyAndGetPlayerExperience();
		
		// treeID must be 0 to 2 to index the array.
		if(skillPoints_left > 0 && skillTrees_points[treeID] < MAX_TREE_SKILLPOINTS ){
			skillTrees_points[treeID]++;
			PlayerPrefsElite.SetInt("SA_player_skilltree_"+treeID, skillTrees_points[treeID], 0);
			
			skillPoints_left--;
			player.playerStats.RecalculateStats(false);
		}
	}
		
}
