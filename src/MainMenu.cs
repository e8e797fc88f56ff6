/*
 * Runs the main menu scene. It switches between UI windows, moves the camera over to a
 * page-turning book where a chapter is picked, and hands off to the Player object to load a level.
 * Awake and Start restore state from PlayerPrefs and save files: armor visibility, the continue
 * target, audio levels, the gyroscope flag and bought chapters. Then they show the logo or the
 * main window, or jump straight into the book. The book flow is StartIntro, then
 * Intro_animationComplete (which reads animationForward to learn which way the camera moved), then
 * Book_nextPage or Book_prevPage from buttons or swipes, and it ends in StartLevel or
 * BackFromIntro. pageCurrent, bookIsActive and the camera Animation's isPlaying state are shared
 * by these steps and gate which of them may run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using DarkTonic.MasterAudio;

public class MainMenu : MonoBehaviour {

	[HideInInspector]
	public const int CHAPTER_0_BOOK_START						= 4;
	[HideInInspector]
	public const int CHAPTER_0_BOOK_END						= 9;
	[HideInInspector]
	public const int CHAPTER_1_BOOK_START						= 10;
	[HideInInspector]
	public const int CHAPTER_1_BOOK_END						= 12;

	[HideInInspector]
	public const int MAINMENU_LEVEL_ID						= 0;
	[HideInInspector]
	public const float TIME_TO_PAGE_ANIMATION_FORWARD			= 0.4f;
	[HideInInspector]
	public const float TIME_TO_PAGE_ANIMATION_BACKWARD		= 0.2f;


	/// <summary>
	/// Index into selectLists; DisableOptionLists and the language handlers use the literal 0 for
	/// the same list.
	/// </summary>
	[HideInInspector]
	public const int SELECTLIST_LANGUAGE						= 0;
	
	[HideInInspector]
	public const string BUTTON_SOUND							= "Bow 3";
	[HideInInspector]
	public const string BOOK_SOUND							= "book";
	
	[HideInInspector]
	public GoogleAnalyticsV3 googleAnalytics;


	/// <summary>
	/// Set by onChangeResolution to half the screen width in pixels; a horizontal swipe must travel
	/// further than this to turn a page.
	/// </summary>
	[HideInInspector]
	public float BOOK_GESTURE_MIN;

	[HideInInspector]
	public Player player;
	protected Animation myAnimation;
	protected PlayerAchievements playerAchievements;


	public GameObject windowLogo;
	public GameObject windowMain;
	public GameObject windowIntro;
	public GameObject windowSkipIntro;
	public GameObject windowOption;
	public GameObject windowRestoreOptions;
	public GameObject windowResetProgress;
	public GameObject windowQuit;


	public GameObject[] chapterPrimaryObjects;

	public Text[] chapterMainTitles;
	public Text[] chapterTitles;
	public Text[] chapterBuyText;
	public Text[] chapterSaleText;
	public Text	chapterCommingSoon;

	public GameObject[] chapterLocked;
	public GameObject[] chapterUnlocked;
	
	public GameObject introSkipButton;
	public GameObject introNextButton;

	public GameObject[] selectLists;

	public GameObject resetButton;

	protected bool animationForward;

	public GameObject continueObject;
	public Text continueText;
	public Text startText;
	public Text resetText;
	public Text optionsText;
	public Text optionsTitle;
	public Text languageTitle;
	public Text currentLanguage;
	public Text[] languageListTexts;
	public Text soundTitle;
	public Slider soundSlider;
	public Text musicTitle;
	public Slider musicSlider;
	public Text gyroscopeTitle;
	public Text gyroscopeValue;
	public Image gyroscopeColorButton;
	public Text defaultText;
	public Text skipText_title;
	public Text skipText;
	public Text defaultOptionsText_title;
	public Text defaultOptionsText;
	public Text resetProgress_title;
	public Text resetProgress_Text;
	public Text quitText_title;
	public Text quitText;
	
	
	
	/// <summary>
	/// Price text shown on buy buttons until the store reports a non-empty market price, which then
	/// replaces it for later pages.
	/// </summary>
	protected string chapterPrice = "1.08$";
	
	protected BookAnimations bookAnimations;
	protected MegaBookBuilder bookObject;
	/// <summary>
	/// Index of the open book page; pages 1 up to chapterPrimaryObjects.Length are chapter pages,
	/// where page n shows chapter n-1.
	/// </summary>
	protected int pageCurrent;
	protected int pageCount;

	protected bool bookIsActive;
	/// <summary>
	/// True while a touch is held and its starting x has been recorded; page turns clear it so the
	/// next frame records a new start.
	/// </summary>
	protected bool bookTouchGestureEnabled;

	/// <summary>
	/// Seconds left before touches are read again; set to 0.5 after each page turn so one held
	/// swipe cannot turn several pages on successive frames.
	/// </summary>
	protected float bookTouchGesture_timeBlock;

	protected float bookGestureStart_OX;

	[HideInInspector]
	public int levelToLoad;
	
	[HideInInspector]
	public int[] levelMax_experience;
	
	/// <summary>
	/// Written only as a side effect of FindSavedGame, so it is valid only after that returns true.
	/// </summary>
	protected int continueLevelID;

	/// <summary>
	/// Tracks whether the background store service was started, so StartIntro starts it once and
	/// BackFromIntro or StartLevel stop it once.
	/// </summary>
	protected bool shopIsOpenedInBG;

	public PlayerEquipment_Element[] mainCharacterElements;

	
	
	void Awake() {
		
		// Element i keeps its armor only when the key "SA_equipmentType_"+i holds a non-zero
		// value; a missing key reads as 0 and disables it.
		for (int i=0; i<mainCharacterElements.Length; i++) {
			if (PlayerPrefs.GetInt("SA_equipmentType_"+i, 0) == 0) {
				mainCharacterElements[i].DisableArmor();
			}
		}
		
		myAnimation = gameObject.GetComponent<Animation>();
		playerAchievements = PlayerAchievements.getInstance();
		
		windowLogo.SetActive(false);
		windowMain.SetActive(false);
		windowIntro.SetActive(false);
		windowSkipIntro.SetActive(false);
		windowOption.SetActive(false);
		windowRestoreOptions.SetActive(false);
		windowResetProgress.SetActive(false);
		windowQuit.SetActive(false);
		

		// Nine slots so the table can be indexed directly by level number starting at 1.
		levelMax_experience = new int[9];
		levelMax_experience[1] = 130;
		levelMax_experience[2] = 285;
		levelMax_experience[3] = 200;
		levelMax_experience[4] = 250;
		levelMax_experience[5] = 335;
		levelMax_experience[6] = 405;
		levelMax_experience[7] = 305;
		levelMax_experience[8] = 20;
		
		
		
		// Hides the continue button when neither a save file nor a verified saved level points to
		// a level.
		if (!FindSavedGame()) {
			TurnOffContinue();
		} 
		
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
		if (googleAnalytics) {
			googleAnalytics.LogScreen("Main Menu");
		}
		
		// Must run before any swipe is read, because BOOK_GESTURE_MIN starts at 0.
		onChangeResolution();

		
		
		// A positive stored level reopens the book at once; the key is reset to 0 first, so it
		// takes effect for a single scene load.
		int mainBookOpenLevel = PlayerPrefs.GetInt("SA_MainBookOpenLevel", 0);
		if (mainBookOpenLevel>0) {
			// открываем книгу на уровне в котором мы умерли
			PlayerPrefs.SetInt("SA_MainBookOpenLevel", 0);
			StartIntro(mainBookOpenLevel);
		} else {
			StartCoroutine(TryUnlockBoughtChapters());	
		}
		
		
	}




	protected IEnumerator TryUnlockBoughtChapters() {
		// Runs one second after it starts, which gives the store time to come up before its
		// balance is read.
		yield return new WaitForSeconds(1.0f);

		
		
		// A stored value that fails PlayerPrefsElite verification is overwritten with 0, so the
		// check below treats the chapter as not bought.
		if (PlayerPrefs.HasKey("SA_boughtPacks_1") && !(PlayerPrefsElite.VerifyInt("SA_boughtPacks_1", 0))) {
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 0, 0);
		}
		
		// Syncs a purchase the store already knows about into the local flag and swaps chapter 1
		// from its locked to its unlocked view.
		if ((PlayerPrefs.GetInt("SA_boughtPacks_1", 0) == 0) && (StoreInventory.GetItemBalance("chapter_1") > 0)) {
			PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1, 0);
			chapterLocked[1].SetActive(false);
			chapterUnlocked[1].SetActive(true);
		}

	}



	protected bool FindSavedGame() {
		string saveFileName = string.Empty;
		// An unknown save type falls back to the checkpoint file, the same as the default.
		switch (PlayerPrefs.GetInt("SA_SAVETYPE", LevelManager.SAVETYPE_CHECKPOINT)) {
		case LevelManager.SAVETYPE_CHECKPOINT:
			saveFileName = "sa_checkpoint.txt";
			break;
		case LevelManager.SAVETYPE_AUTOSAVE:
			saveFileName = "sa_autosave.txt";
			break;
		default:
			saveFileName = "sa_checkpoint.txt";
			break;
		}
		
		if (ES2.Exists(saveFileName)) {
			
			// The using block disposes the reader on both the early return false and the normal
			// exit.
			using (ES2Reader reader = ES2Reader.Create(saveFileName))
			{
				if (reader.TagExists("levelID")) {
					continueLevelID = reader.Read<int>("levelID");
				} else {
					return false;
				}

			}
			
			return true;
		} else if (PlayerPrefsElite.VerifyInt("SA_level_saved", 0)) {
			
			// Fallback when no save file exists: a verified saved level counts only if it is above
			// 0.
			continueLevelID = PlayerPrefs.GetInt("SA_level_saved", 0);
			
			if (continueLevelID > 0) {
				return true;
			} else {
				return false;
			}
			
		} else {
			return false;
		}
	}
	
	protected void TurnOffContinue() {
		continueObject.SetActive(false);
	}





	void Start() {
		
		// Requires an object tagged "Player" that carries a Player component; the level objects
		// stay hidden while the menu is shown.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		player.mainGameObjectsContainer.SetActive(false);
		
		SetTranslation();
		
		GetSoundValue();
		GetMusicValue();
		
		
		// The reset button appears only once the first level has stored some experience.
		if (PlayerPrefs.GetInt("SA_levelLastExp_1", 0) > 0) {
			resetButton.SetActive(true);			
		} else {
			resetButton.SetActive(false);
		}
		
		
		// A missing key reads as 1, so the logo plays on the first run; the key is then set to 0,
		// so later loads skip straight to onEndMainLogoAnimation.
		if (PlayerPrefs.GetInt("SA_gameJustStarted", 1) == 1) {
			PlayerPrefs.SetInt("SA_gameJustStarted", 0);
			windowLogo.SetActive(true);	
		} else {
			onEndMainLogoAnimation();
		}
		
		
		
		

	}
	
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// Escape closes the book or the options window first; the quit dialog opens only when
			// neither is open and no camera move is playing.
			if (windowIntro.activeSelf) {
				BackFromIntro();
			} else if (windowOption.activeSelf) {
				BackFromOptions();
			} else if (!myAnimation.isPlaying) {
				Quit_Start();
			}
		}
		
		
		
		if (bookIsActive) { // если мы находимся в книге
			
			
			
			// While the block is counting down, touches are ignored entirely, including releases.
			if (bookTouchGesture_timeBlock > 0) {
				bookTouchGesture_timeBlock -= Time.deltaTime;
			} else if (Input.touches.Length > 0) {
				if (!bookTouchGestureEnabled) {
					// мы ранее не нажимали, сохраняем место касания
					
					bookTouchGestureEnabled = true;
					// Reads the mouse position rather than the touch, relying on Unity mirroring
					// the first touch into Input.mousePosition.
					bookGestureStart_OX = Input.mousePosition.x;
					
				} else {
					// мы уже сохранили место касания
					
					float swipeDistance = bookGestureStart_OX - Input.mousePosition.x;
					// Positive distance means the finger moved left. Example: on a 1080 px wide
					// screen the threshold is 540; a start at 900 and a current x of 300 give 600,
					// so the page turns forward unless already on the last chapter page.
					if (swipeDistance > BOOK_GESTURE_MIN) { // свайп в лево
						if (pageCurrent != chapterPrimaryObjects.Length) {
							Book_nextPage();
						}
					}
					else if (swipeDistance < -BOOK_GESTURE_MIN) { // свайп в право
						// No lower page limit is checked here; Book_prevPage itself leaves the
						// book when the target page would be 0 or less.
						Book_prevPage();
					}
				}
			} else if (bookTouchGestureEnabled) {
				
				// The finger was lifted, so the next touch records a fresh start position.
				bookTouchGestureEnabled = false;
				
			}
			
			
			
			
			
		}
		
	}
	
	
	
	
	
	
	

	public void onEndMainLogoAnimation() {
		windowLogo.SetActive(false);
		// If a camera move already started (for example, StartIntro called from Awake), the main
		// window stays hidden so it does not cover the book.
		if (!myAnimation.isPlaying) {
			windowMain.SetActive(true);	
		}
		MasterAudio.StartPlaylist("menuMusic");
		// Starts achievement sign-in as a coroutine on this object, passing -1.
		StartCoroutine(playerAchievements.signIn(-1));
	}
	
	
	
	
	
	
	
	
	
	protected void SetTranslation() {
		// main menu
		continueText.text 		= player.translator.menuWords[13];
		startText.text 			= player.translator.menuWords[0];
		resetText.text 			= player.translator.menuWords[40];
		optionsText.text 			= player.translator.menuWords[2];
		
		// options
		optionsTitle.text 		= player.translator.menuWords[2];
		languageTitle.text 		= player.translator.menuWords[1];
		currentLanguage.text 		= player.translator.getCurrentLanguageName();
		
		for (int i=0; i<languageListTexts.Length; i++) {
			languageListTexts[i].text = player.translator.languageNames[i];
		}
		
		soundTitle.text 			= player.translator.menuWords[7];
		musicTitle.text 			= player.translator.menuWords[8];
		gyroscopeTitle.text 		= player.translator.menuWords[6];
		
		
		defaultText.text 			= player.translator.menuWords[9];
		
		skipText_title.text 		= player.translator.menuWords[4];
		skipText.text 			= player.translator.menuWords[5];
		
		defaultOptionsText_title.text 	= player.translator.menuWords[10];
		defaultOptionsText.text 		= player.translator.menuWords[11];
		
		resetProgress_title.text 		= player.translator.menuWords[40];
		resetProgress_Text.text 		= player.translator.menuWords[41];
		
		quitText_title.text 			= player.translator.menuWords[3];
		quitText.text 				= player.translator.menuWords[72];
		
		// chapters
		chapterTitles[0].text			= "Ecce Umbra";
		// Chapter titles are fixed strings and are not passed through the translator.
		chapterTitles[1].text			= "Avaritia";
		chapterTitles[2].text			= "Infernum in Terra";
		
		chapterMainTitles[0].text = player.translator.systemWords[24];
		// Chapters after the first get a shared word plus their index, so index 2 shows that word
		// followed by " 2".
		for (int i=1; i<chapterMainTitles.Length; i++) {
			chapterMainTitles[i].text = player.translator.systemWords[25]+" "+i;
		}
		
		chapterCommingSoon.text			= player.translator.systemWords[28];
		
		
		// The gyroscope label is translated too, so it is refreshed whenever the language changes.
		GetGyroscopeValue();
	}
	
	
	public void ContinueGame() {
		// The save is checked again at click time; if it has gone, the continue button is hidden
		// instead of loading.
		if (FindSavedGame()) {
			levelToLoad = continueLevelID;
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Continue", levelToLoad);
			}
			StartLevel();
		} else {
			TurnOffContinue();
		}
	}
	
	
	public void StartIntro(int levelToLoad) {
		
		// The store service is started even when the camera animation is still playing and the
		// rest of the method is skipped.
		if (!shopIsOpenedInBG) { // оптимизация т.е. при входе в меню, открытие магазина происходит лишь раз
			shopIsOpenedInBG = true;
			SoomlaStore.StartIabServiceInBg();	
		}
		
		// Ignores clicks while any camera animation runs, so the move cannot be restarted midway.
		if (!myAnimation.isPlaying) {
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Start", 0);
			}
			
			this.levelToLoad = levelToLoad;
			
			windowMain.SetActive(false);
			
			// Plays forward at half speed from 2% into the clip; BackFromIntro plays the same clip
			// backward from 98%.
			myAnimation["movecamera_tobook"].speed = 0.5f;
			myAnimation["movecamera_tobook"].normalizedTime = 0.02f;
			myAnimation.Play("movecamera_tobook");
			
			animationForward = true;
			
			// The book object is looked up by name, and it needs both MegaBookBuilder and
			// BookAnimations components.
			GameObject bookObj = GameObject.Find("Book_Level1");
			bookObject = bookObj.GetComponent<MegaBookBuilder>();
			
			bookAnimations = bookObj.GetComponent<BookAnimations>();
			bookAnimations.TurnOffAllObjects();
			
			PlayButtonSound();
		}
	}
	
	
	
	
	public void Intro_animationComplete() {
		// animationForward tells whether the camera arrived at the book or returned to the menu.
		if (animationForward) {
			
			bookIsActive = true;
			bookTouchGestureEnabled = false;
			
			pageCurrent = bookObject.GetCurrentPage();
			pageCount = bookObject.pages.Count;
			
			windowIntro.SetActive(true);
			
			// Once the third level has stored experience, the book skips two pages instead of one.
			if (PlayerPrefs.GetInt("SA_levelLastExp_3", 0) > 0) {
				Book_nextPage(2);
			} else {
				Book_nextPage(1);
			}
			
			
		} else {
			// Return trip finished: the main window is shown only now, after the camera is back.
			windowMain.SetActive(true);
		}
	}
	
	
	
	
	
	public void BackFromIntro() {
		
		// The store service is stopped before the animation check, so it stops even if the rest is
		// skipped.
		if (shopIsOpenedInBG) { // оптимизация т.е. при входе в меню, открытие магазина происходит лишь раз
			shopIsOpenedInBG = false;
			SoomlaStore.StopIabServiceInBg();	
		}
		
		if (!myAnimation.isPlaying) {
			
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Back to Main Window from Intro", 0);
			}
			PlayButtonSound();
			
			// Snaps the book back to page 0 with the short backward turn time, hiding page 1's
			// content.
			bookObject.SetTurnTime(TIME_TO_PAGE_ANIMATION_BACKWARD);
			pageCurrent = 0;
			bookObject.SetPage(pageCurrent);
			bookAnimations.PlayHideAnimation(1);
			bookAnimations.TurnOffAllObjects();
			
			windowIntro.SetActive(false);
			
			// Negative speed from 0.98 plays the camera move in reverse; animationForward is set
			// to false so the completion handler shows the main window.
			myAnimation["movecamera_tobook"].speed = -0.5f;
			myAnimation["movecamera_tobook"].normalizedTime = 0.98f;
			myAnimation.Play("movecamera_tobook");
			
			bookIsActive = false;

			bookTouchGestureEnabled = false;
			
			animationForward = false;
		}
	}
	
	
	
	
	
	public void Book_nextPage(int pagesCount = 1, bool ignoreStartingLevel = false) {

		// Clears any recorded touch and blocks gestures for half a second, so the swipe that
		// caused this turn is not counted again.
		bookTouchGestureEnabled = false;
		
		bookTouchGesture_timeBlock = 0.5f;

		// Target page; for example, pageCurrent 0 with pagesCount 2 gives 2.
		int pageID = pageCurrent + pagesCount;

		// прячем кнопку выбора уровня так как мы перелистываем страницу
		for (int i=0; i<chapterPrimaryObjects.Length; i++) {
			chapterPrimaryObjects[i].SetActive(false);
		}
		
		// Reaching the chapter 1 start page or the page past the end loads the level instead of
		// turning; pageCurrent is left unchanged in that case.
		if ((!ignoreStartingLevel && pageID == CHAPTER_1_BOOK_START) || pageID == pageCount) {
			StartLevel();
		} else {

			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Next page", pageCurrent+1);
			}
			PlayBookSound();
			
			bookObject.SetTurnTime(TIME_TO_PAGE_ANIMATION_FORWARD);
			bookObject.SetPage(pageID);
			
			
			// Hides the content of every page being passed over, from the old page up to the one
			// before the target; from 0 to 2 this hides pages 0 and 1.
			for (int i=pageCurrent; i<pageID; i++) {
				bookAnimations.PlayHideAnimation(i);
			}
			pageCurrent = pageID;
			
			bookAnimations.PlayShowAnimation(pageCurrent);
			
		}
		
		// Chapter pages get their buttons after a delay and no skip button; the next button is
		// hidden on the last chapter page.
		if (pageCurrent <= chapterPrimaryObjects.Length) {
			
			StartCoroutine(OpenPrimaryButtons());
			
			introSkipButton.SetActive(false);
			
			if (pageCurrent == chapterPrimaryObjects.Length) {
				introNextButton.SetActive(false);
			} else {
				introNextButton.SetActive(true);
			}
			
		} else {
			
			// Pages past the chapter pages show both skip and next.
			introSkipButton.SetActive(true);
			introNextButton.SetActive(true);
			
		}
		
	}
	
	
	public void Book_nextPage_button() {
		Book_nextPage();
	}
	
	
	public void Book_prevPage(int pagesCount = 1) {
		bookTouchGestureEnabled = false;
		
		bookTouchGesture_timeBlock = 0.5f;

		// защищаемся от того что страница включена а кнопки не работают
		int previousPage;
		// One step back from the first page after the chapter pages jumps two pages; for example,
		// with 3 chapter objects, page 4 goes to page 2.
		if (pagesCount == 1) {
			if (pageCurrent == chapterPrimaryObjects.Length+1) {
				previousPage = pageCurrent-2;
			} else {
				previousPage = pageCurrent - pagesCount;
			}
		} else {
			previousPage = pageCurrent - pagesCount;
		}
		
		
		// защищаемся от закрытия страницы с кнопками
		if (previousPage == 3) {
			// Targets 3 and 9 are redirected to pages 1 and 2, so a step back lands on a page
			// whose buttons are shown.
			previousPage = 1;
		} else if (previousPage == 9) {
			previousPage = 2;
		}
	
		
		// A target of 0 or less leaves the book instead of turning.
		if (previousPage > 0) {
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Prev page", pageCurrent-1);
			}
			
			bookObject.SetTurnTime(TIME_TO_PAGE_ANIMATION_BACKWARD);
			bookObject.SetPage(previousPage);
			
			// Hides the content of each page from the current one down to the one just above the
			// target.
			for (int i=pageCurrent; i>previousPage; i--) {
				bookAnimations.PlayHideAnimation(i);
			}
			pageCurrent = previousPage;
			
			bookAnimations.PlayShowAnimation(pageCurrent);
			
			PlayBookSound();
		} else {
			// Going back past the first page returns to the main menu along the reverse camera
			// path.
			BackFromIntro();
		}
		
		
		// прячем кнопку выбора уровня так как мы перелистываем страницу
		for (int i=0; i<chapterPrimaryObjects.Length; i++) {
			chapterPrimaryObjects[i].SetActive(false);
		}
		
		// The same button-state rules as Book_nextPage, applied to the page now open.
		if (pageCurrent <= chapterPrimaryObjects.Length) {
			
			StartCoroutine(OpenPrimaryButtons());
			
			introSkipButton.SetActive(false);
			
			if (pageCurrent == chapterPrimaryObjects.Length) {
				introNextButton.SetActive(false);
			} else {
				introNextButton.SetActive(true);
			}
			
		} else {
			
			// Unlike Book_nextPage, the next button's state is not changed on non-chapter pages.
			introSkipButton.SetActive(true);
			
		}
	}
	
	
	public void SkipIntro_Start() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Skip Intro", 0);
		}
		
		PlayButtonSound();
		
		// Closes the book window while the confirmation is shown; cancelling reopens it.
		windowIntro.SetActive(false);
		windowSkipIntro.SetActive(true);
	}
	
	public void SkipIntro_Cancel() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Cancel Skip Intro", 0);
		}
		
		PlayButtonSound();
		windowSkipIntro.SetActive(false);
		windowIntro.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Common exit from the menu into a level: it stops the background store service, shows the
	/// level objects and hides every menu window before loading.
	/// </summary>
	public void StartLevel() {
		
		if (shopIsOpenedInBG) { // оптимизация т.е. при входе в меню, открытие магазина происходит лишь раз
			shopIsOpenedInBG = false;
			SoomlaStore.StopIabServiceInBg();	
		}
		
		
		// The player controller is turned off before the level objects are activated.
		player.playerActions.playerController.enabled = false;
		
		player.mainGameObjectsContainer.SetActive(true);
		
		PlayButtonSound();
		
		windowMain.SetActive(false);
		windowIntro.SetActive(false);
		windowSkipIntro.SetActive(false);
		windowOption.SetActive(false);
		windowRestoreOptions.SetActive(false);
		windowResetProgress.SetActive(false);
		windowQuit.SetActive(false);
		
		player.playerInterface.turnOffWholeInterface();
		
		// Turns off this object's AudioListener before the level loads.
		GetComponent<AudioListener>().enabled = false;
		// Loading runs as a coroutine on this component, using the levelToLoad set earlier.
		StartCoroutine(player.LoadLevel(levelToLoad));
	}
	
	
	
	
	public void DisableOptionLists() {
		// Only the language list exists in selectLists at index 0, so only that list is closed.
		selectLists[0].SetActive(false);
	}
	
	
	public void StartOptions() {
		if (!myAnimation.isPlaying) {
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Options", 0);
			}
			
			windowMain.SetActive(false);
			windowOption.SetActive(true);
			DisableOptionLists();
			
			PlayButtonSound();
		}
	}
	
	
	
	
	public void OpenLanguageList() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons - windowOptions", "Open List", "Open Language List", 0);
		}
		
		PlayButtonSound();
		DisableOptionLists();
		// Because DisableOptionLists has just hidden list 0, this toggle always shows it.
		selectLists[0].SetActive(!selectLists[0].activeSelf);
	}
	
	
	public void SelectLanguage(int languageID) {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Select language", languageID);
		}
		
		PlayButtonSound();
		// After the language changes, every menu text is reapplied from the translator.
		player.translator.SetLanguage(languageID);
		SetTranslation();
		selectLists[0].SetActive(false);
	}
	
	
	
	
	
	
	
	protected void GetSoundValue() {
		// A missing key gives 0.7, the same value RestoreDefaultSettings writes.
		float soundValue = PlayerPrefs.GetFloat("SA_SoundValue", 0.7f);
		soundSlider.value = soundValue;
		
		MasterAudio.MasterVolumeLevel = soundValue;
	}
	
	/// <summary>
	/// Changes the volume live; the value is saved only when leaving options through
	/// BackFromOptions.
	/// </summary>
	public void OnChangeSound() {		
		MasterAudio.MasterVolumeLevel = soundSlider.value;
	}
	
	
	
	protected void GetMusicValue() {
		
		float musicValue  = PlayerPrefs.GetFloat("SA_MusicValue", 0.3f);
		musicSlider.value = musicValue;
		
		// Playlist volume is half the slider value; the default 0.3 gives 0.15.
		MasterAudio.PlaylistMasterVolume = 0.5f * musicValue;
	}
	
	public void OnChangeMusic() {
		MasterAudio.PlaylistMasterVolume = 0.5f * musicSlider.value;
	}
	
	
	
	
	
	
	protected void GetGyroscopeValue() {
		int defaultGyroscopeStatus = PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1);
		
		// Only updates the label and color from the stored flag; Input.gyro is not touched here.
		if (defaultGyroscopeStatus == 1) {
			gyroscopeValue.text = player.translator.systemWords[15];
			gyroscopeColorButton.color = Color.white;
		} else {
			gyroscopeValue.text = player.translator.systemWords[16];
			gyroscopeColorButton.color = Color.red;
		}
	}
	
	public void ChangeGyroscope(bool playSoundEffect = false) {
		if (playSoundEffect) { // чтобы в основном меню проигрывался звук, а в окне restore default settings не проигрывался, используем эту переменную :)
			PlayButtonSound();
		}
		// Flips the stored flag: 1 (also the value used when the key is missing) becomes 0 with
		// the gyroscope off, and 0 becomes 1 with it on.
		int defaultGyroscopeStatus = PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1);
		
		if (defaultGyroscopeStatus == 1) {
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
	
	
	
	public void RestoreDefaultSettings_Start() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Restore default options", 0);
		}
		
		PlayButtonSound();
		windowOption.SetActive(false);
		windowRestoreOptions.SetActive(true);
	}
	
	public void RestoreDefaultSettings_Cancel() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Cancel Restore default options", 0);
		}
		
		PlayButtonSound();
		windowRestoreOptions.SetActive(false);
		windowOption.SetActive(true);
	}
	
	public void RestoreDefaultSettings() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Accept Restore default options", 0);
		}
		
		PlayButtonSound();
		// Language 0 is the default; this also refreshes all texts and closes the language list.
		SelectLanguage(0);
		
		// Defaults are written to PlayerPrefs right away, unlike slider moves, which wait for
		// BackFromOptions.
		PlayerPrefs.SetFloat("SA_SoundValue", 0.7f);
		soundSlider.value = 0.7f;
		MasterAudio.MasterVolumeLevel = 0.7f;
		
		PlayerPrefs.SetFloat("SA_MusicValue", 0.3f);
		musicSlider.value = 0.3f;
		MasterAudio.PlaylistMasterVolume = 0.5f * 0.3f;
		
		// ChangeGyroscope toggles, so it is called only when the gyroscope is off; this leaves it
		// on either way.
		if (PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", 1) == 0) {
			ChangeGyroscope(false);
		}
		
		// Reuses the cancel handler to close the dialog and return to options, which also logs a
		// cancel event.
		RestoreDefaultSettings_Cancel();
	}
	
	
	public void BackFromOptions() {
		if (!myAnimation.isPlaying) {
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Back To Main Menu from Options", 0);
			}
			PlayButtonSound();
			
			// Persists whatever the sliders show when options are left through this handler.
			PlayerPrefs.SetFloat("SA_SoundValue", soundSlider.value);
			PlayerPrefs.SetFloat("SA_MusicValue", musicSlider.value);
			
			windowOption.SetActive(false);
			windowMain.SetActive(true);
		}
	}
	
	
	
	
	
	public void ResetProgress_Start() {
		
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Reset Progress", 0);
		}
		
		PlayButtonSound();
		
		windowMain.SetActive(false);
		windowResetProgress.SetActive(true);
	}
	
	
	public void ResetProgress_Cancel() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Cancel Reset Progress", 0);
		}
		
		PlayButtonSound();
		windowResetProgress.SetActive(false);
		windowMain.SetActive(true);
	}
	
	
	
	
	public void ResetProgress() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Accept Reset Progress", 0);
		}
		
		
		PlayButtonSound();
		// Clearing saves is left to the Player; the menu windows are not changed here.
		player.ResetSaves();
	}
	
	
	
	
	/// <summary>
	/// Opened from the main window or by Escape; this step logs no analytics event.
	/// </summary>
	public void Quit_Start() {
		PlayButtonSound();
		windowMain.SetActive(false);
		windowQuit.SetActive(true);
	}
	
	public void Quit_Cancel() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Cancel Quit", 0);
		}
		
		PlayButtonSound();
		windowQuit.SetActive(false);
		windowMain.SetActive(true);
	}
	
	public void Quit() {
		
		if (googleAnalytics) {
			googleAnalytics.LogEvent("MainMenu Buttons", "Click", "Accept Quit", 0);
		}
		
		Application.Quit();
	}
	
	
	
	
	
	
	
	public void PlayButtonSound() {
		
		// StopMixer is called before every button sound is played.
		MasterAudio.StopMixer();
		
		MasterAudio.PlaySound(BUTTON_SOUND, 1.0f, 1.0f);
	}
	
	
	protected void PlayBookSound() {
	}
	
	
	
	protected IEnumerator OpenPrimaryButtons() {
		// The one-second wait lets the page turn finish; the page may have changed or the book may
		// have closed meanwhile, hence the checks below.
		yield return new WaitForSeconds(1.0f);
		
		if (pageCurrent <= chapterPrimaryObjects.Length) {
			
			if (windowIntro.activeSelf) {
				
				// Page n maps to chapter n-1, so page 2 shows chapter 1's buttons.
				int currentChapter = pageCurrent-1;
				
				
				if (chapterLocked[pageCurrent-1] != null) {
					
					// Shows the chapter as unlocked only when the stored flag is 1 and either has
					// no key or passes verification; a missing key reads as 0, so it stays locked.
					if ((!PlayerPrefs.HasKey("SA_boughtPacks_"+currentChapter) || PlayerPrefsElite.VerifyInt("SA_boughtPacks_"+currentChapter, 0))
					    && PlayerPrefs.GetInt("SA_boughtPacks_"+currentChapter, 0) == 1) {
						chapterLocked[currentChapter].SetActive(false);
						chapterUnlocked[currentChapter].SetActive(true);
					} else {
						chapterLocked[currentChapter].SetActive(true);
						chapterUnlocked[currentChapter].SetActive(false);
						
						// The price is always read from the chapter_1 product, whichever chapter
						// page is open.
						PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId("chapter_1");
						MarketItem mi = ((PurchaseWithMarket) pvi.PurchaseType).MarketItem;
						// An empty market price keeps the previous chapterPrice text.
						if (mi != null && mi.MarketPriceAndCurrency != string.Empty) {
							chapterPrice = mi.MarketPriceAndCurrency;
						}
						
						chapterBuyText[currentChapter].text = player.translator.systemWords[27]+" "+chapterPrice;
						chapterSaleText[currentChapter].text = player.translator.systemWords[30];
						
					}
					
					
				} else {
					// A chapter with no locked object is always shown as unlocked.
					chapterUnlocked[currentChapter].SetActive(true);
				}
				
				chapterPrimaryObjects[currentChapter].SetActive(true);
			}
		}
	}
	
	
	public void TryBuyChapter(int chapterID) {
		
		// Does nothing once the local flag already marks the chapter as bought.
		if (PlayerPrefs.GetInt("SA_boughtPacks_"+chapterID, 0) == 0) {
			
			
			if (googleAnalytics) {
				googleAnalytics.LogEvent("Buy Action", "Click", "Buy chapter "+chapterID, 0);
			}
			
			// If the store is not initialized, it is restarted through a ClearVariablesScene found
			// in the scene, when one exists.
			if (!SoomlaStore.Initialized) {
				// если магазин по какой то причине не работает, запустим его по новой
				ClearVariablesScene clearVariablesScene = FindObjectOfType<ClearVariablesScene>();
				if (clearVariablesScene) {
					clearVariablesScene.InitializeStore();	
				}		
			}
			
			bool allowBuy = true;
			
			switch (chapterID) {
			case 1:
				
				
				// If the store already owns the item, the chapter is unlocked locally and no new
				// purchase is made.
				if (StoreInventory.GetItemBalance("chapter_1") > 0) {
					
					
					PlayerPrefsElite.SetInt("SA_boughtPacks_1", 1, 0);	
					chapterLocked[1].SetActive(false);
					chapterUnlocked[1].SetActive(true);
					allowBuy = false;
				}
				
				break;
			}
			

			if (allowBuy) {
				// Buys the chapter_1 item, then rechecks the balance one second later through
				// TryUnlockBoughtChapters.
				StoreInventory.BuyItem("chapter_1");
				StartCoroutine(TryUnlockBoughtChapters());
			}
		}
	}
	

	public void OpenAchievementsWindow() {
		playerAchievements.OpenAchievementsWindow();
	}
	
	
	
	
	
	protected void onChangeResolution() {
		// The swipe threshold is half the screen width, e.g. 960 px on a 1920 px wide screen.
		BOOK_GESTURE_MIN = Screen.width / 2.0f;
	}
	
}
