// The player as the menu scene holds it: mainGameObjectsContainer with the tagged Player, its parts, cameras, interface and pause menu.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	// Skill tree rows of Translator.menuSkillDescriptions: each skill's first and last description index (its pointsValue min/max).
	static readonly int[][] SKILL_RANGES = {
		new[] { 0, 2, 3, 4, 5, 6, 7, 7, 8, 8, 9, 10 },
		new[] { 0, 0, 1, 3, 4, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10 },
		new[] { 0, 2, 3, 3, 4, 5, 6, 7, 8, 8, 9, 9, 10, 10 },
	};
	const int ICON_COUNT = 15;	// Translator.buttonWords: one radial icon and hint image per action id
	const int RING_SLOTS = 9;	// centre slot 0 and eight around it (PlayerInterface.Listener_activeButtons)
	const int MAX_DAGGERS = 3;	// dagger_Max tops out at 3 (skills, droppable loot)
	const float HERO_DRAG = 40f;	// a halberd's or hammer's push carries the hero a few metres

	public static Player BuildPlayer() {
		GameObject container = Build.Obj("mainGameObjectsContainer");
		Transform root = container.transform;

		// Enemies' sight line (CanSeePlayer) ignores layers 10 and 12, so the hero's collider sits on 12.
		GameObject hero = Build.Obj("player", root);
		hero.tag = "Player";
		hero.layer = 12;
		Player player = hero.AddComponent<Player>();
		hero.AddComponent<SuperSCR>();	// the developers' screenshot on key U
		player.mainGameObjectsContainer = container;
		player.weapons = Build.Objs("weapon", hero.transform, 1);
		player.playerEquipment.equipmentElements = new[] { new PlayerEquipment_Element { elements = Build.Objs("armor", hero.transform, 1) } };
		Resources.Register("Equipment/eq_1", UiPrefab("eq_1"));	// Cofigure loads the saved armour's icon
		// The shadow strike skill (SkillFunctions_assassinations_4) loads these: the shadow walks on its own agent and wakes its body; the effect's particles play where it starts and ends.
		GameObject shadow = Engine.NewPrefab("ShadowPlayer");
		shadow.AddComponent<NavMeshAgent>();
		shadow.AddComponent<Rigidbody>().useGravity = false;	// its agent holds it on the ground
		shadow.AddComponent<ShadowPlayer>();
		Resources.Register("Effects/ShadowPlayer", shadow);
		GameObject shadowEffect = Engine.NewPrefab("ShadowEffect");
		shadowEffect.AddComponent<ParticleSystem>();
		Resources.Register("Effects/ShadowEffect", shadowEffect);

		PlayerActions actions = player.playerActions;
		actions.player = player;
		actions.playerAnimator = hero.AddComponent<Animator>();
		actions.playerController = hero.AddComponent<NavMeshAgent>();
		actions.playerRigidbody = hero.AddComponent<Rigidbody>();
		actions.playerRigidbody.useGravity = false;	// his agent holds him on the ground; pushes and pulls move his body
		actions.playerRigidbody.drag = HERO_DRAG;
		BoxCollider box = hero.AddComponent<BoxCollider>();
		box.size = new Vector3(0.2f, 1.8f, 0.2f);	// thin enough that a stone or dagger spawned 0.3 away never touches it
		box.center = new Vector3(0f, 0.9f, 0f);
		actions.myCollider = box;
		hero.AddComponent<ActiveObject>().typeOfObject = Type_activeObject.player;	// his own ring: character, goal, bag

		// The follow camera looks down at the hero from CAMERA_Y; the mini-game camera faces the games.
		player.mainCamera = Build.Add<Camera>("mainCamera", root);
		player.mainCamera.tag = "MainCamera";
		Vector3 offset = new Vector3(0f, PlayerActions.CAMERA_Y, -6f);
		player.mainCamera.transform.position = offset;
		player.mainCamera.transform.rotation = Quaternion.LookRotation(-offset);
		player.gameCamera = Build.Add<Camera>("gameCamera", root);
		player.gameCamera.transform.position = new Vector3(0f, 50f, -10f);	// facing the mini-games, which their objects put at (0, 50, 0)
		player.lightNormal = Build.Add<Light>("lightNormal", root).gameObject;
		player.lightGame = Build.Add<Light>("lightGame", root).gameObject;

		player.stone = Throwable("stone", true);
		player.stone.AddComponent<Stone>().throwEffect = Engine.NewPrefab("throwEffect");
		player.dagger = Throwable("dagger", false);	// thrown straight (PlayerActions.ThrowDagger_Action)
		player.dagger.AddComponent<Dagger>().missEffect = Engine.NewPrefab("missEffect");
		player.droppableItem = Engine.NewPrefab("droppableItem");
		player.droppableItem.AddComponent<ActiveObject_dropable>().typeOfObject = Type_activeObject.item;
		player.droppableItem.AddComponent<BoxCollider>();
		player.itweenStart = Engine.NewPrefab("itweenStart");
		player.itweenStart.AddComponent<iTweenStart>();

		PlayerEffects effects = player.playerEffects;
		effects.player = player;
		foreach (string f in new[] { "attack", "attackSpecial", "throwObject", "dead" }) typeof(PlayerEffects).GetField(f).SetValue(effects, Engine.NewPrefab(f));

		BuildFightPrefabs(player);

		player.playerAds.player = player;
		player.playerAds.bonusLevelSprites = new[] { new Sprite(), new Sprite(), new Sprite() };	// LevelManager's bonus types 0..2

		BuildPlayerInterface(player, root);
		BuildPlayerMenu(player, root);
		return player;
	}

	// The fight prefabs (host/FightScene.cs).
	static partial void BuildFightPrefabs(Player player);

	// A thrown prefab: a small collider on a moving body (the throw sets its velocity), under gravity when the throw is ballistic.
	static GameObject Throwable(string name, bool ballistic) {
		GameObject prefab = Engine.NewPrefab(name);
		prefab.AddComponent<Rigidbody>().useGravity = ballistic;
		prefab.AddComponent<SphereCollider>().radius = 0.05f;
		return prefab;
	}

	static GameObject UiPrefab(string name) {
		GameObject prefab = Engine.NewPrefab(name);
		prefab.AddComponent<RectTransform>();
		prefab.AddComponent<Image>();
		return prefab;
	}

	// One UI object per named field of target under parent, named after the field: the object itself, its transform or a component of the field's type.
	static GameObject UiField(object target, string field, Transform parent) {
		FieldInfo f = target.GetType().GetField(field) ?? throw new ArgumentException(field);
		GameObject go = Build.Ui(field, parent);
		Type t = f.FieldType;
		f.SetValue(target, t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : (object)go.AddComponent(t));
		return go;
	}
	static void UiFields(object target, Transform parent, params string[] fields) {
		foreach (string f in fields) UiField(target, f, parent);
	}

	// A message that hides itself by an animation event when its clip ends (MessageDisable / DisableAfterAnimation).
	static void SelfHiding(GameObject go, string function, float seconds) {
		Animation anim = Build.Anim(go, Build.Clip("show", seconds, function, seconds));
		anim.playAutomatically = true;
	}

	static void BuildPlayerInterface(Player player, Transform root) {
		PlayerInterface ui = player.playerInterface;
		ui.player = player;
		Transform canvas = Build.Ui("playerInterface", root).transform;

		RectTransform main = Build.Ui("mainInterfaceContainer", canvas).GetComponent<RectTransform>();
		main.sizeDelta = new Vector2(Screen.width, Screen.height);
		main.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		ui.mainInterfaceContainer = main;

		Transform bars = UiField(ui, "playerInterfaceContainer", main).transform;
		UiFields(ui, bars, "healthBar", "staminaBar", "armorBar", "buffBar");
		ui.daggerStatusBars = Build.Objs("daggerStatusBar", bars, MAX_DAGGERS, false);	// shown one by one as daggers are added

		Transform system = UiField(ui, "systemInterface", main).transform;
		UiField(ui, "_tButtonMenu", system).name = "buttonMenu";
		ui._tButtonMenu.position = new Vector3(60f, Screen.height - 60f, 0f);	// top left corner

		// The radial ring: slot 0 in the centre, slots 1..8 every 45 degrees from straight up, clockwise.
		Transform ring = UiField(ui, "activeButtons_container", main).transform;
		ui.activeButtons = Build.Many<Image>("activeButton", ring, RING_SLOTS);
		ui.activeButtons_animators = new Animator[RING_SLOTS];
		for (int i = 0; i < RING_SLOTS; i++) {
			ui.activeButtons_animators[i] = ui.activeButtons[i].gameObject.AddComponent<Animator>();
			float a = (90f - 45f * (i - 1)) * Mathf.Deg2Rad;
			if (i > 0) ui.activeButtons[i].transform.localPosition = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f) * 100f;
		}
		ui.activeButtons_images_gameObjects = Array.ConvertAll(Build.Many<Image>("activeButtonImage", main, ICON_COUNT), im => im.gameObject);

		Transform info = UiField(ui, "activeObject_info", main).transform;
		ui.activeObject_infoImages = Array.ConvertAll(Build.Many<Image>("activeObject_infoImage", info, ICON_COUNT), im => im.gameObject);
		UiField(ui, "activeObject_infoText", info);

		Text message = Build.Text("messageText", main);
		message.gameObject.AddComponent<MessageDisable>();
		SelfHiding(message.gameObject, "DisableMessage", 3f);
		ui.messageText_GO = message.gameObject;
		ui.searchText = Build.Text("searchText", main);
		ui.searchText_GO = ui.searchText.gameObject;
		player.messageSearchScript = ui.searchText_GO.AddComponent<MessageSearchScript>();
		player.messageSearchScript.player = player;
		SelfHiding(ui.searchText_GO, "DisableMessage", 2f);

		ui.getHit_GO = Build.Add<Image>("getHit", canvas).gameObject;
		ui.getHit_GO.AddComponent<DisableAfterAnimation>();
		SelfHiding(ui.getHit_GO, "DisableThis", 0.5f);

		// World-space pieces: the tap cursors and the experience popup, whose parent moves to the hero.
		ui.actionStart_Container = Build.Obj("actionStart_Container", root);
		ui.actionStart_cursorStart_floor = Build.Obj("actionStart_cursorStart_floor", ui.actionStart_Container.transform);
		ui.actionStart_cursorEnd_floor = Build.Obj("actionStart_cursorEnd_floor", ui.actionStart_Container.transform);
		ui.experienceGainMessage_Object = Build.Add<TextMesh>("experienceGainMessage", Build.Obj("experienceGainMessage_Parent", root).transform).gameObject;
		ui.experienceGainMessage_Object.AddComponent<MessageDisable>();
		SelfHiding(ui.experienceGainMessage_Object, "DisableMessage", 1.5f);

		// The loading layer Player.LoadLevel puts over the screen until scene 1.
		ui.loadingLayer = Engine.NewPrefab("loadingLayer");
		ui.loadingLayer.AddComponent<RectTransform>();
		UiFields(ui.loadingLayer.AddComponent<LoadingLayer>(), ui.loadingLayer.transform, "loadingImage", "loadingText", "tipText");
	}

	// The pause menu and the player's windows (PlayerMenu), each text inside its window.
	static void BuildPlayerMenu(Player player, Transform root) {
		GameObject menuObject = Build.Ui("playerMenu", root);
		PlayerMenu menu = menuObject.AddComponent<PlayerMenu>();
		menu.player = player;
		player.playerMenu = menu;
		Transform canvas = menuObject.transform;
		Transform W(string window) { return UiField(menu, window, canvas).transform; }

		Transform main = W("windowMain");
		UiFields(menu, main, "resumeText", "optionsText", "restartText", "menuText", "skipTutorialButtonImage");
		UiField(menu, "skipTutorialText", UiField(menu, "skipTutorialButton", main).transform);

		Transform options = W("windowOption");
		UiFields(menu, options, "optionsTitle", "languageTitle", "currentLanguage", "soundTitle", "musicTitle", "gyroscopeTitle", "gyroscopeValue",
			"gyroscopeColorButton", "defaultText", "soundSlider", "musicSlider");
		GameObject languages = Build.Ui("languageList", options);
		menu.selectLists = new[] { languages };
		menu.languageListTexts = Build.Many<Text>("languageListText", languages.transform, 2);	// Translator.languageNames
		UiFields(menu, W("windowRestoreOptions"), "defaultOptionsText_title", "defaultOptionsText");

		UiFields(menu, W("windowQuestion"), "questionTitle", "questionText");
		UiFields(menu, W("windowQuestionImage"), "questionImageTitle", "questionImageText", "questionImage_Sprite");
		UiFields(menu, W("windowInfo"), "infoTitle", "infoText", "infoButtonOK");
		UiFields(menu, W("windowDeath"), "deathTitle", "deathText");
		W("windowAleHistoria");

		// Level done: rating slider, three stars that each play their own Animator, experience count and buttons.
		Transform done = W("windowLevelDone");
		UiField(menu, "levelDoneTitle", done);
		Content_windowLevelDone content = menu.content_windowLevelDone;
		UiFields(content, done, "rateText", "rateSlider", "experienceText", "experienceValue", "characterNameText", "levelValue", "levelSlider",
			"buttonExtraXp", "buttonShare", "buttonNextLevel");
		content.stars = Array.ConvertAll(Build.Many<Image>("star", done, 3), im => im.gameObject);
		foreach (GameObject star in content.stars) star.AddComponent<Animator>();

		UiFields(menu, W("windowCharacter"), "character_Title", "character_characterName", "character_characterInputName", "character_level",
			"character_statsBasic_Title", "character_statsStrength_Title", "character_statsDexterity_Title", "character_statsEndurance_Title",
			"character_statsAdditional_Title", "character_statsHealth_Title", "character_statsStamina_Title", "character_statsDamage_Title",
			"character_statsArmor_Title", "experienceSlider");
		menu.character_characterInputName.textComponent = menu.character_characterName;
		UiFields(menu, W("windowQuest"), "quest_Title", "_tQuest_Container");
		UiFields(menu, W("windowInventory"), "inventory_Title", "_tInventory_Container");
		UiFields(menu, W("windowSkills"), "skills_Title", "skillsTree0_Title", "skillsTree0_Value", "skillsTree1_Title", "skillsTree1_Value",
			"skillsTree2_Title", "skillsTree2_Value", "skills_leftPoints_text");

		// One window per skill tree (combat, assassinations, endurance): a point image per possible point and the skills in tree order.
		menu.windowSkillTree = new GameObject[SKILL_RANGES.Length];
		menu.menuSkillTree = new MenuSkillTree[SKILL_RANGES.Length];
		for (int t = 0; t < SKILL_RANGES.Length; t++) {
			GameObject window = Build.Ui("windowSkillTree" + t, canvas);
			MenuSkillTree tree = new MenuSkillTree();
			UiFields(tree, window.transform, "skillTree_title", "skillTree_categoryName", "skillTree_scrollRects", "skillTree_addButtons", "skillsTreeInside_Value");
			tree.skillPoint_images = Build.Many<Image>("skillPoint_image", window.transform, PlayerExperience.MAX_TREE_SKILLPOINTS);
			int[] r = SKILL_RANGES[t];
			tree.skills = new MenuSkillTree_singleSkill[r.Length / 2];
			for (int s = 0; s < tree.skills.Length; s++) {
				MenuSkillTree_singleSkill skill = new MenuSkillTree_singleSkill { pointsValue = new RandomIntValue { min = r[2 * s], max = r[2 * s + 1] } };
				UiFields(skill, Build.Ui("skill" + s, window.transform).transform, "activeImage", "skillDescription");
				tree.skills[s] = skill;
			}
			menu.windowSkillTree[t] = window;
			menu.menuSkillTree[t] = tree;
		}
	}
}
