/*
 * Drives the in-game pause menu: the main, options, confirmation, info, death and level-done
 * windows, plus the character, quest, inventory and skill-tree panels, all reached through the
 * shared player object. The host calls onAwake first, which hides every window and builds the
 * player's skill functions, then onStart, which fills translated labels and loads the saved
 * volumes. UI buttons call the public methods. Confirmation dialogs are generic: an opener stores
 * OK and BACK delegates in fields, and the window's buttons later invoke them through the use*
 * methods. Settings go to PlayerPrefs, and volume changes are pushed straight to MasterAudio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// Each window field is a scene object toggled with SetActive; opening one window usually means
/// hiding the one that led to it.
/// </summary>
public class PlayerMenu : MonoBehaviour {
	[HideInInspector]
	public const float DEFAULT_SOUND_VOLUME = 0.7f;
	[HideInInspector]
	public const float DEFAULT_MUSIC_VOLUME = 0.3f;
	[HideInInspector]
	public const float MUSIC_VOLUME_MODIFIER = 0.5f;

	public Player player;
	/// <summary>
	/// Top-level windows; turnOffAllWindows hides all of these, so a new one must be added there
	/// too.
	/// </summary>
	public GameObject windowMain, windowOption, windowRestoreOptions, windowQuestion, windowQuestionImage, windowInfo, windowDeath, windowLevelDone, windowAleHistoria;
	//Player windows
	public GameObject windowCharacter, windowQuest, windowInventory, windowSkills;
	/// <summary>
	/// One panel per skill tree, indexed the same way as menuSkillTree and actualSkillTree.
	/// </summary>
	public GameObject[] windowSkillTree;
	/// <summary>
	/// Only element 0 is used here, as the dropdown holding the language list.
	/// </summary>
	public GameObject[] selectLists;
	//Skip tutorial button
	public GameObject skipTutorialButton, skipTutorialButtonImage;
	public Text skipTutorialText;

	public Text resumeText, optionsText, restartText, menuText;
	public Text optionsTitle, languageTitle, currentLanguage, soundTitle, musicTitle, gyroscopeTitle, gyroscopeValue;
	public Image gyroscopeColorButton;
	public Text defaultText, defaultOptionsText_title, defaultOptionsText;
	public Text[] languageListTexts;
	public Slider soundSlider, musicSlider;

	//Question window
	public Text questionTitle, questionText;
	/// <summary>
	/// Callbacks for the question window's buttons; an opener must assign both before the buttons
	/// are pressed, since useQuestion_OK and useQuestion_BACK invoke them unchecked.
	/// </summary>
	protected Func_OK questionFunc_OK, questionFunc_BACK;

	//Question image window
	public Text questionImageTitle, questionImageText;
	public Image questionImage_Sprite;
	protected Func_OK questionImageFunc_OK, questionImageFunc_BACK;

	//Question info window
	public Text infoTitle, infoText;
	/// <summary>
	/// Set only when OpenInfoWindow gets a non-null callback; otherwise the OK button is hidden and
	/// the old value stays.
	/// </summary>
	protected Func_OK infoFunc_OK;
	public GameObject infoButtonOK;

	//Questions strings
	public Text deathTitle, deathText;
	public Text levelDoneTitle;
	public Content_windowLevelDone content_windowLevelDone;

	//Character
	public Text character_Title;
	public Text character_characterName;
	public InputField character_characterInputName;
	public Text character_level;
	public Text character_statsBasic_Title, character_statsStrength_Title, character_statsDexterity_Title, character_statsEndurance_Title, character_statsAdditional_Title, character_statsHealth_Title, character_statsStamina_Title, character_statsDamage_Title, character_statsArmor_Title;
	public Slider experienceSlider;

	//Quest
	public Text quest_Title;
	public Transform _tQuest_Container;

	//Inventory
	public Text inventory_Title;
	public Transform _tInventory_Container;

	//Skills
	public Text skills_Title;
	public Text skillsTree0_Title, skillsTree0_Value;
	public Text skillsTree1_Title, skillsTree1_Value;
	public Text skillsTree2_Title, skillsTree2_Value;
	public Text skills_leftPoints_text;
	/// <summary>
	/// Index of the skill tree panel on screen; set by the OpenWindow_SkillTree methods before
	/// GetSkillTreeValues reads it.
	/// </summary>
	protected int actualSkillTree;
	public MenuSkillTree[] menuSkillTree;

	protected GameObject lastObjectivesWindow, lastInventoryWindow;

	/// <summary>
	/// Creates one SkillFunctions object per skill, taking each skill's point range from its
	/// menuSkillTree entry. The trees hold 6, 8 and 7 skills, so menuSkillTree[0..2].skills must
	/// have at least that many entries. The windows are hidden first so the menu starts closed.
	/// </summary>
	public void onAwake() {
		content_windowLevelDone.onAwake(player, this);

		turnOffAllWindows();

		// Jagged array of three trees; the inner sizes must match the number of constructors
		// called below for each tree.
		player.playerStats.menuSkillTree_Functions = new SkillFunctions[3][];
		player.playerStats.menuSkillTree_Functions[0] = new SkillFunctions[6];
		player.playerStats.menuSkillTree_Functions[0][0] = new SkillFunctions_combat_0(player, menuSkillTree[0].skills[0].pointsValue.min, menuSkillTree[0].skills[0].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[0][1] = new SkillFunctions_combat_1(player, menuSkillTree[0].skills[1].pointsValue.min, menuSkillTree[0].skills[1].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[0][2] = new SkillFunctions_combat_2(player, menuSkillTree[0].skills[2].pointsValue.min, menuSkillTree[0].skills[2].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[0][3] = new SkillFunctions_combat_3(player, menuSkillTree[0].skills[3].pointsValue.min, menuSkillTree[0].skills[3].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[0][4] = new SkillFunctions_combat_4(player, menuSkillTree[0].skills[4].pointsValue.min, menuSkillTree[0].skills[4].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[0][5] = new SkillFunctions_combat_5(player, menuSkillTree[0].skills[5].pointsValue.min, menuSkillTree[0].skills[5].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1] = new SkillFunctions[8];
		player.playerStats.menuSkillTree_Functions[1][0] = new SkillFunctions_assassinations_0(player, menuSkillTree[1].skills[0].pointsValue.min, menuSkillTree[1].skills[0].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][1] = new SkillFunctions_assassinations_1(player, menuSkillTree[1].skills[1].pointsValue.min, menuSkillTree[1].skills[1].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][2] = new SkillFunctions_assassinations_2(player, menuSkillTree[1].skills[2].pointsValue.min, menuSkillTree[1].skills[2].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][3] = new SkillFunctions_assassinations_3(player, menuSkillTree[1].skills[3].pointsValue.min, menuSkillTree[1].skills[3].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][4] = new SkillFunctions_assassinations_4(player, menuSkillTree[1].skills[4].pointsValue.min, menuSkillTree[1].skills[4].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][5] = new SkillFunctions_assassinations_5(player, menuSkillTree[1].skills[5].pointsValue.min, menuSkillTree[1].skills[5].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][6] = new SkillFunctions_assassinations_6(player, menuSkillTree[1].skills[6].pointsValue.min, menuSkillTree[1].skills[6].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[1][7] = new SkillFunctions_assassinations_7(player, menuSkillTree[1].skills[7].pointsValue.min, menuSkillTree[1].skills[7].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2] = new SkillFunctions[7];
		player.playerStats.menuSkillTree_Functions[2][0] = new SkillFunctions_endurance_0(player, menuSkillTree[2].skills[0].pointsValue.min, menuSkillTree[2].skills[0].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][1] = new SkillFunctions_endurance_1(player, menuSkillTree[2].skills[1].pointsValue.min, menuSkillTree[2].skills[1].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][2] = new SkillFunctions_endurance_2(player, menuSkillTree[2].skills[2].pointsValue.min, menuSkillTree[2].skills[2].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][3] = new SkillFunctions_endurance_3(player, menuSkillTree[2].skills[3].pointsValue.min, menuSkillTree[2].skills[3].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][4] = new SkillFunctions_endurance_4(player, menuSkillTree[2].skills[4].pointsValue.min, menuSkillTree[2].skills[4].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][5] = new SkillFunctions_endurance_5(player, menuSkillTree[2].skills[5].pointsValue.min, menuSkillTree[2].skills[5].pointsValue.max);
		player.playerStats.menuSkillTree_Functions[2][6] = new SkillFunctions_endurance_6(player, menuSkillTree[2].skills[6].pointsValue.min, menuSkillTree[2].skills[6].pointsValue.max);
	}

	/// <summary>
	/// Hides every top-level and player window, then saves the displayed character name. Most
	/// openers call this first so that only one window shows at a time.
	/// </summary>
	public void turnOffAllWindows() {
		windowMain.SetActive(false);
		windowOption.SetActive(false);
		windowRestoreOptions.SetActive(false);
		windowQuestion.SetActive(false);
		windowQuestionImage.SetActive(false);
		windowInfo.SetActive(false);
		windowDeath.SetActive(false);
		windowLevelDone.SetActive(false);
		windowAleHistoria.SetActive(false);
		//Player windows
		windowCharacter.SetActive(false);
		windowQuest.SetActive(false);
		windowInventory.SetActive(false);
		windowSkills.SetActive(false);
		for(int i = 0; i < windowSkillTree.Length; i++) {
			windowSkillTree[i].SetActive(false);
		}
		ChangePlayerName();
	}
	/// <summary>
	/// Same as turnOffAllWindows for the player panels only, leaving the main menu and dialogs as
	/// they are; used when switching between player panels while paused.
	/// </summary>
	public void turnOffPlayerWindows() {
		//Player windows
		windowCharacter.SetActive(false);
		windowQuest.SetActive(false);
		windowInventory.SetActive(false);
		windowSkills.SetActive(false);
		for(int i = 0; i < windowSkillTree.Length; i++) {
			windowSkillTree[i].SetActive(false);
		}
		ChangePlayerName();
	}

	/// <summary>
	/// Translation runs before the volume reads; both only set UI and audio state, so they need the
	/// references wired in the scene.
	/// </summary>
	public void onStart() {
		SetTranslation();
		GetSoundValue();
		GetMusicValue();
	}

	/// <summary>
	/// Writes localized text into every static label from fixed indices of the translator's word
	/// tables. SelectLanguage calls it again after a language change so every label refreshes.
	/// </summary>
	protected void SetTranslation() {
		skipTutorialText.text = player.translator.menuWords[42];

		resumeText.text = player.translator.menuWords[12];
		optionsText.text = player.translator.menuWords[2];
		restartText.text = player.translator.menuWords[51];
		menuText.text = player.translator.menuWords[76];

		optionsTitle.text = player.translator.menuWords[2];
		languageTitle.text = player.translator.menuWords[1];
		currentLanguage.text = player.translator.getCurrentLanguageName();
		// languageNames must have at least as many entries as there are language list labels.
		for(int i = 0; i < languageListTexts.Length; i ++) {
			languageListTexts[i].text = player.translator.languageNames[i];
		}
		soundTitle.text = player.translator.menuWords[7];
		musicTitle.text = player.translator.menuWords[8];
		
		gyroscopeTitle.text = player.translator.menuWords[6];
		
		defaultText.text = player.translator.menuWords[9];
		defaultOptionsText_title.text = player.translator.menuWords[10];
		defaultOptionsText.text = player.translator.menuWords[11];
		
		character_Title.text = player.translator.menuWords[22];
		character_statsBasic_Title.text = player.translator.menuWords[35];
		character_statsAdditional_Title.text = player.translator.menuWords[36];
		quest_Title.text = player.translator.menuWords[23];
		inventory_Title.text = player.translator.menuWords[24];
		skills_Title.text = player.translator.menuWords[17];
		skillsTree0_Title.text = player.translator.menuWords[18];
		skillsTree1_Title.text = player.translator.menuWords[19];
		skillsTree2_Title.text = player.translator.menuWords[20];
		// Every tree panel gets the same heading, and each panel's category name matches its
		// button title set just above.
		for(int i = 0; i < menuSkillTree.Length; i ++) {
			menuSkillTree[i].skillTree_title.text = player.translator.menuWords[17];
		}
		menuSkillTree[0].skillTree_categoryName.text = player.translator.menuWords[18];
		menuSkillTree[1].skillTree_categoryName.text = player.translator.menuWords[19];
		menuSkillTree[2].skillTree_categoryName.text = player.translator.menuWords[20];

		deathTitle.text = player.translator.menuWords[44];
		deathText.text = player.translator.menuWords[45];

		levelDoneTitle.text = player.translator.menuWords[46];
		content_windowLevelDone.Translate();

		// The gyroscope state label is also translated text, so it is refreshed here together with
		// the rest.
		GetGyroscopeValue();
	}

	/// <summary>
	/// Loads the saved sound volume, or 0.7 if none is saved, then sets both the slider and the
	/// live master volume so they match.
	/// </summary>
	protected void GetSoundValue() {
		float soundValue = PlayerPrefs.GetFloat("SA_SoundValue", DEFAULT_SOUND_VOLUME);
		soundSlider.value = soundValue;
		MasterAudio.MasterVolumeLevel = soundValue;
	}
	protected void GetMusicValue() {
		// The slider keeps the raw value while playback gets half of it: the default 0.3 gives a
		// playlist volume of 0.15.
		float musicValue = PlayerPrefs.GetFloat("SA_MusicValue", DEFAULT_MUSIC_VOLUME);
		musicSlider.value = musicValue;
		MasterAudio.PlaylistMasterVolume = MUSIC_VOLUME_MODIFIER * musicValue;
	}

	/// <summary>
	/// Refreshes the character panel from the player's current stats each time it opens.
	/// </summary>
	public void GetCharacterValues() {
		character_characterInputName.text = player.playerStats.getCharacterName();
		// The stored level counts from zero, so level 0 shows as "1".
		character_level.text = player.translator.menuWords[25] +  " " + (player.playerExperience.currentLevel + 1);
		experienceSlider.value = player.playerExperience.experience_Percent;

		character_statsStrength_Title.text = player.translator.menuWords[27] + ": " + player.playerStats.strength;
		character_statsDexterity_Title.text = player.translator.menuWords[28] + ": " + player.playerStats.dexterity;

		character_statsEndurance_Title.text = player.translator.menuWords[20] + ": " + player.playerStats.endurance;
		// Casting to int truncates, so 47.8 of 100 health shows as "47/100".
		character_statsHealth_Title.text = player.translator.menuWords[30] + ": " + ((int)player.playerStats.health_Current) + "/" + ((int)player.playerStats.health_Max);
		character_statsStamina_Title.text = player.translator.menuWords[31] + ": " + ((int)player.playerStats.stamina_Current) + "/" + ((int)player.playerStats.stamina_Max);
		
		character_statsDamage_Title.text = player.translator.menuWords[29] + ": " + ((int)player.playerStats.attack_power.min) + "-" + ((int)player.playerStats.attack_power.max);
		character_statsArmor_Title.text = player.translator.menuWords[32] + ": " + ((int)player.playerStats.armor_Current) + "/" + ((int)player.playerStats.armor_Max);
	}

	/// <summary>
	/// Shows the points spent in each of the three trees and the unspent total.
	/// </summary>
	public void GetSkillsValues() {
		skillsTree0_Value.text = player.playerExperience.skillTrees_points[0].ToString();
		skillsTree1_Value.text = player.playerExperience.skillTrees_points[1].ToString();
		skillsTree2_Value.text = player.playerExperience.skillTrees_points[2].ToString();
		GetSkillPointsLeft();
	}

	protected void GetSkillPointsLeft() {
		// The word is joined to the number with no separator, so any spacing has to be part of the
		// translated word.
		skills_leftPoints_text.text = player.translator.menuWords[21] + player.playerExperience.skillPoints_left;
	}

	/// <summary>
	/// Opens the current tree's panel and draws its state from the points spent in that tree. The
	/// number of spent points must not exceed the number of point images.
	/// </summary>
	protected void GetSkillTreeValues() {
		windowSkillTree[actualSkillTree].SetActive(true);
		// The add buttons show only while unspent points remain and this tree is below
		// PlayerExperience.MAX_TREE_SKILLPOINTS.
		if(player.playerExperience.skillPoints_left > 0
		   && player.playerExperience.skillTrees_points[actualSkillTree] < PlayerExperience.MAX_TREE_SKILLPOINTS) {
			menuSkillTree[actualSkillTree].skillTree_addButtons.SetActive(true);
		} else {
			menuSkillTree[actualSkillTree].skillTree_addButtons.SetActive(false);
		}
		int points = player.playerExperience.skillTrees_points[actualSkillTree];
		menuSkillTree[actualSkillTree].skillsTreeInside_Value.text = points.ToString();
		// The first points images turn white and the rest red: with 3 points and 5 images, images
		// 0 to 2 are white and 3 and 4 red.
		for(int i = 0; i < points; i++) {
			menuSkillTree[actualSkillTree].skillPoint_images[i].color = Color.white;
		}
		for(int i = points; i < menuSkillTree[actualSkillTree].skillPoint_images.Length; i++) {
			menuSkillTree[actualSkillTree].skillPoint_images[i].color = Color.red;
		}

		// A skill is unlocked once spent points exceed its minimum. Its description index is
		// points - 1, capped at its max: with 3 points, a skill with min 1 and max 4 shows
		// description 2. A skill with min 3 stays locked at 3 points and shows description 3, its
		// min.
		for(int i = 0; i < menuSkillTree[actualSkillTree].skills.Length; i++) {
			if(points > menuSkillTree[actualSkillTree].skills[i].pointsValue.min) {
				menuSkillTree[actualSkillTree].skills[i].activeImage.SetActive(true);
				int levelDescription = points - 1;
				if(levelDescription > menuSkillTree[actualSkillTree].skills[i].pointsValue.max) {
					levelDescription = menuSkillTree[actualSkillTree].skills[i].pointsValue.max;
				}
				menuSkillTree[actualSkillTree].skills[i].skillDescription.text = player.translator.menuSkillDescriptions[actualSkillTree][levelDescription];
			} else {
				menuSkillTree[actualSkillTree].skills[i].activeImage.SetActive(false);
				menuSkillTree[actualSkillTree].skills[i].skillDescription.text = player.translator.menuSkillDescriptions[actualSkillTree][menuSkillTree[actualSkillTree].skills[i].pointsValue.min];
			}
		}
	}

	/// <summary>
	/// Entered when the pause begins: hides the in-game interface and shows the main menu, with the
	/// skip-tutorial controls only while the tutorial is on.
	/// </summary>
	public void OnStartPause() {
		player.playerInterface.systemInterface.SetActive(false);
		player.playerInterface.turnOffWholeInterface();
		turnOffAllWindows();
		windowMain.SetActive(true);
		if(player.isTutorialEnabled) {
			skipTutorialButton.SetActive(true);
			skipTutorialButtonImage.SetActive(true);
		} else {
			skipTutorialButton.SetActive(false);
			skipTutorialButtonImage.SetActive(false);

		}
		PlayButtonSound();
	}
	/// <summary>
	/// PauseMenu_Button(false) is called only while paused, so pressing resume twice does not
	/// toggle the pause a second time.
	/// </summary>
	public void ResumeGame() {
		PlayButtonSound();
		if(player.isPaused) {
			player.PauseMenu_Button(false);
		}
	}
	/// <summary>
	/// Setting levelDone before resuming also stops OpenWindow_LevelDone from opening the
	/// level-done window again.
	/// </summary>
	public void ResumeGame_AndGoNextLevel() {
		player.levelDone = true;
		ResumeGame();
	}

	/// <summary>
	/// Counterpart of OnStartPause: brings back the in-game interface and closes every menu window.
	/// </summary>
	public void OnResumeGame() {
		player.playerInterface.systemInterface.SetActive(true);
		player.playerInterface.turnOnWholeInterface();
		turnOffAllWindows();
		PlayButtonSound();
	}
	/// <summary>
	/// Opens the shared question window in place of the main menu; OK runs SkipTutorial_Func and
	/// BACK returns to the main menu.
	/// </summary>
	public void SkipTutorial() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Skip Tutorial");
		PlayButtonSound();
		windowMain.SetActive(false);
		
		windowQuestion.SetActive(true);
		questionTitle.text = player.translator.menuWords[42];
		questionText.text = player.translator.menuWords[43];
		questionFunc_OK = SkipTutorial_Func;
		questionFunc_BACK = BackToMainFromQuestion;
	}
	public void SkipTutorial_Func() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Accept Skip Tutorial");
		PlayButtonSound();
		// The tutorial is switched off only if it is running; the interface is restored either
		// way.
		if(player.isTutorialEnabled) {
			player.levelManager.tutorial.SetTutorialOff();
		}
		player.playerInterface.systemInterface.SetActive(true);
		player.playerInterface.turnOnWholeInterface();
		if(player.isPaused) {
			player.PauseMenu_Button(true);
		}
	}

	public void DisableOptionLists() {
		selectLists[0].SetActive(false);
	}

	/// <summary>
	/// The language list is collapsed so the options window always opens with it closed.
	/// </summary>
	public void StartOptions() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Options");
		windowMain.SetActive(false);
		windowOption.SetActive(true);

		DisableOptionLists();

		PlayButtonSound();
	}

	public void OpenLanguageList() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open List", "Open Language List");
		PlayButtonSound();
		// Toggles the list, so the same button both opens and closes it.
		selectLists[0].SetActive(!selectLists[0].activeSelf);
	}

	/// <summary>
	/// Sets the translator's language, relabels the whole menu and closes the list;
	/// RestoreDefaultSettings also calls this with 0.
	/// </summary>
	public void SelectLanguage(int languageID) {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Select language", languageID);
		PlayButtonSound();
		player.translator.SetLanguage(languageID);
		SetTranslation();
		selectLists[0].SetActive(false);
	}

	/// <summary>
	/// Slider handlers change playback volume live but do not save it; BackFromOptions stores the
	/// values.
	/// </summary>
	public void OnChangeSound() {
		MasterAudio.MasterVolumeLevel = soundSlider.value;
	}
	public void OnChangeMusic() {
		// Keeps the same halving as GetMusicValue, so the slider and playback stay in step.
		MasterAudio.PlaylistMasterVolume = MUSIC_VOLUME_MODIFIER * musicSlider.value;
	}

	/// <summary>
	/// Updates only the label and button color from the saved gyroscope flag (1 means on, and also
	/// the default when nothing is saved); it does not touch the sensor itself.
	/// </summary>
	protected void GetGyroscopeValue() {
		int gyroScopeStatus = PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1);

		if(gyroScopeStatus == 1) {
			gyroscopeValue.text = player.translator.systemWords[15];
			gyroscopeColorButton.color = Color.white;
		} else {
			gyroscopeValue.text = player.translator.systemWords[16];
			gyroscopeColorButton.color = Color.red;
		}
	}

	/// <summary>
	/// Flips the saved gyroscope flag, sets Input.gyro.enabled to match and updates the label and
	/// color. The sound is off by default so RestoreDefaultSettings can call it silently.
	/// </summary>
	public void ChangeGyroscope(bool playSoundEffect = false) {
		if(playSoundEffect) PlayButtonSound();

		int gyroScopeStatus = PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1);
		
		if(gyroScopeStatus == 1) {
			Input.gyro.enabled = false;
			PlayerPrefs.SetInt("SA_DefaultGyroscopeStatus", 0);
			gyroscopeValue.text = player.translator.systemWords[16];
			gyroscopeColorButton.color = Color.red;
		} else {
			Input.gyro.enabled = true;
			PlayerPrefs.SetInt("SA_DefaultGyroscopeStatus", 1);
			gyroscopeValue.text = player.translator.systemWords[15];
			gyroscopeColorButton.color = Color.white;
		}
	}

	/// <summary>
	/// Swaps the options window for the restore-defaults confirmation.
	/// </summary>
	public void RestoreDefaultSettings_Start() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Restore Default Options");
		PlayButtonSound();
		windowOption.SetActive(false);

		windowRestoreOptions.SetActive(true);
	}

	/// <summary>
	/// Also serves as the last step of RestoreDefaultSettings, returning to the options window.
	/// </summary>
	public void RestoreDefaultSettings_Cancel() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Cancel Restore Default Options");
		PlayButtonSound();
		windowRestoreOptions.SetActive(false);
		windowOption.SetActive(true);
	}

	/// <summary>
	/// Resets language, volumes and gyroscope to their defaults, saves the volumes, then returns to
	/// the options window.
	/// </summary>
	public void RestoreDefaultSettings() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Accept Restore Default Options");
		PlayButtonSound();

		SelectLanguage(0);

		PlayerPrefs.SetFloat("SA_SoundValue", DEFAULT_SOUND_VOLUME);
		soundSlider.value = DEFAULT_SOUND_VOLUME;
		MasterAudio.MasterVolumeLevel = DEFAULT_SOUND_VOLUME;

		PlayerPrefs.SetFloat("SA_MusicValue", DEFAULT_MUSIC_VOLUME);
		musicSlider.value = DEFAULT_MUSIC_VOLUME;
		MasterAudio.PlaylistMasterVolume = MUSIC_VOLUME_MODIFIER * DEFAULT_MUSIC_VOLUME;
		
		// ChangeGyroscope toggles, so it is called only when the flag is 0; the flag always ends
		// at 1.
		int gyroScopeStatus = PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1);
		if(gyroScopeStatus == 0) {
			ChangeGyroscope();
		}
		RestoreDefaultSettings_Cancel();
	}

	/// <summary>
	/// This is where slider changes made in the options window get saved to PlayerPrefs.
	/// </summary>
	public void BackFromOptions() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Back from Options");
		PlayButtonSound();
		
		PlayerPrefs.SetFloat("SA_SoundValue", soundSlider.value);
		PlayerPrefs.SetFloat("SA_MusicValue", musicSlider.value);
		windowOption.SetActive(false);
		windowMain.SetActive(true);
	}

	/// <summary>
	/// BACK target of the main-menu questions: closes the dialog and shows the main menu again.
	/// </summary>
	protected void BackToMainFromQuestion() {
		PlayButtonSound();
		windowQuestion.SetActive(false);
		windowMain.SetActive(true);
	}

	/// <summary>
	/// Confirmation flow for leaving the application; only the OK delegate quits.
	/// </summary>
	public void QuitGame() {
		PlayButtonSound();
		windowMain.SetActive(false);
		
		windowQuestion.SetActive(true);
		questionTitle.text = player.translator.menuWords[3];
		questionText.text = player.translator.menuWords[15];
		questionFunc_OK = QuitGame_Func;
		questionFunc_BACK = BackToMainFromQuestion;
	}
	protected void QuitGame_Func() {
		PlayButtonSound();
		Application.Quit();
	}

	/// <summary>
	/// Asks before restarting; OK runs RestartLevel_Force, which also deletes the save.
	/// </summary>
	public void RestartLevelFromMenu() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Restart Level");
		PlayButtonSound();
		windowMain.SetActive(false);
		
		windowQuestion.SetActive(true);
		questionTitle.text = player.translator.menuWords[51];
		questionText.text = player.translator.menuWords[52];
		questionFunc_OK = RestartLevel_Force;
		questionFunc_BACK = BackToMainFromQuestion;
	}
	/// <summary>
	/// Same as RestartLevel but deletes the save first, passing true.
	/// </summary>
	protected void RestartLevel_Force() {
		LevelManager.DeleteSave(true);
		
		player.OnEndLevel();
		
		player.PauseMenu_Button(false);
		player.RestartLevel();
	}
	/// <summary>
	/// Ends the level, calls the pause toggle and restarts; the death window reaches this after its
	/// own save handling.
	/// </summary>
	protected void RestartLevel() {
		player.OnEndLevel();

		player.PauseMenu_Button(false);
		player.RestartLevel();
	}

	/// <summary>
	/// Asks before leaving to the main menu; on OK, BackToMainMenu_Func saves the level first.
	/// </summary>
	public void BackToMainMenu() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Back to Main Menu");
		PlayButtonSound();
		windowMain.SetActive(false);
		
		windowQuestion.SetActive(true);
		questionTitle.text = player.translator.menuWords[16];
		questionText.text = player.translator.menuWords[15];
		questionFunc_OK = BackToMainMenu_Func;
		questionFunc_BACK = BackToMainFromQuestion;
	}
	/// <summary>
	/// Saves, ends the level, hides the interface and loads scene 0 in a coroutine, so the load
	/// finishes over later frames.
	/// </summary>
	public void BackToMainMenu_Func() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Click", "Accept Back to Main Menu");
		PlayButtonSound();

		player.levelManager.SaveLevel(false);
		player.OnEndLevel();
		player.PauseMenu_Button(true);
		player.playerInterface.turnOffWholeInterface();
		StartCoroutine(player.LoadLevel(0));
	}

	/// <summary>
	/// Each OpenWindow_ method follows one pattern: if the game is not paused it calls the pause
	/// toggle and hides the main menu, otherwise it closes whatever player panel is open. Then it
	/// shows its own panel and fills it.
	/// </summary>
	public void OpenWindow_Character() {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}
		
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Character");
		windowCharacter.SetActive(true);
		GetCharacterValues();
		PlayButtonSound();
	}
	public void OpenWindow_Quest() {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Quest");
		windowQuest.SetActive(true);
		PlayButtonSound();
	}
	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount does not drop during the loop and
	/// every child is reached.
	/// </summary>
	public void QuestWindow_Clear() {
		for(int i = 0; i < _tQuest_Container.childCount; i++) {
			Destroy(_tQuest_Container.GetChild(i).gameObject);	
		}
	}
	/// <summary>
	/// Moves a built objectives window under the quest container. SetParent keeps the world
	/// position by default, so the local position and scale are reset to place it at the
	/// container's origin at unit size.
	/// </summary>
	public void QuestWindow_BuildLevel(GameObject objectivesWindow) {
		RectTransform objectivesWindow_RectTransform = objectivesWindow.GetComponent<RectTransform>();
		objectivesWindow_RectTransform.SetParent(_tQuest_Container);
		objectivesWindow_RectTransform.localPosition = new Vector3(0, 0, 0);
		objectivesWindow_RectTransform.localScale = new Vector3(1, 1, 1);
		lastObjectivesWindow = objectivesWindow;
	}

	/// <summary>
	/// Same deferred-destroy clearing as QuestWindow_Clear, for the inventory container.
	/// </summary>
	public void InventoryWindow_Clear() {
		for(int i = 0; i < _tInventory_Container.childCount; i++) {
			Destroy(_tInventory_Container.GetChild(i).gameObject);	
		}
	}
	/// <summary>
	/// Same reparenting as QuestWindow_BuildLevel, for the inventory container.
	/// </summary>
	public void InventoryWindow_BuildLevel(GameObject inventoryWindow) {
		RectTransform inventoryWindow_RectTransform = inventoryWindow.GetComponent<RectTransform>();
		inventoryWindow_RectTransform.SetParent(_tInventory_Container);
		inventoryWindow_RectTransform.localPosition = new Vector3(0, 0, 0);
		inventoryWindow_RectTransform.localScale = new Vector3(1, 1, 1);
		lastInventoryWindow = inventoryWindow;
	}
	public void OpenWindow_Inventory() {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Inventory");
		windowInventory.SetActive(true);
		// The level may have no inventory object; the open hook runs only if it exists.
		if(player.levelManager.inventory) player.levelManager.inventory.OnOpenInventory();
		PlayButtonSound();
	}
	public void OpenWindow_Skills() {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Skill");
		windowSkills.SetActive(true);
		GetSkillsValues();
		PlayButtonSound();
	}
	/// <summary>
	/// Same as the version without reload, but also scrolls the tree's view back to the top
	/// (normalized y of 1).
	/// </summary>
	public void OpenWindow_SkillTreeWithReload(int treeID) {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Skill Tree", treeID);
		actualSkillTree = treeID;
		GetSkillTreeValues();
		menuSkillTree[actualSkillTree].skillTree_scrollRects.normalizedPosition = new Vector2(0, 1);
		PlayButtonSound();
	}
	/// <summary>
	/// Keeps the tree's scroll position, so the player stays in place after the panel is redrawn.
	/// </summary>
	public void OpenWindow_SkillTreeWithoutReload(int treeID) {
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Skill Tree", treeID);
		actualSkillTree = treeID;
		GetSkillTreeValues();
		PlayButtonSound();
	}

	/// <summary>
	/// Signature shared by every OK and BACK callback held by the dialog windows.
	/// </summary>
	[HideInInspector]
	public delegate void Func_OK();

	/// <summary>
	/// Bound to the dialog's buttons; each forwards to whatever delegate the last opener stored.
	/// </summary>
	public void useQuestion_OK() {
		questionFunc_OK();
	}
	public void useQuestion_BACK() {
		questionFunc_BACK();
	}

	public void useQuestionImage_OK() {
		questionImageFunc_OK();
	}
	public void useQuestionImage_BACK() {
		questionImageFunc_BACK();
	}

	public void useInfo_OK() {
		infoFunc_OK();
	}

	/// <summary>
	/// Hides the hit overlay first so it does not stay on screen over the death window.
	/// </summary>
	public void OpenWindow_Death() {
		player.playerInterface.getHit_GO.SetActive(false);
		if(!player.isPaused) {
			player.PauseMenu_Button(false);
			windowMain.SetActive(false);
		} else {
			turnOffPlayerWindows();
		}

		if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Death");
		windowDeath.SetActive(true);
	}
	/// <summary>
	/// Stores 0 in the save-type pref and deletes the save with false before restarting; this
	/// differs from RestartLevel_Force, which passes true.
	/// </summary>
	public void windowDeath_OK() {
		PlayerPrefs.SetInt("SA_SAVETYPE", 0);
		LevelManager.DeleteSave(false);
		
		RestartLevel();
	}

	/// <summary>
	/// Runs only while levelDone is false, so the window opens at most once before the level is
	/// marked done. Achievements are checked before the window's content opens, and enemies are
	/// stopped last.
	/// </summary>
	public void OpenWindow_LevelDone() {
		if(!player.levelDone) {
			player.levelManager.FindDoneLevelAchievements();

			// Unlike the other openers, this calls the toggle only when already paused and does
			// not show the main menu.
			if(player.isPaused) {
				player.PauseMenu_Button(false);
				turnOffPlayerWindows();
			}

			if(player.googleAnalytics) player.googleAnalytics.LogEvent("PlayerMenu Buttons", "Open Window", "Level Done", player.levelManager.levelID);
			windowLevelDone.SetActive(true);
			content_windowLevelDone.onOpen();
			
			player.StopEnemies();
		}
	}

	/// <summary>
	/// With unspent skill points the player is first offered the skills window; otherwise play
	/// moves straight to the next level.
	/// </summary>
	public void levelDone_buttonFunc() {
		PlayButtonSound();

		if(player.playerExperience.skillPoints_left > 0) {
			levelDone_goToSkillQuestion();
		} else {
			levelDone_goToNextLevel();
		}
	}
	/// <summary>
	/// Here OK opens the skills window and BACK advances to the next level.
	/// </summary>
	public void levelDone_goToSkillQuestion() {
		windowLevelDone.SetActive(false);
		windowQuestion.SetActive(true);
		questionTitle.text = player.translator.menuWords[49];
		questionText.text = player.translator.menuWords[50];
		questionFunc_OK = OpenWindow_Skills;
		questionFunc_BACK = levelDone_goToNextLevel;
	}
	/// <summary>
	/// The levelIsLoading check keeps repeated presses from starting a second load. Time scale is
	/// set back to 1 before leaving. Level 3 opens its ending book in the scene; level 8 stores 8
	/// in a pref and loads scene 0; any other level loads the next index, so level 5 loads 6.
	/// </summary>
	public void levelDone_goToNextLevel() {
		if(!player.levelIsLoading) {
			Time.timeScale = 1.0f;
			LevelManager.DeleteSave(true);
			switch(player.levelManager.levelID) {
				case 3: {
					// The cast needs level 3's manager to be a LevelManager_level3.
					turnOffAllWindows();
					((LevelManager_level3)player.levelManager).OpenEndingBook();
					break;
				}
				case 8: {
					player.OnEndLevel();
					PlayerPrefs.SetInt("SA_MainBookOpenLevel", 8);
					StartCoroutine(player.LoadLevel(0));
					break;
				}
				default: {
					player.OnEndLevel();
					StartCoroutine(player.LoadLevel(player.levelManager.levelID + 1));
					break;
				}
			}
		}
	}

	/// <summary>
	/// OK goes to the ads component's experience reward; BACK resumes and marks the level done.
	/// </summary>
	public void levelDone_startExtraExperience() {
		OpenQuestionWindow(player.translator.menuWords[65], player.translator.menuWords[66], player.playerAds.AddExperience_OK, ResumeGame_AndGoNextLevel);
	}


	//My functions
	public void PlayButtonSound() {
		// Stops the mixer's playing sounds before the click, so clicks in a row do not overlap.
		MasterAudio.StopMixer();
		MasterAudio.PlaySound("Bow 3");
	}

	/// <summary>
	/// Generic confirmation dialog: pauses if not already paused, hides all windows, then shows the
	/// question with the given text and callbacks.
	/// </summary>
	public void OpenQuestionWindow(string title, string description, Func_OK delegateOK, Func_OK delegateBACK) {
		PlayButtonSound();
		if(!player.isPaused) player.PauseMenu_Button(false);
		turnOffAllWindows();
		windowQuestion.SetActive(true);
		questionTitle.text = title;
		questionText.text = description;
		questionFunc_OK = delegateOK;
		questionFunc_BACK = delegateBACK;
	}
	/// <summary>
	/// Same as OpenQuestionWindow, using the image variant's own delegate fields and showing the
	/// sprite.
	/// </summary>
	public void OpenQuestionImageWindow(string title, string description, Func_OK delegateOK, Func_OK delegateBACK, Sprite sprite) {
		PlayButtonSound();
		if(!player.isPaused) player.PauseMenu_Button(false);
		turnOffAllWindows();
		windowQuestionImage.SetActive(true);
		questionImageTitle.text = title;
		questionImageText.text = description;
		questionImageFunc_OK = delegateOK;
		questionImageFunc_BACK = delegateBACK;

		questionImage_Sprite.sprite = sprite;
	}

	/// <summary>
	/// With a null callback the window has no OK button and only shows text.
	/// </summary>
	public void OpenInfoWindow(string title, string description, Func_OK delegateOK) {
		PlayButtonSound();
		if(!player.isPaused) player.PauseMenu_Button(false);
		turnOffAllWindows();
		windowInfo.SetActive(true);
		infoTitle.text = title;
		infoText.text = description;
		if(delegateOK != null) {
			infoButtonOK.SetActive(true);
			infoFunc_OK = delegateOK;
		} else {
			infoButtonOK.SetActive(false);
		}
		
	}


	/// <summary>
	/// Loads a share image chosen by the current language, writes it as PNG to the app's persistent
	/// data folder, and starts an Android ACTION_SEND intent with translated subject, title and
	/// text through Unity's Java bridge.
	/// </summary>
	public void levelDone_share() {
		Texture2D texturePNG = Resources.Load("ShareTextures/facebookIMG_" + player.translator.actualLanguage, typeof(Texture2D)) as Texture2D;
		byte[] bytes = texturePNG.EncodeToPNG();
		string fullPath = Application.persistentDataPath + "/shareImage.png";
		System.IO.File.WriteAllBytes(fullPath, bytes);

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call("setType", "image/*");
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), player.translator.menuWords[75]);
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), player.translator.menuWords[75]);
		intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), player.translator.menuWords[74]);

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
		AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", fullPath);
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

		// The image is attached as a file URI only if the file exists, so the share can still go
		// ahead with text alone.
		if(fileObject.Call<bool>("exists"))
			intentObject.Call("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

		// The intent is started from Unity's current activity, which hands the share to the
		// system.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
	}

	public void OpenAchievementsWindow() {
		player.playerAchievements.OpenAchievementsWindow();
	}

	/// <summary>
	/// Replaces the info window with the ad window.
	/// </summary>
	public void OpenAleHistoriaReklama() {
		if(player.googleAnalytics) player.googleAnalytics.LogEvent("Advertisement", "Open", "Ale Historia Reklama");
		windowInfo.SetActive(false);
		windowAleHistoria.SetActive(true);
		PlayButtonSound();
	}
	public void OpenAleHistoriaLink() {
		// The level is saved before the link opens, but only if more than 2 seconds have passed
		// since the level loaded.
		if(Time.timeSinceLevelLoad > 2.0f) player.levelManager.SaveLevel(true);
		Application.OpenURL("http://promo-apps.example/magazine/?shadowandroid");
	}
	public void CloseAleHistoriaReklama() {
		// Grants the reward for the last ad type: a level bonus, skipping the current mini-game
		// and resuming, or extra experience. Other types do nothing.
		switch(player.playerAds.lastDrataVelType) {
			case Type_adverisement.LEVEL_BONUS: {
				player.levelManager.AddBonusToLevel();
				break;
			}
			case Type_adverisement.SKIP_GAME: {
				player.actualMiniGame.SkipGame();
				ResumeGame();
				break;
			}
			case Type_adverisement.ADD_EXPERIENCE: {
				player.playerMenu.content_windowLevelDone.AddAdsExperience();
				break;
			}
		}
	}

	/// <summary>
	/// Only a non-empty displayed name is saved, so clearing the text does not erase the stored
	/// name.
	/// </summary>
	public void ChangePlayerName() {
		if(character_characterName.text != string.Empty) {
			PlayerPrefs.SetString("SA_CharacterName", character_characterName.text);
		}
	}
}
