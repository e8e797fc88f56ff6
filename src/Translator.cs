/*
 * Supplies player-facing text in English and Polish, keyed by an integer language id that is kept
 * in PlayerPrefs. The constructor sizes the shared public arrays, then picks a language from the
 * saved preference or, on a first launch, from the device language, and calls SetLanguage.
 * SetLanguage rewrites the arrays in place for that language and, for the current level, fills the
 * quest, extra-interface and tutorial text before calling translation hooks on the level manager's
 * objectives, inventory and tutorial objects, so those objects read arrays that are already
 * filled. The arrays are read by index, so each English setter and its Polish twin have to write
 * the same slots. The remaining getters build fresh strings or arrays on each call by switching on
 * actualLanguage. For an unrecognised id they return null, an empty string or an array of nulls,
 * or leave ref arguments untouched.
 */
using UnityEngine;

public class Translator {
	/// <summary>
	/// Number of loading tips per language. GetLoadingTip steps through ids 0 to 13 in order and
	/// then draws at random below this bound, so it must equal the number of tip cases in both the
	/// English and the Polish switch, or some tips are never shown or empty strings come back.
	/// </summary>
	protected const int LOADING_TIP_COUNT = 14;
	
	[HideInInspector]
	public const int LANGUAGE_ID_ENGLISH = 0;
	[HideInInspector]
	public const int LANGUAGE_ID_POLISH = 1;
	
	/// <summary>
	/// Player whose levelManager supplies the current level id and receives the objectives,
	/// inventory, tutorial and extra-interface translation calls. It is assigned before SetLanguage
	/// runs in the constructor because the level and tutorial steps of SetLanguage dereference it.
	/// </summary>
	protected Player player;

	[HideInInspector]
	public string[] languageNames;
	[HideInInspector]
	public int actualLanguage;

	/// <summary>
	/// Short feedback and status messages, 31 slots written by index 0 to 30 in both
	/// SetEnglish_system and SetPolish_system.
	/// </summary>
	[HideInInspector]
	public string[] systemWords;
	/// <summary>
	/// Action and panel button labels, 15 slots, with slot 0 holding an empty label in both
	/// languages.
	/// </summary>
	[HideInInspector]
	public string[] buttonWords;
	/// <summary>
	/// Texts shown when objects are examined, 70 slots indexed 0 to 69, with the meaning fixed only
	/// by index.
	/// </summary>
	[HideInInspector]
	public string[] searchWords;
	/// <summary>
	/// Menu, settings and confirmation dialog text, 77 slots.
	/// </summary>
	[HideInInspector]
	public string[] menuWords;
	/// <summary>
	/// Skill tooltips as three rows of eleven. The row picks the skill category and the column the
	/// skill within it, as the category comments in the setters show.
	/// </summary>
	[HideInInspector]
	public string[][] menuSkillDescriptions;
	/// <summary>
	/// Quest lines for the current level only. Each level translation replaces it with a new array
	/// sized to that level's quest count, so its length changes with levelID.
	/// </summary>
	[HideInInspector]
	public string[] questDescriptions;
	/// <summary>
	/// Extra interface text, written only when the current level id is 2: slot 0 is a heading and
	/// slot 1 the tip body.
	/// </summary>
	[HideInInspector]
	public string[] extraLevelDescriptions;
	/// <summary>
	/// Tutorial text, 67 slots. It is created by the first tutorial setter that runs and reused
	/// after that, so it stays null until a tutorial translation has happened.
	/// </summary>
	[HideInInspector]
	public string[] tutorialWords;

	/// <summary>
	/// Allocates storage and then loads one language. The arrays must exist before SetLanguage,
	/// because the system, button, search, menu and skill setters write into fixed slots and never
	/// create these arrays themselves.
	/// </summary>
	public Translator(Player player){
		//variables
		this.player = player;

		// Indexed by the language constants. The length has to grow with any new language id, or
		// getCurrentLanguageName throws for that id.
		languageNames = new string[2];
		languageNames[LANGUAGE_ID_ENGLISH] = "English";
		languageNames[LANGUAGE_ID_POLISH] = "Polski";

		// Each size is one more than the highest index its setters write. Adding a string at a new
		// index without raising the size throws IndexOutOfRangeException as soon as that language
		// loads. Example: systemWords' top index is 30, hence a size of 31; searchWords stops at
		// 69, hence 70.
		systemWords =  new string[31];
		buttonWords = new string[15];
		searchWords = new string[70];
		menuWords = new string[77];
		// Jagged array of three rows of eleven, matching [0][0] through [2][10] in both skill
		// setters. Each row is allocated separately.
		menuSkillDescriptions = new string[3][];
		menuSkillDescriptions[0] = new string[11];
		menuSkillDescriptions[1] = new string[11];
		menuSkillDescriptions[2] = new string[11];
		
		// The key exists once any language has been set, because SetLanguage writes it on every
		// call, so after the first run this branch is the one taken. The English default given to
		// GetInt only matters when the key is missing, which HasKey has just ruled out.
		if(PlayerPrefs.HasKey("SA_translatorLanguage")){
			SetLanguage(PlayerPrefs.GetInt("SA_translatorLanguage", LANGUAGE_ID_ENGLISH));
		} else {
			//first launch of the game
			SystemLanguage defaultLanguage = Application.systemLanguage;
			
			// Only a Polish device language selects Polish. Any other system language, including
			// Unknown, falls back to English. SetLanguage then stores the choice, so later
			// launches skip this check even if the device language changes.
			if(defaultLanguage == SystemLanguage.Polish){
				SetLanguage(LANGUAGE_ID_POLISH);
			} else {
				SetLanguage(LANGUAGE_ID_ENGLISH);
			}
		}
	}
	
	/// <summary>
	/// Switches the whole language. It records the id, persists it, rewrites the shared arrays in
	/// place and reruns the level and tutorial steps, so objects that read the arrays get fresh
	/// text through their translation hooks. Within each case only the level and tutorial steps
	/// depend on order, because they call into level manager objects after filling their own
	/// arrays.
	/// </summary>
	public void SetLanguage(int languageID){
		actualLanguage = languageID;
		// Persisted before any strings load, so an id with no case below is still saved and comes
		// back through the constructor on the next launch. In that case no array is rewritten and
		// the previously loaded language's text stays in place.
		PlayerPrefs.SetInt("SA_translatorLanguage", languageID);

		// Both cases run the same six setters in the same order. A new language needs its own full
		// set of setters here, plus a case in every getter that switches on actualLanguage.
		switch(languageID){
			case LANGUAGE_ID_ENGLISH:
				SetEnglish_system();
				SetEnglish_buttons();
				SetEnglish_search();
				SetEnglish_menu();
				SetEnglish_skillDescriptions();
				SetEnglish_levelTranslation();

				// Tutorial text loads only when the player has the tutorial turned on and the
				// current level has a tutorial object, because SetEnglish_tutorial ends by calling
				// that object's SetTranslation.
				if(player.isTutorialEnabled && player.levelManager.tutorial != null){
					SetEnglish_tutorial();
				}
				break;
			case LANGUAGE_ID_POLISH:
				SetPolish_system();
				SetPolish_buttons();
				SetPolish_search();
				SetPolish_menu();
				SetPolish_skillDescriptions();
				SetPolish_levelTranslation();

				if(player.isTutorialEnabled && player.levelManager.tutorial != null){
					SetPolish_tutorial();
				}
				break;
		}

	}

	/// <summary>
	/// Refreshes only the level-dependent text in the loaded language and leaves systemWords,
	/// buttonWords, searchWords, menuWords and the skill rows as they are. An unknown
	/// actualLanguage does nothing.
	/// </summary>
	public void LoadLevelTranslations(){
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				SetEnglish_levelTranslation();
				break;
			case LANGUAGE_ID_POLISH:
				SetPolish_levelTranslation();
				break;
		}
	}

	/// <summary>
	/// Fills the level-specific strings for the current level and notifies each consumer right
	/// after its data is ready, in this order: objectives, inventory, then the extra interface for
	/// level 2. With no level manager nothing happens.
	/// </summary>
	protected void SetEnglish_levelTranslation(){

		if(player.levelManager != null){

			//quests
			if(player.levelManager.objectives != null){
				// This first switch only sizes questDescriptions to the level's quest count: level
				// 4 gets four slots and level 7 two. A new array on each call keeps lines from an
				// earlier level from surviving. For a level id outside 1 to 8 neither switch
				// matches, and the array from the previous call, or null, is left in place.
				switch(player.levelManager.levelID){
					case 1:
						questDescriptions = new string[1];
						break;
					case 2:
						questDescriptions = new string[3];
						break;
					case 3:
						questDescriptions = new string[2];
						break;
					case 4:
						questDescriptions = new string[4];
						break;
					case 5:
						questDescriptions = new string[1];
						break;
					case 6:
						questDescriptions = new string[1];
						break;
					case 7:
						questDescriptions = new string[2];
						break;
					case 8:
						questDescriptions = new string[1];
						break;
				}
				
				// Writes exactly the slots the first switch allocated. The two switches must agree
				// on the count for every level, or this throws IndexOutOfRangeException.
				switch(player.levelManager.levelID){
				case 1:
					questDescriptions[0] = "Find the treasure hidden in the chamber of pain";
					break;
				case 2:
					questDescriptions[0] = "Find the parts of the code to the door hidden in the level of residential";
					questDescriptions[1] = "Find the key to the prison";
					questDescriptions[2] = "Go down the hidden passage to the crypt";
					break;
				case 3:
					questDescriptions[0] = "Find out what strange events are going on in the crypt";
					questDescriptions[1] = "Find the way out from the Crypt";
					break;
				case 4:
					questDescriptions[0] = "Defeat Teutonic patrols stationing in the village";
					questDescriptions[1] = "Get rid of the Guard Commander";
					questDescriptions[2] = "Ask villagers who is responsible for bringing Teutonic Knights to town";
					questDescriptions[3] = "Check Cedrik the merchant's house";
					break;
				case 5:
					questDescriptions[0] = "Go through the secret passage";
					break;
				case 6:
					questDescriptions[0] = "Find your way out of the cellar";
					break;
				case 7:
					questDescriptions[0] = "Defeat the Teutonic Spy and find the key";
					questDescriptions[1] = "Find Cedric";
					break;
				case 8:
					questDescriptions[0] = "Talk to the village leader";
					break;
				}
				// Called after the array is filled so the objectives object picks up the new
				// lines. It runs for any level id as long as objectives exists.
				player.levelManager.objectives.SetTranslation();
			}

			//inventory
			if(player.levelManager.inventory){
				// The inventory is tested as a truth value, not compared with null, and is then
				// asked to redo its own labels. This step does not depend on objectives being
				// present.
				player.levelManager.inventory.translateInventory();
			}

			//extra level descriptions
			switch(player.levelManager.levelID){
				// Level 2 is the only level with extra interface text. TranslateExtraInterface is
				// called only here, after both slots are set. Other levels leave
				// extraLevelDescriptions unchanged, including any array left from an earlier level
				// 2 load.
				case 2:
					extraLevelDescriptions = new string[2];
					extraLevelDescriptions[0] = "Tip";
					extraLevelDescriptions[1] = "Use 2 fingers to rotate camera around your character";
					player.levelManager.TranslateExtraInterface();
					break;
			}
			


		}
	}


	/// <summary>
	/// Polish twin of SetEnglish_levelTranslation, with the same array sizes, slot order and
	/// callback order. A quest added to one must be added at the same index, and with the same
	/// count, in the other.
	/// </summary>
	protected void SetPolish_levelTranslation(){
		if(player.levelManager != null){
			
			//quests
			if(player.levelManager.objectives != null){
				// Sizes match the English switch level by level, so level 2 has three quests in
				// either language, and the quest list has the same length whichever language is
				// loaded.
				switch(player.levelManager.levelID){
				case 1:
					questDescriptions = new string[1];
					break;
				case 2:
					questDescriptions = new string[3];
					break;
				case 3:
					questDescriptions = new string[2];
					break;
				case 4:
					questDescriptions = new string[4];
					break;
				case 5:
					questDescriptions = new string[1];
					break;
				case 6:
					questDescriptions = new string[1];
					break;
				case 7:
					questDescriptions = new string[2];
					break;
				case 8:
					questDescriptions = new string[1];
					break;
				}
				
				switch(player.levelManager.levelID){
				case 1:
					questDescriptions[0] = "Odnajdź skarb ukryty w komnacie bólu";
					break;
				case 2:
					questDescriptions[0] = "Odnajdź fragmenty kodu do drzwi ukryte w poziomie mieszkalnym";
					questDescriptions[1] = "Odnajdź klucz do więzienia";
					questDescriptions[2] = "Zejdź ukrytym przejściem do krypt";
					break;
				case 3:
					questDescriptions[0] = "Dowiedz się co dziwnego dzieje się w krypcie";
					questDescriptions[1] = "Odnajdź wyjście z krypty";
					break;
				case 4:
					questDescriptions[0] = "Pokonaj krzyżackie patrole stacjonujące w wiosce";
					questDescriptions[1] = "Pozbądź się dowódcy straży";
					questDescriptions[2] = "Dowiedz się od mieszkańców wioski kto stoi za sprowadzeniem krzyżaków do miasta";
					questDescriptions[3] = "Zinfiltruj dom kupca Cedryka";
					break;
				case 5:
					questDescriptions[0] = "Przejdź przez sekretne przejście";
					break;
				case 6:
					questDescriptions[0] = "Znajdź wyjście z piwnicy";
					break;
				case 7:
					questDescriptions[0] = "Pokonaj krzyżackiego szpiega i odnajdź klucz";
					questDescriptions[1] = "Znajdź Cedryka";
					break;
				case 8:
					questDescriptions[0] = "Porozmawiaj z sołtysem";
					break;
				}

				// Runs after the Polish lines are in place, for the same reason as in the English
				// version.
				player.levelManager.objectives.SetTranslation();
			}
			
			//inventory
			if(player.levelManager.inventory){
				// Same inventory refresh as the English path. The inventory builds its own
				// localized labels.
				player.levelManager.inventory.translateInventory();
			}

			//extra level descriptions
			switch(player.levelManager.levelID){
				// Same level-2-only rule as the English version. The two slots here hold the
				// Polish heading and tip.
				case 2:
					extraLevelDescriptions = new string[2];
					extraLevelDescriptions[0] = "Podpowiedź";
					extraLevelDescriptions[1] = "Przesuwaj dwa palce jednocześnie, aby obrócić kamerę wokół swojej postaci";
					player.levelManager.TranslateExtraInterface();
					break;
			}
		}
	}
	
	
	/// <summary>
	/// Dispatches on the loaded language to the per-language fun-fact tables. It returns null for
	/// an unrecognised language id as well as for a level id with no entry, so one null check
	/// covers both.
	/// </summary>
	public string[] GetCuriosityText(int levelID){
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return GetCuriosityText_English(levelID);
			case LANGUAGE_ID_POLISH:
				return GetCuriosityText_Polish(levelID);
		}
		return null;
	}
	
	/// <summary>
	/// Builds a new two-element array per call, with slot 0 as the title and slot 1 as the body
	/// text. Only level ids 1 to 7 have an entry; any other id, including 8 and 0, returns null.
	/// </summary>
	public string[] GetCuriosityText_English(int levelID){
		switch(levelID){
			case 1:
				string[] level1curio = new string[2];
				level1curio[0] = "Teutonic Order";
				level1curio[1] = "The Order of Brothers of the German House of Saint Mary in Jerusalem - that was the full name of the Teutonic Knights. The Order was created in 1191 in Holy Land . Later the Knights were brought to Europe by a Hungarian king, Andrew II. Initially, their task was to defend Hungary from the pagan Cumans.In 1228 the Order appeared in Poland. They were invited by Mazovian prince Konrad in order to defeat the pagan old Prussians.";
				return level1curio;
			case 2:
				string[] level2curio = new string[2];
				level2curio[0] = "Ulrich von Junginen";
				level2curio[1] = "The Grand Master of the Teutonic Order in 1407-1410. His brother Konrad von Jungingen, the previous Grand Master, was a skillfull politician who, on his deathbed, warned the Order against choosing Ulrich as the next Master and named his brother a fool. Ulrich was proud and impetuous. He wanted a final showdown with the Polish-Lithuanian Union.";
				return level2curio;
			case 3:
				string[] level3curio = new string[2];
				level3curio[0] = "Wladysław Jagiello";
				level3curio[1] = "The Grand Duke of Lithuania during 1377-1381 and 1382-1401. He became the king of Poland in 1386 by marrying queen Jadwiga. A year earlier he finalized the Polish-Lithuanian Union in Krewo, covenanting to receive baptism (and undertaking the name Wladyslaw), christianizing pagan Lithuania and marrying Jadwiga. Both countries were joined by the conflicts and regular fights with Teutonic Order.";
				return level3curio;
			case 4:
				string[] level4curio = new string[2];
				level4curio[0] = "Witold";
				level4curio[1] = "Wladyslaw Jagiello's cousin. Initially, he fought a fratricidal battle with Jagiello over power in Lithuania (with occasional help from the Teutonic Order). In 1392, after the Ostrow Agreement he was Jagiello's intendant in Lithuania, and in 1401-1430 he was named the Grand Duchy of Lithuania. In 1409, after collaborating with Poland, he supported the anti-Teutonic uprising in Samogitia, which consequently was one of the causes of escalating conflict between Lithuania, Poland and the Order.";
				return level4curio;
			case 5:
				string[] level5curio = new string[2];
				level5curio[0] = "State of the Teutonic Order";
				level5curio[1] = "It was one of the best organizes countries in Medieval Europe. There never were many knights in the Order. In the best period of the state (late 14th c.) there was about 800 of them. However, in their raids against pagans and wars against neighbours they got help from West Europe chivalry and sellsword armies. Most important cities in the State were: Malbork, Konigsberg, and conquered in 1308 Gdansk.";
				return level5curio;
			case 6:
				string[] level6curio = new string[2];
				level6curio[0] = "A day in life of the Teutonic Knight";
				level6curio[1] = "In the Teutonic State, the fast period lasted for 250 days. Everybody had to eat only once a day (before noon), and instead of supper, people got a quick snack: two quarts (approx. 2 litres) of beer of mead. The Teutonic Knights slept in common room and lit candles. They had no beds, so they slept on the floor. Their sleep was short. They went sleep at 8PM, got up for prayers at midnight, and after a short sleep they woke up at 4AM.";
				return level6curio;
			case 7:
				string[] level7curio = new string[2];
				level7curio[0] = "Polish chivalry";
				level7curio[1] = "In the time of war, the king organized an levy in mass, and gathered specific squads of knights (noblemen), townsmen, and peasantry. The most important were the noble knights - the richest, best armed, with their own soldiers. Next were slightly poorer knights-rulers, who served under stronger masters, as well as new knights, appointed from voyts and peasants.";
				return level7curio;
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Same shape and level range as the English table. Each case must put the title at slot 0 and
	/// the body at slot 1, because callers receive the array without knowing the language.
	/// </summary>
	public string[] GetCuriosityText_Polish(int levelID){
		switch(levelID){
			case 1:
				string[] level1curio = new string[2];
				level1curio[0] = "Krzyżacy";
				level1curio[1] = "Zakon Domu Niemieckiego Szpitalników Najświętszej Maryi Panny Jerozolimskiej - tak brzmiała ich pełna nazwa. Ten zakon niemieckich rycerzy powstał w 1191 r. w Ziemi Świętej. Do Europy sprowadził Krzyżaków król węgierski Andrzej II - mieli bronić jego kraj przed najazdami pogańskich Połowców. W 1228 r. na zaproszenie księcia mazowieckiego Konrada zjawili się w Polsce, by ujarzmić pogańskich Prusów.";
				return level1curio;
			case 2:
				string[] level2curio = new string[2];
				level2curio[0] = "Ulrich von Junginen";
				level2curio[1] = "Wielki mistrz zakonu krzyżackiego w latach 1407-1410. Był bratem poprzedniego wielkiego mistrza Konrada von Jungingena, zręcznego polityka, który na łożu śmierci miał ostrzegać braci przed wyborem Ulricha na swego następcę, nazywając go głupcem. Ulrich był dumny i porywczy, parł do ostatecznej rozprawy z połączonymi unią personalną Litwą i Królestwem Polskim.";
				return level2curio;
			case 3:
				string[] level3curio = new string[2];
				level3curio[0] = "Władysław Jagiełło";
				level3curio[1] = "Wielki książę litewski w latach 1377-1381 i 1382-1401, król Polski od 1386 r., w którym to roku poślubił królową Jadwigę. Rok wcześniej zawarł z Polską unię w Krewie, zobowiązując się do przyjęcia chrztu (to na nim dostał imię Władysław), chrystianizacji pogańskiej Litwy i zawarcia małżeństwa z Jadwigą. Oba kraje połączył konflikt z Krzyżakami - toczyły z nimi regularne wojny.";
				return level3curio;
			case 4:
				string[] level4curio = new string[2];
				level4curio[0] = "Witold";
				level4curio[1] = "Brat stryjeczny Władysława Jagiełły, z którym początkowo toczył wojnę o panowanie na Litwie, w czym czasami pomagali mu Krzyżacy. Od 1392 r. i ugody w Ostrowie namiestnik Jagiełły na Litwie, a w latach 1401-1430 Wielki Książę Litewski. W 1409 r. w porozumieniu z Polską poparł antykrzyżackie powstanie na Żmudzi, co było jednym z powodów zaostrzenia relacji obu państw z Zakonem Krzyżackim.";
				return level4curio;
			case 5:
				string[] level5curio = new string[2];
				level5curio[0] = "Państwo krzyżackie";
				level5curio[1] = "Było to jedno z najlepiej zorganizowanych państw średniowiecznej Europy. Braci zakonnych nigdy nie było wielu - w szczytowym okresie pod koniec XIV w. ok. 800. W wyprawach przeciw poganom i wojnach z sąsiadami wspomagali ich jednak rycerze z zachodniej Europy oraz płatne wojska zaciężne. Najważniejsze miasta w ich państwie to Malbork, Królewiec i zdobyty w 1308 r. Gdańsk.";
				return level5curio;
			case 6:
				string[] level6curio = new string[2];
				level6curio[0] = "Dzień z życia Krzyżaka";
				level6curio[1] = "Na terenie państwa zakonnego poszczono aż przez 250 dni. Jadano wówczas tylko raz dziennie (przed południem), a zamiast kolacji każdemu przysługiwała przekąska: dwie kwarty (około 2 litrów) miodu lub piwa. Bracia sypiali we wspólnej komnacie i przy zapalonym świetle. Nie mieli łóżek, spali na posadzce. Krótko spali: kładli się ok. godz. 20, o północy wstawali na mszę, a po krótkim śnie budzili się o 4.";
				return level6curio;
			case 7:
				string[] level7curio = new string[2];
				level7curio[0] = "Rycerstwo polskie";
				level7curio[1] = "Na wojnę król zwoływał przede wszystkim pospolite ruszenie, składające się ze ściśle określonych kontyngentów rycerzy (szlachty), mieszczan i chłopów. Najważniejsi byli rycerze-szlachcice: najbogatsi i najlepiej uzbrojeni, często z własnym orszakiem; biedniejsi rycerze-włodycy służący u możniejszych panów oraz rycerze \"uczynieni\" z plebejów: sołtysów, wójtów, a nawet chłopów.";
				return level7curio;
			default:
				return null;
		}
	}
	
	
	
	//tutorial text
	public void LoadTutorialTranslations(){
		// Loads tutorial text in the current language without the checks SetLanguage makes. The
		// caller needs player.levelManager.tutorial to be set, since both tutorial setters call
		// its SetTranslation. An unknown language id does nothing.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				SetEnglish_tutorial();
				break;
			case LANGUAGE_ID_POLISH:
				SetPolish_tutorial();
				break;
		}
	}
	
	/// <summary>
	/// Fills the 67 tutorial slots, then tells the level's tutorial object to reread them. Slots
	/// are grouped by tutorial step, mostly a heading followed by one or more body lines, with a
	/// few single lines such as 17, 26, 42 and 43, and a longer run from 50 to 55 for the character
	/// window.
	/// </summary>
	protected void SetEnglish_tutorial(){
		// Allocated once and kept. Switching language overwrites this same array, so both setters
		// must write all 67 slots, or lines from the other language remain.
		if(tutorialWords == null){
			tutorialWords = new string[67];
		}

		// Slots 0 to 3 hold the greeting and the skip offer, which come before the numbered steps.
		tutorialWords[0] = "Welcome Assassin";
		tutorialWords[1] = "I will lead you through this level, so you can learn the basics of the game";
		tutorialWords[2] = "Do you want to skip this tutorial?";
		tutorialWords[3] = "You can always turn the help section off by selecting appropriate option from the menu";

		//moving
		tutorialWords[4] = "Moving";
		tutorialWords[5] = "Touch the floor to go to this place";
		
		//assassination
		tutorialWords[6] = "Assassination";
		tutorialWords[7] = "You can attack the opponents who are turned back to you by striking out of hiding";

		//fight
		tutorialWords[8] = "Combat";
		tutorialWords[9] = "Watch the screen and press the buttons that will appear, to strike the opponent";

		//statistics
		tutorialWords[10] = "Statistics";
		tutorialWords[11] = "Health - the current status of your character";
		tutorialWords[12] = "Stamina - is used to carry out attacks and special actions";

		//hide
		tutorialWords[13] = "Hiding";
		tutorialWords[14] = "Hide behind the barrels";
		
		//noise
		tutorialWords[15] = "Luring";
		tutorialWords[16] = "To use firecrackers hold your finger on the floor and move it to the coloured button that will on the screen";
		
		//slay
		tutorialWords[17] = "Attack";
		
		//detection
		tutorialWords[18] = "Detection";
		tutorialWords[19] = "Hide from the enemy's eyesight";

		//knife
		tutorialWords[20] = "Knife throwing";
		tutorialWords[21] = "You can use knives to quickly eleminate your opponents. Hold the area around the enemy and then select the coloured button";
		tutorialWords[22] = "Move forward";
		tutorialWords[23] = "Remember that in each mission you have a limited number of knives";
		
		//active objects
		tutorialWords[24] = "Active objects";
		tutorialWords[25] = "Tap the door and try to open them";

		//lock
		tutorialWords[26] = "Turn the lock left or right";

		//latch
		tutorialWords[27] = "Put the latch in this place";
		tutorialWords[28] = "Latch";
		tutorialWords[29] = "A trap! - don't let the latch stuck here";
		
		//jump
		tutorialWords[30] = "Jump";
		tutorialWords[31] = "Click on the obstacle to jump over it";

		//traps
		tutorialWords[32] = "Traps";
		tutorialWords[33] = "Click on the trap to disarm it";

		//disarm
		tutorialWords[34] = "Disarming traps";
		tutorialWords[35] = "Wait till the pointer is on the green field, then press the button";
		
		//stealth
		tutorialWords[36] = "Stealth";
		tutorialWords[37] = "Hide behind the wall to see the larger area";
		
		//sneak
		tutorialWords[38] = "The perfect moment";
		tutorialWords[39] = "Wait until the opponent turns his back to you and attack him";

		//search
		tutorialWords[40] = "Search";
		tutorialWords[41] = "Click on barrels and select the highlighted button";
		
		//slay2
		tutorialWords[42] = "Attack";
		
		//doors
		tutorialWords[43] = "Walk further";

		//hidden mechanism
		tutorialWords[44] = "Hidden mechanisms";
		tutorialWords[45] = "Click on the floor in front of the door to use a hidden device";
		
		//puzzles
		tutorialWords[46] = "Puzzle";
		// Environment.NewLine splits this into two lines inside one label. It is "\r\n" on Windows
		// and "\n" elsewhere, unlike the literal "\n" used in the level 4 dialog.
		tutorialWords[47] = "Move the blocks using the free space to make a picture" + System.Environment.NewLine + "If you have problems please use a hint";
		
		//normalfight
		tutorialWords[48] = "Normal fight";
		tutorialWords[49] = "Press the buttons of attack and defense";
		
		//character
		tutorialWords[50] = "Character window";
		tutorialWords[51] = "Click on your hero, to open statistics";
		tutorialWords[52] = "Character window";
		tutorialWords[53] = "Here you can find information about the progress of the game";
		tutorialWords[54] = "and several additional statistics for advanced players";
		tutorialWords[55] = "Go to the second tab in the menu";
		
		//quests
		tutorialWords[56] = "Current quests";
		tutorialWords[57] = "On this list you will find information about the missions you must do in a current level";
		tutorialWords[58] = "Go to the last tab";
		
		//skills
		tutorialWords[59] = "Skills";
		tutorialWords[60] = "Numbers in each category represent the number of skill points spent on this category";
		tutorialWords[61] = "Skill points are earned with each character level";
		tutorialWords[62] = "Combat skills affect the damage and defence of your hero";
		tutorialWords[63] = "Assassination skills help you with stealth";
		tutorialWords[64] = "Survival skills increase your endurance";

		//end
		tutorialWords[65] = "Congratulations";
		tutorialWords[66] = "You have completed the tutorial." + System.Environment.NewLine + "You can now open the treasure chest and move on to the next mission";
		
		// Runs last so the tutorial object reads a fully filled array in the new language.
		player.levelManager.tutorial.SetTranslation();
	}	

	/// <summary>
	/// Polish twin of the tutorial setter, with the same 67 indices and the same final callback.
	/// </summary>
	protected void SetPolish_tutorial(){

		if(tutorialWords == null){
			tutorialWords = new string[67];
		}
		
		// The Polish greeting spans two lines, where the English text at slot 0 is a single line,
		// so the label showing it needs room for both.
		tutorialWords[0] = "Witaj w grze" + System.Environment.NewLine + "Shadow Assassin";
		tutorialWords[1] = "Pokieruję Ciebie przez ten poziom, tak abyś nauczył się podstaw gry";
		tutorialWords[2] = "Czy chcesz pominąć samouczek?";
		tutorialWords[3] = "W każdej chwili możesz wyłączyć pomoc wybierając odpowiednią opcję z menu";
		
		//moving
		tutorialWords[4] = "Poruszanie";
		tutorialWords[5] = "Dotknij podłogę, aby przejść w to miejsce";
		
		//assassination
		tutorialWords[6] = "Skrytobójstwo";
		tutorialWords[7] = "Przeciwników odwróconych do Ciebie plecami możesz zaatakować z ukrycia";
		
		//fight
		tutorialWords[8] = "Walka";
		tutorialWords[9] = "Obserwuj ekran i wciskaj pojawiające się na nim przyciski, aby zadać cios przeciwnikowi";
		
		//statistics
		tutorialWords[10] = "Statystyki";
		tutorialWords[11] = "Zdrowie - przedstawia aktualny stan twojego bohatera";
		tutorialWords[12] = "Kondycja - jest używana do wykonywania ataków i akcji specjalnych";
		
		//hide
		tutorialWords[13] = "Ukrycie";
		tutorialWords[14] = "Schowaj się za beczkami";
		
		//noise
		tutorialWords[15] = "Zwabienie";
		tutorialWords[16] = "Aby użyć petardy przytrzymaj palec na oznaczonej podłodze i przesuń go w kierunku kolorowego przycisku, który pojawi się na ekranie";
		
		//slay
		tutorialWords[17] = "Zaatakuj";
		
		//detection
		tutorialWords[18] = "Wykrycie";
		tutorialWords[19] = "Ukrywaj się przed zasięgiem wzroku przeciwnika";
		
		//knife
		tutorialWords[20] = "Rzut nożem";
		tutorialWords[21] = "Do szybkiego wyeliminowania przeciwnika możesz używać noży. Przytrzymaj obszar przy przeciwniku, a następnie wybierz oznaczony kolorem przycisk";
		tutorialWords[22] = "Podejdź dalej";
		tutorialWords[23] = "Pamiętaj, że w każdej misji masz ograniczoną ilość noży";
		
		//active objects
		tutorialWords[24] = "Obiekty aktywne";
		tutorialWords[25] = "Naciśnij na drzwi, aby spróbować je otworzyć";
		
		//lock
		tutorialWords[26] = "Obracaj zamek w odpowiednią stronę";

		//latch
		tutorialWords[27] = "Skieruj zapadkę w to miejsce";
		tutorialWords[28] = "Zapadka";
		tutorialWords[29] = "Zapadnia - uważaj, aby zapadka w niej nie utknęła";
		
		//jump
		tutorialWords[30] = "Skok";
		tutorialWords[31] = "Naciśnij na przeszkodę, aby przeskoczyć nad nią";

		//traps
		tutorialWords[32] = "Pułapki";
		tutorialWords[33] = "Naciśnij na pułapkę, aby ją rozbroić";

		//disarm
		tutorialWords[34] = "Rozbrajanie pułapki";
		tutorialWords[35] = "Poczekaj, aż wskaźnik znajdzie się na zielonym polu i wciśnij przycisk";
		
		//stealth
		tutorialWords[36] = "Skradanie";
		tutorialWords[37] = "Schowaj się za ścianą, aby zobaczyć większy obszar";
		
		//sneak
		tutorialWords[38] = "Idealny moment";
		tutorialWords[39] = "Poczekaj, aż przeciwnik odwróci się do Ciebie plecami i zaatakuj go";
		
		//search
		tutorialWords[40] = "Przeszukiwanie";
		tutorialWords[41] = "Naciśnij na beczki i wybierz zaznaczony kolorem przycisk";
		
		//slay2
		tutorialWords[42] = "Zaatakuj";
		
		//doors
		tutorialWords[43] = "Podejdź dalej";

		//hidden mechanism
		tutorialWords[44] = "Ukryte mechanizmy";
		tutorialWords[45] = "Naciśnij na podłogę przed drzwiami, aby użyć ukrytego urządzenia";
		
		//puzzles
		tutorialWords[46] = "Puzzle";
		tutorialWords[47] = "Przesuwaj bloki w wolne miejsce, tak aby ułożyć z nich rysunek." + System.Environment.NewLine + "Jeśli masz problemy skorzystaj z podpowiedzi";
		
		//normalfight
		tutorialWords[48] = "Normalna walka";
		tutorialWords[49] = "Wciskaj odpowiednie przyciski ataku i obrony";
		
		//character
		tutorialWords[50] = "Okno postaci";
		tutorialWords[51] = "Naciśnij na obszar przy swoim bohaterze, aby otworzyć okno statystyk";
		tutorialWords[52] = "Okno postaci";
		tutorialWords[53] = "Znajdziesz tutaj informacje o postępie w grze";
		tutorialWords[54] = "oraz kilka dodatkowych statystyk dla zaawansowanych graczy";
		tutorialWords[55] = "Przejdź do drugiej zakładki w menu";
		
			//quests
		tutorialWords[56] = "Aktualne zadania";
		tutorialWords[57] = "Na liście znajdziesz informacje o misjach, które musisz wykonać w danym poziomie";
		tutorialWords[58] = "Przejdź do ostatniej zakładki";
		
		//skills
		tutorialWords[59] = "Umiejętności";
		tutorialWords[60] = "Liczby przy każdej z kategorii oznaczają ilość wydanych punktów umiejętności w danej dziedzinie";
		tutorialWords[61] = "Punkty umiejętności zdobywane są z każdym poziomem doświadczenia";
		tutorialWords[62] = "Umiejętności walki wpływają na obrażenia i obronę twojego bohatera";
		tutorialWords[63] = "Umiejętności skrytobójstwa to techniki pomagające przy skradaniu";
		tutorialWords[64] = "Umiejętności przetrwania zwiększają twoją wytrzymałość";
		
		//end
		tutorialWords[65] = "Gratulacje";
		tutorialWords[66] = "Ukończyłeś właśnie samouczek." + System.Environment.NewLine + "Możesz teraz otworzyć skrzynię ze skarbem i przejść do kolejnej misji";
		
		// Last step again, so the tutorial object sees only Polish text.
		player.levelManager.tutorial.SetTranslation();
	}

	/// <summary>
	/// Name of the loaded language, read from languageNames. Throws IndexOutOfRangeException if
	/// actualLanguage is anything other than 0 or 1.
	/// </summary>
	public string getCurrentLanguageName(){
		return languageNames[actualLanguage];
	}

	//system text
	protected void SetEnglish_system(){
		// Slots 0 and 1 are the same rotate prompt, with and without a second line about the
		// gyroscope. Slots 2 and 8 also carry a second line through Environment.NewLine.
		systemWords[0] = "Rotate" + System.Environment.NewLine + "Gyroscope enabled";
		systemWords[1] = "Rotate";
		
		systemWords[2] = "Failure" + System.Environment.NewLine + "Try again";
		systemWords[3] = "Success";
		systemWords[4] = "I can't get there";
		systemWords[5] = "There is nothing special";
		systemWords[6] = "There is nothing to use";
		
		systemWords[7] = "There is nothing here to jump over";
		systemWords[8] = "Failure" + System.Environment.NewLine + "Starting normal fight";
		systemWords[9] = "I need to rest for a while";
		
		systemWords[10] = "Prepare for fight";
		systemWords[11] = "Prepare";
		systemWords[12] = "There is no trap";
		systemWords[13] = "Failure";
		
		systemWords[14] = "I do'nt have throwing knives";
		systemWords[15] = "Enabled";
		systemWords[16] = "Disabled";
		systemWords[17] = "Loading...";
		systemWords[18] = "Move puzzles in the free space to create the picture presented below";
		systemWords[19] = "Find hidden code on the upper floor";
		systemWords[20] = "Swipe";
		
		systemWords[21] = "Correct";
		systemWords[22] = "Incorrect";
		systemWords[23] = "Get ready to fight the prison guard";
		systemWords[24] = "Training";
		systemWords[25] = "Chapter";
		systemWords[26] = "Be careful not to press the red shields. They will deal you damage";

		systemWords[27] = "Buy for";
		systemWords[28] = "Coming Soon";
		systemWords[29] = "Not enought energy";

		systemWords[30] = "Sale";
	}
	
	/// <summary>
	/// Polish system text in the same 31 slots. A slot written in only one of the two setters keeps
	/// the other language's text after a switch, or null if it was never written.
	/// </summary>
	protected void SetPolish_system(){
		systemWords[0] = "Obracaj" + System.Environment.NewLine + "Żyroskop włączony";
		systemWords[1] = "Obracaj";

		systemWords[2] = "Niepowodzenie" + System.Environment.NewLine + "Spróbuj ponownie";
		systemWords[3] = "Sukces";
		systemWords[4] = "Nie mogę się tam dostać";
		systemWords[5] = "Nie ma tutaj nic specjalnego";
		systemWords[6] = "Nie ma tutaj niczego do użycia";
		
		systemWords[7] = "Nie ma tutaj niczego nad czym można przeskoczyć";
		systemWords[8] = "Porażka" + System.Environment.NewLine + "Rozpoczęto normalną walkę";
		systemWords[9] = "Muszę chwilę odpocząć";
		
		systemWords[10] = "Przygotuj się do walki";
		systemWords[11] = "Przygotuj się";
		systemWords[12] = "Nie znalazłem żadnej pułapki";
		systemWords[13] = "Niepowodzenie";
		
		systemWords[14] = "Nie mam już noży do rzucania";
		systemWords[15] = "Włączony";
		systemWords[16] = "Wyłączony";
		systemWords[17] = "Wczytywanie...";
		systemWords[18] = "Przesuwaj puzzle w wolne miejsce w taki sposób aby ułożyć poniższy rysunek";
		systemWords[19] = "Odnajdź kod ukryty na górnym piętrze";
		systemWords[20] = "Przesuń";
		
		systemWords[21] = "Poprawnie";
		systemWords[22] = "Nieprawidłowo";
		systemWords[23] = "Przygotuj się do walki ze strażnikiem więzienia";
		systemWords[24] = "Trening";
		systemWords[25] = "Rozdział";
		systemWords[26] = "Uważaj, aby nie naciskać czerwonych tarcz. Spowodują one atak na Twoją postać";

		systemWords[27] = "Kup za";
		systemWords[28] = "Już Wkrótce";
		systemWords[29] = "Nie mam wystarczającej energii";

		systemWords[30] = "Okazja";
	}

	//button text
	protected void SetEnglish_buttons(){
		// Slot 0 is an empty label. Slots 1 to 8 name actions, 9 to 12 the character, inventory,
		// journal and skills tabs, and 13 and 14 talking and the special strike.
		buttonWords[0] = string.Empty;
		buttonWords[1] = "Jump";
		buttonWords[2] = "Knife";
		buttonWords[3] = "Attack";
		buttonWords[4] = "Firecracker";
		buttonWords[5] = "Move";
		buttonWords[6] = "Disarm";
		buttonWords[7] = "Use";
		buttonWords[8] = "Search";
		
		buttonWords[9] = "Character";
		buttonWords[10] = "Inventory";
		buttonWords[11] = "Journal";
		buttonWords[12] = "Skills";
		
		buttonWords[13] = "Speak";
		buttonWords[14] = "Shadow Strike";
	}
	
	/// <summary>
	/// Same slot layout as the English buttons, so a button bound to an index shows the matching
	/// Polish label.
	/// </summary>
	protected void SetPolish_buttons(){
		buttonWords[0] = string.Empty;
		buttonWords[1] = "Skok";
		buttonWords[2] = "Nóż";
		buttonWords[3] = "Atak";
		buttonWords[4] = "Petarda";
		buttonWords[5] = "Poruszanie";
		buttonWords[6] = "Rozbrajanie";
		buttonWords[7] = "Użycie";
		buttonWords[8] = "Przeszukiwanie";

		buttonWords[9] = "Postać";
		buttonWords[10] = "Ekwipunek";
		buttonWords[11] = "Dziennik";
		buttonWords[12] = "Umiejętności";
		
		buttonWords[13] = "Porozmawiaj";
		buttonWords[14] = "Cios Cienia";
	}

	//search text
	protected void SetEnglish_search(){
		// Examine texts whose meaning is fixed only by index. Reordering them changes what every
		// object using a given index shows, and the Polish setter must follow the same order.
		searchWords[0] = "Looks like a normal floor";
		searchWords[1] = "I see a lot of human bones at the bottom of the hole";
		searchWords[2] = "Large metal door, I can try to open them";
		searchWords[3] = "A pile of empty barrels";
		searchWords[4] = "Table and some empty vessels";
		
		searchWords[5] = "Candles set on a candlestick";
		searchWords[6] = "Regular torch";
		searchWords[7] = "I found some gold coins";
		searchWords[8] = "There is a lot of bones on a floor";
		searchWords[9] = "Strange puzzle hidden in the floor";
		
		searchWords[10] = "A large wooden door, there must be a way to open them";
		searchWords[11] = "A warrior, I wonder what is his experience level";
		searchWords[12] = "The door has no lock, but there is a strange mechanism hidden in the floor";
		searchWords[13] = "A trap - looks like a standard model from Mr. Rogers's DIY store";
		searchWords[14] = "Mysterious chest, I wonder what's inside";
		
		searchWords[15] = "I found what I came here for";
		searchWords[16] = "The chest seems to be empty";
		searchWords[17] = "Stairs";
		searchWords[18] = "Door";
		searchWords[19] = "Barrel, nothing interesting";
		
		searchWords[20] = "Standard container";
		searchWords[21] = "Looks like a normal bed, now is not the time to rest";
		searchWords[22] = "Normal table";
		searchWords[23] = "I found some gold and a note";
		searchWords[24] = "Containers with food";
		
		searchWords[25] = "Fire pit. The coal in the middle is still smoldering";
		searchWords[26] = "... and more barrels";
		searchWords[27] = "Vase";
		searchWords[28] = "I found a note";
		searchWords[29] = "Nothing here";
		
		searchWords[30] = "Chair";
		searchWords[31] = "A barrel with weapons inside";
		searchWords[32] = "Sacks";
		searchWords[33] = "The throne is placed on an elevation";
		searchWords[34] = "Sealed letter";
		
		searchWords[35] = "I found the key";
		searchWords[36] = "A strange mechanism is hidden inside the wall";
		searchWords[37] = "I found the entry into the crypt";
		searchWords[38] = "Closed door";
		searchWords[39] = "I need a key";
		
		searchWords[40] = "It's open";
		searchWords[41] = "A column";
		searchWords[42] = "I can't open that yet";
		searchWords[43] = "On the wall, there is a stone head of the dragon";
		searchWords[44] = "There are strange hollows in the floor";
		
		searchWords[45] = "One frightening skeleton";
		searchWords[46] = "Empty boxes";
		searchWords[47] = "A coffin";
		searchWords[48] = "An empty sarcophagus";
		searchWords[49] = "The lid of the sarcophagus";
		
		searchWords[50] = "An old broken door";
		searchWords[51] = "Strange transition";
		searchWords[52] = "I found the exit";
		searchWords[53] = "Tavern";
		searchWords[54] = "House";
		
		searchWords[55] = "Grass";
		searchWords[56] = "Mill";
		searchWords[57] = "Town Hall";
		searchWords[58] = "Bakery";
		searchWords[59] = "Lantern";
		
		searchWords[60] = "City walls";
		searchWords[61] = "Anvil";
		searchWords[62] = "Willow";
		searchWords[63] = "I don't think it's a good idea";
		searchWords[64] = "Villager";
		
		searchWords[65] = "It looks like some kind of mechanism";
		searchWords[66] = "The door has no lock, there should be an opening mechanism nearby";
		searchWords[67] = "I've never seen anything like it";
		searchWords[68] = "I found a dagger";
		searchWords[69] = "I's Cedrik";
	}
	
	/// <summary>
	/// Polish examine texts, index for index with the English list, 0 to 69.
	/// </summary>
	protected void SetPolish_search(){
		searchWords[0] = "Wygląda na normalną podłogę";
		searchWords[1] = "W tej dziurze znajduje się mnóstwo ludzkich kości";
		searchWords[2] = "Wielkie metalowe drzwi, mogę spróbować je otworzyć";
		searchWords[3] = "Sterta pustych beczek";
		searchWords[4] = "Stół, a na nim puste naczynia";

		searchWords[5] = "Świece ustawione w lichtarzu";
		searchWords[6] = "Normalna pochodnia";
		searchWords[7] = "Znalazłem kilka złotych monet";
		searchWords[8] = "Na podłodze jest porozrzucanych dużo kości";
		searchWords[9] = "Dziwna układanka ukryta w podłodze";

		searchWords[10] = "Wielkie drewniane drzwi, musi być jakiś sposób, aby je otworzyć";
		searchWords[11] = "Wojownik, zastanawiam się jaki ma poziom doświadczenia";
		searchWords[12] = "Drzwi nie mają żadnego zamka, ale na podłodze jest ukryty dziwny mechanizm";
		searchWords[13] = "Pułapka - wygląda na standardowy model ze sklepu Pana Rogersa złóż-to-sam";
		searchWords[14] = "Tajemniczy kufer, ciekawe co jest w środku";

		searchWords[15] = "Znalazłem to po co tutaj przyszedłem";
		searchWords[16] = "Kufer, wydaje się być pusty";
		searchWords[17] = "Schody";
		searchWords[18] = "Drzwi";
		searchWords[19] = "Beczka, nic ciekawego";

		searchWords[20] = "Standardowy kontener";
		searchWords[21] = "Wygląda na normalne łóżko, nie pora teraz na odpoczynek";
		searchWords[22] = "Normalny stół";
		searchWords[23] = "Znalazłem trochę złota i notatkę";
		searchWords[24] = "Pojemniki z jedzeniem";

		searchWords[25] = "Palenisko. Węgiel w środku jest jeszcze rozżarzony";
		searchWords[26] = "... i więcej beczek";
		searchWords[27] = "Waza";
		searchWords[28] = "Znalazłem notatkę";
		searchWords[29] = "Nic tu nie ma";

		searchWords[30] = "Krzesło";
		searchWords[31] = "Beczka z rozrzuconą bronią";
		searchWords[32] = "Worki";
		searchWords[33] = "Na podwyższeniu jest ustawiony tron";
		searchWords[34] = "Zapieczętowany list";

		searchWords[35] = "Znalazłem klucz";
		searchWords[36] = "W ścianie ukryty jest dziwny mechanizm";
		searchWords[37] = "Odnalazłem zejście do krypt";
		searchWords[38] = "Zamknięte drzwi";
		searchWords[39] = "Potrzebuję klucza";

		searchWords[40] = "Otwarte";
		searchWords[41] = "Kolumna";
		searchWords[42] = "Jeszcze nie mogę tego otworzyć";
		searchWords[43] = "Na ścianie jest umieszczona kamienna głowa smoka";
		searchWords[44] = "Na podłodze są umieszczone dziwne wgłębienia";

		searchWords[45] = "Przerażający szkielet";
		searchWords[46] = "Puste skrzynie";
		searchWords[47] = "Trumna";
		searchWords[48] = "Pusty sarkofag";
		searchWords[49] = "Wieko od sarkofagu";

		searchWords[50] = "Stare zepsute drzwi";
		searchWords[51] = "Dziwne przejście";
		searchWords[52] = "Znalazłem wyjście";
		searchWords[53] = "Tawerna";
		searchWords[54] = "Dom";

		searchWords[55] = "Trawa";
		searchWords[56] = "Młyn";
		searchWords[57] = "Ratusz";
		searchWords[58] = "Piekarnia";
		searchWords[59] = "Latarnia";

		searchWords[60] = "Mury miejskie";
		searchWords[61] = "Kowadło";
		searchWords[62] = "Wierzba";
		searchWords[63] = "Nie wydaje mi się to dobrym pomysłem";
		searchWords[64] = "Mieszkaniec wioski";

		searchWords[65] = "Wygląda na jakiś mechanizm";
		searchWords[66] = "Drzwi nie mają żadnego zamka, gdzieś powinien być ukryty otwierający mechanizm";
		searchWords[67] = "Nigdy nie widziałem czegoś takiego";
		searchWords[68] = "Znalazłem nóż";
		searchWords[69] = "To Cedryk";
	}

	
	/// <summary>
	/// Skill tooltips with Unity rich-text color tags around the numbers. The tags are plain
	/// characters here and are only styled when a text component with rich text enabled shows them.
	/// Row 0 holds the combat skills, slots 0 to 10.
	/// </summary>
	protected void SetEnglish_skillDescriptions(){
		menuSkillDescriptions[0][0] = "+<color=#00ff00>5</color>% points of damage done";
		menuSkillDescriptions[0][1] = "+<color=#00ff00>10</color>% points of damage done";
		menuSkillDescriptions[0][2] = "+<color=#00ff00>15</color>% points of damage done";
		
		menuSkillDescriptions[0][3] = "+<color=#00ff00>5</color>% attack speed";
		menuSkillDescriptions[0][4] = "+<color=#00ff00>15</color>% attack speed";

		menuSkillDescriptions[0][5] = "Increases the time of showing defence buttons by <color=#00ff00>5</color>%";
		menuSkillDescriptions[0][6] = "Increases the time of showing defence buttons by <color=#00ff00>10</color>%";
		
		menuSkillDescriptions[0][7] = "<color=#00ff00>Enrage</color> [activated] - +<color=#00ff00>50</color>% attack speed for <color=#00ff00>5</color> seconds";

		menuSkillDescriptions[0][8] = "Increased chance of <color=#00ff00>special attack</color>";
		
		menuSkillDescriptions[0][9] = "<color=#00ff00>5</color>% chance of revenge when defending";
		menuSkillDescriptions[0][10] = "<color=#00ff00>15</color>% chance of revenge when defending";
		
		
		//assassination
		menuSkillDescriptions[1][0] = "Increases the time of showing attack buttons by <color=#00ff00>10</color>%";
		// Row 1 holds the assassination skills. Slot 0 is written just above this line, and slots
		// 1 to 3 are the three movement-speed steps.
		menuSkillDescriptions[1][1] = "Increases movement speed by <color=#00ff00>5</color>%";
		menuSkillDescriptions[1][2] = "Increases movement speed by <color=#00ff00>10</color>%";
		menuSkillDescriptions[1][3] = "Increases movement speed by <color=#00ff00>15</color>%";
		
		menuSkillDescriptions[1][4] = "Start with <color=#00ff00>2</color> throwing knifes";
		menuSkillDescriptions[1][5] = "Start with <color=#00ff00>3</color> throwing knifes";
		
		menuSkillDescriptions[1][6] = "More damage from Assassination";
		menuSkillDescriptions[1][7] = "<color=#00ff00>Shadow Slash</color> [activated] - teleport to your opponent and hit";
		
		menuSkillDescriptions[1][8] = "Throwing stones can now stun the opponent for <color=#00ff00>1</color> second";
		
		menuSkillDescriptions[1][9] = "Increases movement speed by <color=#00ff00>15</color>% for <color=#00ff00>5</color> seconds after killing opponent";
		menuSkillDescriptions[1][10] = "<color=#00ff00>Chronos</color> [activated] - time around you slows down for <color=#00ff00>1</color> second";
		
		
		//survival
		menuSkillDescriptions[2][0] = "+<color=#00ff00>10</color> Health Points";
		// Row 2 holds the survival skills, from the health steps at 0 to 2 to the once-per-mission
		// recovery at slot 10.
		menuSkillDescriptions[2][1] = "+<color=#00ff00>20</color> Health Points";
		menuSkillDescriptions[2][2] = "+<color=#00ff00>40</color> Health Points";
		
		menuSkillDescriptions[2][3] = "+<color=#00ff00>25</color> Stamina Points";
		
		menuSkillDescriptions[2][4] = "+<color=#00ff00>10</color> Armor Points";
		menuSkillDescriptions[2][5] = "+<color=#00ff00>20</color> Armor Points";
		
		menuSkillDescriptions[2][6] = "<color=#00ff00>Terror</color> [activate] - stuns enemies during the fight for <color=#00ff00>2</color> seconds";
		menuSkillDescriptions[2][7] = "<color=#00ff00>Terror</color> [activate] - stuns enemies during the fight for <color=#00ff00>4</color> seconds";
		menuSkillDescriptions[2][8] = "<color=#00ff00>10</color>% chance of killing your opponent after using <color=#00ff00>terror</color>";
		menuSkillDescriptions[2][9] = "Restores <color=#00ff00>25</color> Health Points after using <color=#00ff00>terror</color>";
		
		menuSkillDescriptions[2][10] = "<color=#00ff00>Immortal</color> - after fatal damage you restore <color=#00ff00>20</color>% of health points (<color=#00ff00>1</color> charge available per mission)";
	}

	/// <summary>
	/// Polish tooltips with the same rows, slots and tags. The numbers inside the tags have to
	/// match the English ones, since both describe the same skill value.
	/// </summary>
	protected void SetPolish_skillDescriptions(){
		menuSkillDescriptions[0][0] = "+<color=#00ff00>5</color>% punktów zadawanych obrażeń";
		menuSkillDescriptions[0][1] = "+<color=#00ff00>10</color>% punktów zadawanych obrażeń";
		menuSkillDescriptions[0][2] = "+<color=#00ff00>15</color>% punktów zadawanych obrażeń";
		
		menuSkillDescriptions[0][3] = "+<color=#00ff00>5</color>% do szybkości ataku";
		menuSkillDescriptions[0][4] = "+<color=#00ff00>15</color>% do szybkości ataku";
		
		menuSkillDescriptions[0][5] = "Zwiększa czas pokazywania się przycisków obrony o <color=#00ff00>5</color>%";
		menuSkillDescriptions[0][6] = "Zwiększa czas pokazywania się przycisków obrony o <color=#00ff00>10</color>%";
		
		menuSkillDescriptions[0][7] = "<color=#00ff00>Rozwścieczenie</color> [aktywowany] - +<color=#00ff00>50</color>% do szybkości ataku przez <color=#00ff00>5</color> sekund";
		
		menuSkillDescriptions[0][8] = "Zwiększona szansa na zadanie <color=#00ff00>specjalnego ataku</color>";
		
		menuSkillDescriptions[0][9] = "<color=#00ff00>5</color>% szansy na odwet podczas obrony";
		menuSkillDescriptions[0][10] = "<color=#00ff00>15</color>% szansy na odwet podczas obrony";



		//assassination
		menuSkillDescriptions[1][0] = "Zwiększa czas pokazywania się przycisków ataku o <color=#00ff00>10</color>%";
		menuSkillDescriptions[1][1] = "Zwiększenie szybkości poruszania się o <color=#00ff00>5</color>%";
		menuSkillDescriptions[1][2] = "Zwiększenie szybkości poruszania się o <color=#00ff00>10</color>%";
		menuSkillDescriptions[1][3] = "Zwiększenie szybkości poruszania się o <color=#00ff00>15</color>%";

		menuSkillDescriptions[1][4] = "Rozpoczynasz z <color=#00ff00>2</color> nożami do rzucania";
		menuSkillDescriptions[1][5] = "Rozpoczynasz z <color=#00ff00>3</color> nożami do rzucania";

		menuSkillDescriptions[1][6] = "Więcej obrażeń ze Skrytobójstwa";
		menuSkillDescriptions[1][7] = "<color=#00ff00>Cios Cienia</color> [aktywowany] - teleportacja do przeciwnika i uderzenie";

		menuSkillDescriptions[1][8] = "Rzut kamieniem może teraz ogłuszyć przeciwnika na <color=#00ff00>1</color> sekundę";

		menuSkillDescriptions[1][9] = "Zwiększenie szybkości poruszania się o <color=#00ff00>15</color>% na <color=#00ff00>5</color> sekund po zabiciu przeciwnika";
		menuSkillDescriptions[1][10] = "<color=#00ff00>Chronos</color> [aktywowany] - czas wokół Ciebie zostaje spowolniony na <color=#00ff00>1</color> sekundę";



		//survival
		menuSkillDescriptions[2][0] = "+<color=#00ff00>10</color> Punktów Zdrowia";
		menuSkillDescriptions[2][1] = "+<color=#00ff00>20</color> Punktów Zdrowia";
		menuSkillDescriptions[2][2] = "+<color=#00ff00>40</color> Punktów Zdrowia";
		
		menuSkillDescriptions[2][3] = "+<color=#00ff00>25</color> Punktów Kondycji";
		
		menuSkillDescriptions[2][4] = "+<color=#00ff00>10</color> Punktów Pancerza";
		menuSkillDescriptions[2][5] = "+<color=#00ff00>20</color> Punktów Pancerza";
		
		menuSkillDescriptions[2][6] = "<color=#00ff00>Terror</color> [aktywowany] - w trakcie walki ogłusza przeciwników na <color=#00ff00>2</color> sekundy";
		menuSkillDescriptions[2][7] = "<color=#00ff00>Terror</color> [aktywowany] - w trakcie walki ogłusza przeciwników na <color=#00ff00>4</color> sekundy";
		menuSkillDescriptions[2][8] = "<color=#00ff00>10</color>% szansy na zabicie przeciwnika po użyciu <color=#00ff00>terroru</color>";
		menuSkillDescriptions[2][9] = "Przywrócenie <color=#00ff00>25</color> Punktów Życia po użyciu <color=#00ff00>terroru</color>";
		
		menuSkillDescriptions[2][10] = "<color=#00ff00>Nieśmiertelny</color> - po śmiertelnym ciosie zostanie przywrócone <color=#00ff00>20</color>% Punktów Zdrowia (dostępny <color=#00ff00>1</color> ładunek na misję)";
	}


	//menu text
	protected void SetEnglish_menu(){
		// Menu text grouped by screen: main menu 0 to 3, intro skip 4 and 5, settings 6 to 11,
		// pause 12 to 16, skill and character panels 17 to 39, then confirmations, results and
		// advert dialogs from 40 on.
		menuWords[0] = "Start";
		menuWords[1] = "Language";
		menuWords[2] = "Settings";
		menuWords[3] = "Quit";
		
		menuWords[4] = "Skip";
		menuWords[5] = "Are you sure you want to skip the introduction?";
		
		menuWords[6] = "Gyroscope";
		menuWords[7] = "Sounds";
		menuWords[8] = "Music";
		menuWords[9] = "Defaults";
		
		menuWords[10] = "Restore defaults";
		menuWords[11] = "Do you want to restore default settings?";
		
		menuWords[12] = "Resume";
		menuWords[13] = "Continue";
		menuWords[14] = "Main Menu";
		menuWords[15] = "Are you sure you want to leave the game?";
		
		menuWords[16] = "Back to Main Menu";
		menuWords[17] = "Skills";
		menuWords[18] = "Combat";
		menuWords[19] = "Assassination";
		menuWords[20] = "Endurance";
		
		// Ends with a colon and a space so the remaining point count can be appended directly. The
		// Polish text at the same slot ends the same way.
		menuWords[21] = "Skill points left: ";
		menuWords[22] = "Character";
		menuWords[23] = "Journal";
		menuWords[24] = "Inventory";
		menuWords[25] = "Level";
		
		menuWords[26] = "Experience";
		menuWords[27] = "Strength";
		menuWords[28] = "Dexterity";
		menuWords[29] = "Damage";
		menuWords[30] = "Health";
		
		menuWords[31] = "Stamina";
		menuWords[32] = "Armor";
		menuWords[33] = "Knives";
		menuWords[34] = "Assassin";
		menuWords[35] = "Basic";
		
		menuWords[36] = "Additional";
		menuWords[37] = "Stats";
		menuWords[38] = "Inventory window is not available in this version";
		menuWords[39] = "Quest window is not available in this version";
		
		menuWords[40] = "Reset progress";
		menuWords[41] = "Are you sure you want reset all your progress in game? That operation cannot be reversed!";
		
		menuWords[42] = "Skip Tutorial";
		menuWords[43] = "Are you sure you want to skip tutorial? If this is your first play, we recommend you to start with it";
		
		menuWords[44] = "You're dead";
		menuWords[45] = "Start level from the beginning";
		
		menuWords[46] = "Level completed";
		menuWords[47] = "Rate";
		menuWords[48] = "Experience gained";
		menuWords[49] = "Skill points";
		menuWords[50] = "You have free skill points. Do you want to distribute them now?";
		
		menuWords[51] = "Restart level";
		menuWords[52] = "Current progress in this mission will be deleted. Do you want to continue?";
		
		menuWords[53] = "Congratulations";
		menuWords[54] = "You completed all the levels of the game. More missions coming soon!";
		
		menuWords[55] = "Skip the riddle";
		menuWords[56] = "Do you want to see advertising to skip the puzzle?";
		
		menuWords[57] = "Error";
		menuWords[58] = "We can't connect to advertisements server";
		
		menuWords[59] = "Connecting";
		menuWords[60] = "...";
		
		menuWords[61] = "Bonus";
		menuWords[62] = "See advertisement to receive an additional 10 points of armor";
		menuWords[63] = "See advertisement to receive additional throwing knife";
		menuWords[64] = "See advertisement to receive extra 25 points condition";
		
		menuWords[65] = "Additional Experience";
		menuWords[66] = "See advertisement for more experience";
		
		menuWords[67] = "Advertisement has been stopped";

		menuWords[69] = "Map";
		menuWords[70] = "Notes";
		menuWords[71] = "Upper Floor";

		menuWords[72] = "Are you sure you want to leave game?";
		menuWords[73] = "completed";

		menuWords[74] = "This is a secret message from the Shadows Unit. Only those who are apprised will know that I have finished the next level of Shadow Assassin";
		menuWords[75] = "Shadow Assassin";
		menuWords[76] = "Save and Quit";
	}

	protected void SetPolish_menu(){
		// Polish menu text in the same slot layout as SetEnglish_menu, slot for slot.
		menuWords[0] = "Rozpocznij";
		menuWords[1] = "Język";
		menuWords[2] = "Ustawienia";
		menuWords[3] = "Wyjście";
		
		menuWords[4] = "Pomiń";
		menuWords[5] = "Czy na pewno chcesz pominąć scenę początkową?";
		
		menuWords[6] = "Żyroskop";
		menuWords[7] = "Dźwięki";
		menuWords[8] = "Muzyka";
		menuWords[9] = "Domyślne";
		
		menuWords[10] = "Przywróć domyślne";
		menuWords[11] = "Czy chcesz przywrócić ustawienia domyślne?";
		
		menuWords[12] = "Wznów";
		menuWords[13] = "Kontynuuj";
		menuWords[14] = "Menu Główne";
		menuWords[15] = "Czy na pewno chcesz opuścić grę?";
		
		menuWords[16] = "Powrót do Menu Głównego";
		menuWords[17] = "Umiejętności";
		menuWords[18] = "Walka";
		menuWords[19] = "Skrytobójstwa";
		menuWords[20] = "Wytrzymałość";
		
		menuWords[21] = "Niewykorzystane: ";
		menuWords[22] = "Postać";
		menuWords[23] = "Dziennik";
		menuWords[24] = "Ekwipunek";
		menuWords[25] = "Poziom";
		
		menuWords[26] = "Doświadczenie";
		menuWords[27] = "Siła";
		menuWords[28] = "Zręczność";
		menuWords[29] = "Obrażenia";
		menuWords[30] = "Zdrowie";
		
		menuWords[31] = "Kondycja";
		menuWords[32] = "Pancerz";
		menuWords[33] = "Noże";
		menuWords[34] = "Skrytobójca";
		menuWords[35] = "Podstawowe";
		
		menuWords[36] = "Dodatkowe";
		menuWords[37] = "Statystyki";
		menuWords[38] = "Okno ekwipunku jest niedostępne w tej wersji";
		menuWords[39] = "Okno zadań jest niedostępne w tej wersji";
		
		menuWords[40] = "Wymaż postęp";
		menuWords[41] = "Czy na pewno chcesz wymazać cały swój postęp w grze? Ta operacja nie będzie mogła być cofnięta!";
		
		menuWords[42] = "Pomiń Samouczek";
		menuWords[43] = "Czy na pewno chcesz pominąć samouczek? Jeśli jest to twoje pierwsze uruchomienie gry zalecamy zapoznać się z nim";
		
		menuWords[44] = "Jesteś martwy";
		menuWords[45] = "Rozpocznij poziom od początku";
	
		menuWords[46] = "Poziom ukończony";
		menuWords[47] = "Ocena";
		menuWords[48] = "Zdobyte doświadczenie";
		menuWords[49] = "Punkty umiejętności";
		menuWords[50] = "Masz nierozdane punkty umiejętności. Czy chcesz rozdać je teraz?";
	
		menuWords[51] = "Ponów poziom";
		menuWords[52] = "Aktualny postęp w tej misji zostanie wykasowany. Czy chcesz kontynuować?";
		
		menuWords[53] = "Gratulacje";
		menuWords[54] = "Właśnie ukończyłeś wszystkie poziomy gry. Więcej misji już wkrótce!";
		
		menuWords[55] = "Pomiń zagadkę";
		menuWords[56] = "Czy chcesz obejrzeć reklamę, aby pominąć zagadkę";
		
		menuWords[57] = "Błąd";
		menuWords[58] = "Nie udało się połączyć z serwerem reklam";
		
		menuWords[59] = "Łączenie";
		menuWords[60] = "...";
		
		menuWords[61] = "Premia";
		menuWords[62] = "Zobacz reklamę, aby otrzymać dodatkowe 10 punktów pancerza";
		menuWords[63] = "Zobacz reklamę, aby otrzymać dodatkowy nóż do rzucania";
		menuWords[64] = "Zobacz reklamę, aby otrzymać dodatkowe 25 punktów kondycji";
		
		menuWords[65] = "Dodatkowe doświadczenie";
		menuWords[66] = "Obejrzyj reklamę, aby uzyskać dodatkowe doświadczenie";
		menuWords[67] = "Reklama została zatrzymana";

		menuWords[69] = "Mapa";
		menuWords[70] = "Notatki";
		menuWords[71] = "Górne piętro";

		menuWords[72] = "Czy na pewno chcesz opuścić grę?";
		menuWords[73] = "ukończony";
		
		menuWords[74] = "To jest tajna wiadomość z Oddziału Cieni. Tylko wtajemniczeni dowiedzą się, że przeszedłeś kolejny poziom w Shadow Assassin";
		menuWords[75] = "Shadow Assassin";
		menuWords[76] = "Zapisz i Wyjdź";
	}
	
	
	
	//intro description
	public string GetIntroDescriptions(int site){
		// Intro page text by page number in the loaded language. An unknown language gives an
		// empty string instead of null.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return GetIntro_EnglishDescriptions(site);
			case LANGUAGE_ID_POLISH:
				return GetIntro_PolishDescriptions(site);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Only pages 4 to 12 have text. Any other page number, including 0 to 3, returns an empty
	/// string.
	/// </summary>
	protected string GetIntro_EnglishDescriptions(int site){
		switch(site){
			case 4:
				return "The year is 1407. The tension between Poland and Prussia grows stronger than ever. In the Teutonic Order, Ulrich von Jungingen gets into power.";
			case 5:
				return "An expansion on Polish lands begins. The Order invades Polish territories with spies whose role is to start rebellion in the terrains adjacent to Eastern Prussia.";
			case 6:
				return "What is more, it turns out that the Teutonic Knights reach for magic, forbidden by the Church.";
			case 7:
				return "Polish king Jagiello has to react  before this \"disease\" spreads for good. Together with bishop Nicolai they decide to create a secret army of trained \"Shadows\" whose target is to stop the Order's operations, without the unnecessary international scandal.";
			case 8:
				return "The \"Shadows\" are specially trained in assassination and infiltration. They were selected individuals, taken from Polish orphanages led by priests and monks. Therefore, they had no family, no relations,and no history.";
			case 9:
				return "And your history begins now...";
			case 10:
				return "Your first task is to go North";
			case 11:
				return "People living there are suffering great poverty. Most food and goods are being taken by the Teutonic Order";
			case 12:
				return "Your mission is to discover who is to blame for that situation, and admister proper punishment";				
		}		
		return string.Empty;
	}
	
	/// <summary>
	/// Same page numbers as the English table, so both languages caption the same pages.
	/// </summary>
	protected string GetIntro_PolishDescriptions(int site){
		switch(site){
			case 4:
				return "Rok 1407. Między Polską a Prusami dochodzi do co raz większych napięć. Do władzy w klasztorze krzyżackim dochodzi Ulrich von Jungingen.";
			case 5:
				return "Rozpoczyna się ekspansja na Polskę. Krzyżacy wysyłają na jej terytorium coraz więcej swoich szpiegów, którzy mają za zadanie wzniecanie buntu na terenach granicznych z Prusami wschodnimi.";
			case 6:
				return "Ponadto okazuje się, że Krzyżacy sięgają po praktyki magiczne zakazane przez kościół.";
			case 7:
				return "Król Jagiełło musiał zareagować zanim „zaraza” rozprzestrzeni się na dobre. Wraz z biskupem Mikołajem postanowili stworzyć tajną armię wyszkolonych „Cieni”, którzy mieli za zadanie powstrzymać działania zakonu bez wywołania skandalu międzynarodowego.";
			case 8:
				return "„Cienie” były specjalnie szkolone do skrytobójstwa i infiltracji. Wybierano ich z sierocińców prowadzonych przez braci zakonnych, toteż nie mieli oni żadnej rodziny czy własnej historii.";
			case 9:
				return "A Twoja historia rozpoczyna się właśnie teraz…";
			case 10:
				return "Twoje pierwsze zadanie to wyprawa na północ";
			case 11:
				return "Ludność zamieszkująca te tereny popadła w skrajną nędzę. Większość żywności i towarów jest przechwytywana przez krzyżackie oddziały";
			case 12:
				return "Twoim głównym celem jest odkryć kto za tym stoi i wymierzyć mu odpowiednią karę";				
		}		
		return string.Empty;
	}	

	/// <summary>
	/// Closing text as one string, with two Environment.NewLine calls in a row that leave a blank
	/// line between the paragraphs. Empty for an unknown language.
	/// </summary>
	public string GetOutroText() {
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return "After finishing your training, you are now an official members of the Shadow Assassins brotherhood." + System.Environment.NewLine + System.Environment.NewLine + "A few days after your lessons, you receive a letter, sealed with the royal signet, with infomation about your first assignment.";
			case LANGUAGE_ID_POLISH:
				return "Po ukończonym szkoleniu oficjalnie zostałeś członkiem bractwa \"Cieni\"." + System.Environment.NewLine + System.Environment.NewLine + "Kilka dni po ukończeniu treningu otrzymałeś list z królewską pieczęcią, w którym znajdowała się informacja o Twoim pierwszym zadaniu.";
		}
		return string.Empty;
	}

	//inventory descriptions
	public string GetInventoryDescription(int eqID){
		// Only item id 1 has a description. Any other id in a known language returns a visible
		// error message in that language rather than an empty string, while an unknown language
		// returns an empty string.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				switch(eqID){
					case 1:
						return "+10% HP";
				}
				
				return "ERROR: Cant get item description";
			case LANGUAGE_ID_POLISH:
				switch(eqID){
					case 1:
						return "+10% PŻ";
				}
				return "BŁĄD: Nie można pobrać opisu przedmiotu";
		}
		return string.Empty;
	}
		
	//loading scene tips
	public string GetLoadingTip(bool getNextTip = true){
		// Picks the tip id from two PlayerPrefs keys. One counts through the tips in order; the
		// other remembers the tip last shown so it can be shown again.
		int tipID = 0;
		
		if(getNextTip){
			tipID = PlayerPrefs.GetInt("SA_NextLoadingTip", 0);
			
			// Sequential phase: return the stored id and store the next one. Example: a stored 0
			// gives tip 0 and stores 1, and the call that reads 13 stores 14. From then on the
			// stored value stays at 14 and each call takes the random branch.
			if(tipID < LOADING_TIP_COUNT){
				PlayerPrefs.SetInt("SA_NextLoadingTip", tipID+1);
			} else {
				// Unity's integer Random.Range excludes the upper bound, so this yields 0 to 13,
				// which are exactly the tip cases. The same tip can come up twice in a row.
				tipID = Random.Range(0, LOADING_TIP_COUNT);
			}
			
			// Saved in both the sequential and the random branch, so a later call with getNextTip
			// false shows this same tip.
			PlayerPrefs.SetInt("SA_LastLoadingTip", tipID);
		} else {
			// Repeats the last tip without advancing the sequence. Before any tip has been chosen
			// this gives tip 0.
			tipID = PlayerPrefs.GetInt("SA_LastLoadingTip", 0);
		}
		
		// A tip id with no case, which is possible only from a stored value outside 0 to 13, falls
		// through the inner switch and reaches the empty-string return below.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:			
				switch(tipID){
					case 0:
						return "Remember to keep your Endurance high";
					case 1:
						return "You can find coins and knives by searching bodies of defeated enemies";
					case 2:
						return "You can change your name by tapping it in the characters statistics";
					case 3:
						return "Every action in fight fill up your Super Attack gauge";
					case 4:
						return "Shadow Strike requires full energy. It refills in time";
					case 5:
						return "You can unlock a fun fact by collecting all the Shadow Symbols in a level";
					case 6:
						return "Turn the camera around to choose the best view";
					case 7:
						return "Assassination will always give you more XP points than regular fight";
					case 8:
						return "Use firecrackers to mislead your enemy";
					case 9:
						return "Brush your teeth after every meal";
					case 10:
						return "There's no \"Cow Level\" in this game";
					case 11:
						return "If your Endurance is too low, stop for a moment and regenerate";
					case 12:
						return "Every boss and special unit requires different fighting strategy";
					case 13:
						return "Choose abilities and adjust them to your preferable gaming style";
				}
				break;

			case LANGUAGE_ID_POLISH:
				
				switch(tipID){
					case 0:
						return "Zarządzaj mądrze poziomem swojej wytrzymałości";
					case 1:
						return "Przeszukując zwłoki przeciwników możesz znaleźć monety i noże do rzucania";
					case 2:
						return "W oknie postaci możesz zmienić imię bohatera";
					case 3:
						return "Każda akcja w walce napełnia pasek uderzenia specjalnego";
					case 4:
						return "Cios Cienia wymaga maksymalnego poziomu energii napełnianego z czasem";
					case 5:
						return "Jeśli zdobędziesz wszystkie \"Symbole Cieni\" w poziomie, odblokujesz historyczną ciekawostkę";
					case 6:
						return "Obracając kamerą dostosowujesz zasięg swojego wzroku";
					case 7:
						return "Skrytobójstwo zawsze jest wyżej punktowane doświadczeniem od zwykłej walki";
					case 8:
						return "Używając petard możesz skutecznie zmylić przeciwnika";
					case 9:
						return "Myj zęby po każdym posiłku";
					case 10:
						return "W grze nie ma \"Krowiego Poziomu\"";
					case 11:
						return "Jeśli poziom twojej wytrzymałości jest zbyt niski odpocznij chwilę zatrzymując się w miejscu";
					case 12:
						return "Na każdego specjalnego przeciwnika jest inna strategia walki";
					case 13:
						return "Wybieraj umiejętności zależnie od stylu gry jaki preferujesz";
				}
				
				break;
		}
		
		return string.Empty;
	}

	//minigame translations
	public string[] Get_MiniGameTraslate_Drawing(){
		// Drawing minigame strings in four slots. Slots 0 and 1 go before and after a seconds
		// count, slot 2 is a completion prefix and slot 3 the instruction, and the spaces at the
		// joins are part of the strings. Each call returns a new array, which holds four nulls for
		// an unknown language.
		string[] translate = new string[4];
		
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				translate[0] = "Time left: ";
				translate[1] = " seconds";
				translate[2] = "Complete: ";
				translate[3] = "Move your finger across the screen to draw the right shape";
				break;
			case LANGUAGE_ID_POLISH:
				translate[0] = "Pozostało czasu: ";
				translate[1] = " sekund";
				translate[2] = "Ukończono: ";
				translate[3] = "Przesuwaj palec po ekranie, aby narysować odpowiedni kształt";
				break;
		}

		return translate;
	}

	/// <summary>
	/// One-element array holding the weights instruction. For an unknown language it holds a single
	/// null.
	/// </summary>
	public string[] Get_MiniGameTraslate_Odwazniki(){
		string[] translate = new string[1];
		
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				translate[0] = "Set of weights so that the two plates is equal to the weight of";
				break;
			case LANGUAGE_ID_POLISH:
				translate[0] = "Ustaw odważniki tak, aby na obu szalkach był równy ciężar";
				break;
		}
		
		return translate;
	}


	//Level4 npc quests dialogues
	public void GetNpc_Dialogs_level4(ref string[] correctAnswer, ref string[] wrongAnswer, bool firstSequence){
		
		// Replaces both ref arrays for the level 4 villager dialogue. With firstSequence true
		// there is no helpful answer, so correctAnswer becomes null and wrongAnswer holds two
		// refusals. Otherwise correctAnswer gets one helpful line and wrongAnswer seven other
		// replies. For an unknown language both arguments stay as passed in.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				
				if(firstSequence){
					
					correctAnswer = null;
					
					wrongAnswer = new string[2];
					wrongAnswer[0] = "I won't tell you anything as long as those punks are here!";
					
					wrongAnswer[1] = "Leave! I don't want to have any trouble";
				} else {
					correctAnswer = new string[1];
					// The break before the farewell is a literal "\n", not Environment.NewLine as
					// in the other multi-line strings.
					correctAnswer[0] = "Maybe you'll be interested... I heard that this dumbo Cedrik had some dealings with the Order. Not so long ago, he was but a merchant, yet since the Teutonic Knights' arrival, he became very rich. Maybe you can find some useful intel in his house. It's been empty for a few days. You can find it in the southern part of the village.\ngood luck… Shadow…";
					
					wrongAnswer = new string[7];
					wrongAnswer[0] = "I used to be an adventurer like you but then I took an arrow in the butt.";
					
					wrongAnswer[1] = "Drop some coins.. hard times for a villager..";
					wrongAnswer[2] = "Naaah, just leave me alone..";
					
					wrongAnswer[3] = "What do you want? Leave me alone";
					
					wrongAnswer[4] = "Is...is...is that a real sword?";
					
					wrongAnswer[5] = "You gave them gyp. Bravo you";
					wrongAnswer[6] = "Once, there was a Wizard here. He was looking for some adventurers";
				}
				
				break;
				
			case LANGUAGE_ID_POLISH:
				
				if(firstSequence){
					
					correctAnswer = null;
					
					wrongAnswer = new string[2];
					wrongAnswer[0] = "dopóki te parchy się tu kręcą nie mam zamiaru mówić Ci czegokolwiek!";
					
					wrongAnswer[1] = "odejdź, nie chcę mieć przez Ciebie problemów";
				} else {
					correctAnswer = new string[1];
					correctAnswer[0] = "Wiem o czymś, co może Cię zainteresować.. Podobno dureń Cedryk miał jakieś konszachty z krzyżakami. Jeszcze niedawno był zwykłym kupcem, a odkąd pojawiły się tu te parchy nagle stał się bardzo bogaty. Być może dowiesz się czegoś więcej w jego domu. Od kilku dni stoi pusty... jego dom znajduje się na południu wioski..\npowodzenia… Cieniu…";
					
					wrongAnswer = new string[7];
					wrongAnswer[0] = "Kiedyś byłem poszukiwaczem przygód, jak ty. Wtedy oberwałem strzałą w tyłek..";
					
					wrongAnswer[1] = "Rzuć trochę drobnych.. ciężkie czasy nastały..";
					wrongAnswer[2] = "Paanie a co ja tam się znam..";
					
					wrongAnswer[3] = "Mów czego chcesz i daj mi spokój";
					
					wrongAnswer[4] = "Cz.. cz… czy to jest prawdziwy miecz?";
					
					wrongAnswer[5] = "Dałeś im popalić.. brawo Ty";
					wrongAnswer[6] = "Był tu taki czarodziej. Szukał chętnych do przygody";
				}
				
				
				break;
		}

	}

	//Level5 tutorial strings
	public string[] GetLevel5_tutorialStrings(){
		// Three lines for the level 5 special fight: a warning, then the rule for one shield color
		// and the rule for the other. Each call returns a new array, which holds nulls for an
		// unknown language.
		string[] strings = new string[3];
		
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				strings[0] = "In this battle beware of the colors shown on special buttons !";
				strings[1] = "With green screen shields move in the direction of the arrows";
				strings[2] = "When red screen discs move in a direction opposite to the direction of the arrow";
				break;
			case LANGUAGE_ID_POLISH:
				strings[0] = "W tej walce uważaj na kolory przedstawione na specjalnych przyciskach!";
				strings[1] = "Przy zielonych tarczach przesuwaj ekran zgodnie z kierunkiem strzałek";
				strings[2] = "Przy czerwonych tarczach przesuwaj ekran w kierunku przeciwnym do kierunku strzałki";
				break;
		}

		return strings;
	}

	//Level7 cedric question
	public string GetLevel7_cedricQuestion(){

		// Single line spoken when the level 7 character is confronted. It returns an empty string
		// for an unknown language, as the two methods below do.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return "What are you doing here?! Impossible! What do you want?! GUARDS!!!";
			case LANGUAGE_ID_POLISH:
				return "Skąd się tu wziąłeś?! To niemożliwe..! Czego ode mnie chcesz?! STRAŻE!!";
		}

		return string.Empty;
	}

	//Level7 cedric tutorial
	public string GetLevel7_tutorialString(){
		// Instruction shown during the level 7 stun sequence, in the loaded language.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return "Stun and immobilize the enemy by pressing the right combination";
			case LANGUAGE_ID_POLISH:
				return "Podczas ogłuszenia obezwładnij przeciwnika naciskając odpowiednią kombinację przycisków";
		}

		return string.Empty;
	}


	//Level7 cedric lose dialog
	public string GetLevel7_loseString(){
		// Message shown when the level 7 encounter is lost, in the loaded language.
		switch(actualLanguage){
			case LANGUAGE_ID_ENGLISH:
				return "Try not to kill Cedric";
			case LANGUAGE_ID_POLISH:
				return "Postaraj się nie zabijać Cedryka";
		}

		return string.Empty;
	}


	//level 8 npc text
	public void GetNpc_Dialogs_level8(ref string[] correctAnswer, ref string[] wrongAnswer, bool leaderText){
		// leaderText picks the speaker. For the leader, correctAnswer gets five slots: 0 is the
		// player's report, 1 the leader's reply and 2 to 4 three choices; wrongAnswer gets one
		// dismissal. For an unknown language both ref arguments are left unchanged.
		if(leaderText){
			switch(actualLanguage){
				case LANGUAGE_ID_ENGLISH:

						correctAnswer = new string[5];
						correctAnswer[0] = "I bring you the traitor. It was him who summoned the Order and made deals with them. Because of his deeds you were harried and despoiled.";
						correctAnswer[1] = "As I suspected, it was his fault all along! We've never suffered from anything and suddenly the Knights show up, ordering us to give them food and pay for security, which we never had. I thank you from the whole village. Tell me, what do you want to do with him?";
						correctAnswer[2] = "Mete out justice to Cedrik";
						correctAnswer[3] = "Leave Cedrik to the villagers";
						correctAnswer[4] = "You deal with Cedrik. I won't judge him";

						wrongAnswer = new string[1];
						wrongAnswer[0] = "Leave! I don't have time!";

					break;
				case LANGUAGE_ID_POLISH:

						correctAnswer = new string[5];
						correctAnswer[0] = "Przyprowadziłem wam zdrajcę. To on ściągnął tu krzyżaków tylko po to, żeby móc z nimi handlować. To przez niego byliście nękani i ograbiani przez cały ten czas.";
						correctAnswer[1] = "Od początku podejrzewałem, że to jego wina. Nigdy nam niczego nie brakowało, aż tu nagle pojawiło się wojsko i zaczęli żądać żebyśmy im oddawali żywność i płacili za bezpieczeństwo, którego i tak nie mieliśmy. Dziękuje ci w imieniu całej wioski. Powiedz mi, co zamierzasz teraz z nim zrobić?";
						correctAnswer[2] = "Wymierz Cedrykowi sprawiedliwość";
						correctAnswer[3] = "Pozostaw Cedryka mieszkańcom";
						correctAnswer[4] = "Sami się nim zajmijcie. Ja go nie osądze…";

						wrongAnswer = new string[1];
						wrongAnswer[0] = "Odejdź, nie mam teraz czasu!";

					break;
			}
		} else {
			switch(actualLanguage){
				case LANGUAGE_ID_ENGLISH:

						// Plea path: correctAnswer holds one line and wrongAnswer is set to null,
						// so callers that read wrongAnswer after this path must check for null.
						correctAnswer = new string[1];
						correctAnswer[0] = "I only wanted more gold. I dodn't know the Teutonic Knights had other plans. Please, I beg you, don't kill me. I didn't want to hurt the entire village. I just wanted more gold...";

						wrongAnswer = null;

					break;
				case LANGUAGE_ID_POLISH:

						correctAnswer = new string[1];
						correctAnswer[0] = "Chciałem tylko trochę zarobić. Nie wiedziałem, że krzyżacy mają inne plany. Błagam, nie zabijaj mnie. Nie miałem zamiaru krzywdzić całej wioski. Po prostu chciałem tylko zarobić...";

						wrongAnswer = null;

					break;
			}
		}
	}

}
