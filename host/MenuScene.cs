// Scene 2, the main menu: MainMenu with its windows and texts, the chapter book with its level buttons, the menu character and the player.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	// Book pages: 0 the cover, 1..3 the chapter pages, 4..9 chapter 0's story, 10..12 chapter 1's; turning past 12 starts the level.
	const int BOOK_PAGES = 13;
	// The levels on each chapter page; the third chapter is "coming soon".
	static readonly int[][] BOOK_CHAPTER_LEVELS = { new[] { 1, 2, 3 }, new[] { 4, 5, 6, 7, 8 }, new int[0] };
	// The only chapter sold (chapterLocked null elsewhere: free or coming soon).
	const int BOOK_PAID_CHAPTER = 1;
	// Half-speed camera move of about 1 s, so the book is open soon after Start.
	const float MENU_CAMERA_CLIP = 0.5f;
	const float MENU_LOGO_CLIP = 2f;

	static partial void BuildMenu() {
		BuildPlayer();

		// The menu camera: MainMenu, its camera clip (events at both ends, as it plays both ways) and the audio listener.
		GameObject root = Build.Obj("MainMenu");
		root.tag = "MainMenu";
		MainMenu menu = root.AddComponent<MainMenu>();
		Build.Anim(root, Build.Clip("movecamera_tobook", MENU_CAMERA_CLIP, "Intro_animationComplete", 0f, "Intro_animationComplete", MENU_CAMERA_CLIP));
		root.AddComponent<AudioListener>();

		GameObject canvas = Build.Ui("MenuCanvas");
		MenuFields(menu, canvas, "windowLogo", "windowMain", "windowIntro", "windowSkipIntro", "windowOption", "windowRestoreOptions", "windowResetProgress", "windowQuit");

		// The logo plays whenever its window is shown and hands over to the main window at its end.
		menu.windowLogo.AddComponent<EndMainLogoAnimation>().mainMenu = menu;
		Build.Anim(menu.windowLogo, Build.Clip("logo", MENU_LOGO_CLIP, "onEndAnimation", MENU_LOGO_CLIP)).playAutomatically = true;

		MenuFields(menu, menu.windowMain, "continueObject", "startText", "resetButton", "optionsText");
		MenuFields(menu, menu.continueObject, "continueText");
		MenuFields(menu, menu.resetButton, "resetText");
		MenuFields(menu, menu.windowOption, "optionsTitle", "languageTitle", "currentLanguage", "soundTitle", "soundSlider", "musicTitle", "musicSlider",
			"gyroscopeTitle", "gyroscopeValue", "gyroscopeColorButton", "defaultText");
		GameObject languageList = Build.Ui("languageList", menu.windowOption.transform);
		menu.selectLists = new[] { languageList };
		menu.languageListTexts = Build.Many<Text>("languageListTexts", languageList.transform, 2);
		MenuFields(menu, menu.windowSkipIntro, "skipText_title", "skipText");
		MenuFields(menu, menu.windowRestoreOptions, "defaultOptionsText_title", "defaultOptionsText");
		MenuFields(menu, menu.windowResetProgress, "resetProgress_title", "resetProgress_Text");
		MenuFields(menu, menu.windowQuit, "quitText_title", "quitText");
		MenuFields(menu, menu.windowIntro, "introSkipButton", "introNextButton");

		// Chapter pages: titles, the unlocked part with the level buttons (they wake when first shown), and the price on the paid one.
		int chapters = BOOK_CHAPTER_LEVELS.Length;
		menu.chapterPrimaryObjects = new GameObject[chapters];
		menu.chapterMainTitles = new Text[chapters];
		menu.chapterTitles = new Text[chapters];
		menu.chapterLocked = new GameObject[chapters];
		menu.chapterUnlocked = new GameObject[chapters];
		menu.chapterBuyText = new Text[chapters];
		menu.chapterSaleText = new Text[chapters];
		for (int c = 0; c < chapters; c++) {
			Transform page = (menu.chapterPrimaryObjects[c] = Build.Ui("chapterPrimaryObjects" + c, menu.windowIntro.transform, false)).transform;
			menu.chapterMainTitles[c] = Build.Text("chapterMainTitles" + c, page);
			menu.chapterTitles[c] = Build.Text("chapterTitles" + c, page);
			Transform unlocked = (menu.chapterUnlocked[c] = Build.Ui("chapterUnlocked" + c, page, false)).transform;
			foreach (int level in BOOK_CHAPTER_LEVELS[c]) BookLevelButton(menu, level, unlocked);
			if (c != BOOK_PAID_CHAPTER) continue;
			Transform locked = (menu.chapterLocked[c] = Build.Ui("chapterLocked" + c, page, false)).transform;
			menu.chapterBuyText[c] = Build.Text("chapterBuyText" + c, locked);
			menu.chapterSaleText[c] = Build.Text("chapterSaleText" + c, locked);
		}
		menu.chapterCommingSoon = Build.Text("chapterCommingSoon", menu.chapterUnlocked[chapters - 1].transform);

		// The book: its pages, each page's object with the show and hide clips, and the caption.
		GameObject book = Build.Obj("Book_Level1");
		MegaBookBuilder megaBook = book.AddComponent<MegaBookBuilder>();
		for (int i = 0; i < BOOK_PAGES; i++) megaBook.pages.Add(new MegaBookPage());
		BookAnimations bookAnimations = book.AddComponent<BookAnimations>();
		bookAnimations.mainMenu = menu;
		bookAnimations.megaBook = megaBook;
		bookAnimations.introText = Build.Text("introText", menu.windowIntro.transform);
		bookAnimations.pagesObjects = Build.Objs("page", book.transform, BOOK_PAGES, false);
		AnimationClip show = Build.Clip("bookObjectShow", 0.5f), hide = Build.Clip("bookObjectHide", 0.5f);
		foreach (GameObject p in bookAnimations.pagesObjects) Build.Anim(p, show, hide);

		// The menu character: one armour slot (Type_equipment.ARMOR), hidden unless equipped.
		GameObject character = Build.Obj("MainCharacter");
		menu.mainCharacterElements = new[] { new PlayerEquipment_Element { elements = Build.Objs("armor", character.transform, 1) } };
	}

	// New UI objects for the named MainMenu fields, each named after its field and of its type, under parent.
	static void MenuFields(MainMenu menu, GameObject parent, params string[] fields) {
		foreach (string name in fields) {
			FieldInfo f = typeof(MainMenu).GetField(name);
			GameObject go = Build.Ui(name, parent.transform);
			f.SetValue(menu, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
		}
	}

	static void BookLevelButton(MainMenu menu, int levelID, Transform parent) {
		GameObject go = Build.Ui("levelButton" + levelID, parent);
		go.AddComponent<Button>();
		IntroLevelButton b = go.AddComponent<IntroLevelButton>();
		b.mainMenu = menu;
		b.levelID = levelID;
		Build.Placeholders(b, go.transform);
		b.star = Build.Objs("star", b.starsObject.transform, 3);
	}
}
