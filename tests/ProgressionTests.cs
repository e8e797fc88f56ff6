// Progression jobs (J16-J18): experience, skill tree, equipment and inventory.
using UnityEngine;
using Xunit;

public class ProgressionTests : GameTest {
	const int LEVEL = 6;	// a plain level (no tutorial, intro or extra hint); its maxExperience is 405

	[Fact]
	public void J16_Experience() {
		Player player = StartPlaying(LEVEL);
		LevelManager level = player.levelManager;
		PlayerInterface ui = player.playerInterface;
		level.GainExperience(300, true);
		level.GainExperience(300, true);
		Assert.Equal(405, level.currentExperience);
		Assert.True(ui.experienceGainMessage_Object.activeSelf);
		Assert.Equal("300", ui.experienceGainMessage_Text.text);
		Assert.Equal(player.transform.position, ui._tExperienceGainMessage_Parent.position);

		level.EndLevel();
		Run(8f);
		// 405 passes the table's 100, 200 and 400, not 700: three level-ups, three points.
		Assert.Equal(3, player.playerExperience.currentLevel);
		Assert.Equal(3, player.playerExperience.skillPoints_left);
		Assert.Equal(405, PlayerPrefs.GetInt("SA_player_experience"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_player_experience", 0));
		NoScriptErrors();

		// The next run reads them back at the level's start.
		player = StartPlaying(LEVEL);
		Assert.Equal(405, player.playerExperience.experience_Current);
		Assert.Equal(3, player.playerExperience.skillPoints_left);
		NoScriptErrors();
	}

	// A value changed behind PlayerPrefsElite's back, or more points spent than levels earned, sends the game back to the menu
	// twice; the third time wipes the progress.
	[Fact]
	public void J16_TamperedProgress_MenuTwiceThenReset() {
		Boot();
		Run(4f);
		PlayerPrefs.SetInt("SA_player_experience", 30000);
		for (int i = 1; i <= 2; i++) {
			StartFromMenu();
			Assert.Equal(Scenes.MENU, Application.loadedLevel);
			Assert.Equal(i, PlayerPrefs.GetInt("SA_verifyAntyCheat_Try"));
		}
		StartFromMenu();
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_verifyAntyCheat_Try"));
		Assert.Equal(0, PlayerPrefs.GetInt("SA_player_experience"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_player_experience", 0));

		PlayerPrefsElite.SetInt("SA_player_skilltree_0", 1, 0);	// a signed point, but no level earned
		StartFromMenu();
		Assert.Equal(Scenes.MENU, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_verifyAntyCheat_Try"));
		// The game goes on with the destroyed player after setAntyCheat and logs the null reference, as it would in Unity.
	}

	[Fact]
	public void J17_SkillTree() {
		Player player = StartPlaying(LEVEL);
		player.playerExperience.AddExperience(player.playerExperience.playerLevel_experience[33]);	// level 33: 11 points for each tree
		PlayerMenu menu = player.playerMenu;
		PlayerStats stats = player.playerStats;
		menu.OpenWindow_Skills();
		Assert.EndsWith("33", menu.skills_leftPoints_text.text);

		// One point in combat: only its first node applies, +5 % damage.
		menu.OpenWindow_SkillTreeWithReload(0);
		player.AddPointToSkillTree(0);
		Assert.Equal((20 + 33 + 1) * 0.5f * 1.05f, stats.attack_power.min, 3);
		Assert.Equal("1", menu.menuSkillTree[0].skillsTreeInside_Value.text);
		Assert.True(menu.menuSkillTree[0].skills[0].activeImage.activeSelf);
		Assert.False(menu.menuSkillTree[0].skills[1].activeImage.activeSelf);

		// Eleven presses a tree: the combat tree's last one finds it full.
		for (int t = 0; t < 3; t++) {
			menu.OpenWindow_SkillTreeWithReload(t);
			for (int i = 0; i < PlayerExperience.MAX_TREE_SKILLPOINTS; i++) player.AddPointToSkillTree(t);
			Assert.Equal(11, player.playerExperience.skillTrees_points[t]);
			Assert.False(menu.menuSkillTree[t].skillTree_addButtons.activeSelf);
		}
		Assert.Equal(0, player.playerExperience.skillPoints_left);

		// Every base stat is 20 + 33 + 11 = 64.
		Assert.Equal(32f * 1.15f, stats.attack_power.min, 3);
		Assert.Equal((1.75f - 0.0075f * 64) * 0.85f, stats.attack_speed.min, 3);
		Assert.Equal((1 + 64 * 0.002f) * 1.1f, stats.defense_DurationMultiplier, 3);
		Assert.Equal(0.095f, stats.specialAttack_Chance, 3);
		Assert.Equal(0.15f, stats.revenge_Chance, 3);
		Assert.Equal((1.2f + 0.0015f * 64 + 0.001f * 64) * 1.1f, stats.attack_duration.min, 3);
		Assert.Equal(4.5f, stats.attack_assassinationMultiplier, 3);
		Assert.Equal(2.3f, stats.movementSpeed, 3);
		Assert.Equal(3, stats.dagger_Max);
		Assert.Equal(50 + 64 * 2.5f + 40, stats.health_Max, 3);
		Assert.Equal(30 + 64f + 25, stats.stamina_Max, 3);
		Assert.Equal(20f, stats.armor_Max, 3);
		Assert.Equal(new[] { typeof(SpecialSkill_Enrage), typeof(SpecialSkill_Terror) }, stats.specialSkills.ConvertAll(s => s.GetType()).ToArray());
		Assert.Equal(4f, SpecialSkill.TERROR_DURATION);
		Assert.Equal(150f, stats.buff_Max);
		Assert.True(stats.shadowStrikeUnlocked);
		Assert.NotNull(player.playerActions.playerShadowPrefab.GetComponent<ShadowPlayer>());
		Assert.NotNull(player.playerActions.shadowEffectPrefab.GetComponent<ParticleSystem>());
		NoScriptErrors();
	}

	[Fact]
	public void J18_EquipmentAndInventory() {
		// Level 5's hammer attacked and killed by a blow (J32 plays his fight): his armour drops where he falls, rises, flies to the
		// hero and is worn.
		Player player = StartPlaying(5);
		float health = player.playerStats.health_Max;
		Boss_05_hammer hammer = GameObject.Find("hammer").GetComponent<Boss_05_hammer>();
		Vector3 drop = hammer.enemyTransform.position;
		hammer.UseAttack();
		player.currentAttackGame.hitEnemy(0, 1000f, false);
		GameObject armor = Object.FindObjectOfType<EquipmentItem_Prefab>().gameObject;
		Run(1f);
		Assert.True(armor.transform.position.y > drop.y);
		Run(1.5f);
		Assert.True(armor.transform.position.z < drop.z);
		Assert.True(armor.transform.localScale.x < 1f);
		Run(1.5f);
		Assert.False(armor);
		Assert.Equal(health * 1.1f, player.playerStats.health_Max, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_equipmentType_0"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_equipmentType_0", 0));
		Assert.True(player.playerMenu.windowInventory.activeSelf);

		InventoryContainer inventory = player.levelManager.inventory;
		inventory.OpenSubWindow(0);
		Run(0.1f);
		Assert.Equal(1, inventory.equipmentSlots[0].childCount);
		Assert.Equal("eq_1(Clone)", inventory.equipmentSlots[0].GetChild(0).name);
		Assert.Equal("+10% HP", inventory.equipmentTexts[0].text);
		Assert.Equal("", inventory.equipmentTexts[1].text);
		NoScriptErrors();

		// A restart: the menu character wears it, and so does the hero.
		Boot();
		Run(4f);
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		Assert.True(menu.mainCharacterElements[0].elements[0].activeSelf);
		Assert.IsType<Equipment_HealthArmor>(menu.player.playerEquipment.currentEquipment[0]);
		Assert.True(menu.player.playerEquipment.equipmentElements[0].elements[0].activeSelf);
		NoScriptErrors();
	}

	// The menu's start of the last chosen level, as its button does.
	static void StartFromMenu() {
		MainMenu menu = Object.FindObjectOfType<MainMenu>();
		menu.levelToLoad = LEVEL;
		menu.StartLevel();
		Run(4f);
	}
}
