/*
 * Runs Unity Ads videos for three rewards: skipping a mini-game, a level bonus and extra
 * experience. When the language is Polish and the stored SA_DrataVelReklama counter is 0, each
 * *_OK entry plays the drataVel.mp4 movie in place of the ad. Otherwise it checks connectivity and
 * readiness and starts a Try* coroutine on the player. The Try* coroutines poll readiness up to
 * ten times, 0.1 s apart, and show one ad. They wait for its result callback, then grant the
 * reward or open an info window whose OK returns to the matching screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

/// <summary>
/// Serializable, so fields such as player and bonusLevelSprites are set in the owning component's
/// Inspector; as a plain class it starts coroutines through player.
/// </summary>
[System.Serializable]
public class PlayerAds {
	/// <summary>
	/// Readiness polls before a Try* loop gives up; with YIELD_TIME this bounds the wait to about 1
	/// s (10 × 0.1 s).
	/// </summary>
	protected const int MAX_TRY_COUNT = 10;
	protected const float YIELD_TIME = 0.1f;

	public Player player;

	[HideInInspector]
	public const string APP_ID = "YOUR_UNITY_ADS_GAME_ID";
	[HideInInspector]
	public const bool ENABLE_TEST_MODE = false;

	/// <summary>
	/// Initialize starts the service only on supported platforms; callers do not wait on it here,
	/// and they poll isReady later.
	/// </summary>
	public void InitiateAds(){
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(APP_ID,ENABLE_TEST_MODE);
		} else {
			Debug.Log("Platform not supported");
		}
	}
	
	/// <summary>
	/// Shows an ad with no reward: when none is ready it starts the service and waits one second
	/// first. The result is only logged, and Bad_connection is logged when all ten polls fail.
	/// </summary>
	public IEnumerator ShowAd(){
		int tryCount = 0;
		bool advertismentSend = false;
		
		if (! Advertisement.isReady()) {
			InitiateAds();
			yield return new WaitForSeconds(1f);
		}
		while (tryCount < MAX_TRY_COUNT && ! advertismentSend) {
			if (Advertisement.isReady()) {
				advertismentSend = true;
				
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {
					Debug.Log("ADD_RESULT: " + result.ToString() );
				};
				Advertisement.Show(null,options);
				
			} else {
				tryCount++;
				yield return new WaitForSeconds(YIELD_TIME);
			}
		}
		
		if (! advertismentSend) {
			Debug.Log("ADD_RESULT: Bad_connection");
		}
	}
	
	
	[HideInInspector]
	public Type_adverisement lastDrataVelType;
	public IEnumerator PlayDrataVelAd(Type_adverisement type){
		player.playerMenu.OpenInfoWindow(player.translator.menuWords[59],player.translator.menuWords[60], null);
		Screen.orientation = ScreenOrientation.Landscape;
		// The waits use realtimeSinceStartup, so they still end when Time.timeScale is 0; frames
		// pass after the switch to landscape before the movie starts.
		float pauseEndTime = Time.realtimeSinceStartup + YIELD_TIME;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return 0;
		}
		Handheld.PlayFullScreenMovie("drataVel.mp4",Color.black,FullScreenMovieControlMode.Hidden);
		pauseEndTime = Time.realtimeSinceStartup + YIELD_TIME;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return 0;
		}
		Screen.orientation = ScreenOrientation.Portrait;
		
		lastDrataVelType = type;
		player.playerMenu.OpenAleHistoriaReklama();
	}

//*********************************************** SkipLevel ***********************************************
	public void StartSkipGame(){
		// OK runs SkipGame_OK, and the other button resumes the game.
		player.playerMenu.OpenQuestionWindow(player.translator.menuWords[55],player.translator.menuWords[56], new PlayerMenu.Func_OK(SkipGame_OK), new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));
	}

	/// <summary>
	/// In Polish (system or chosen language) the counter SA_DrataVelReklama cycles 0..5. At 0 the
	/// film replaces the video ad and the counter moves to 1. Each finished ad also advances it, so
	/// the film plays on every sixth offer: 0,1,2,3,4,5,0.
	/// </summary>
	public void SkipGame_OK(){
		bool flagShowReklama = true;
		if(Application.systemLanguage == SystemLanguage.Polish || player.translator.actualLanguage == LANGUAGES.POLISH){
			int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
			if(drataVelReklama == 0){
				flagShowReklama = false;
				player.StartCoroutine(PlayDrataVelAd(Type_adverisement.SKIP_GAME));
				drataVelReklama = (drataVelReklama+1)%6;
				PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
			}
		}
		if(flagShowReklama){
			// Offline players get error 2 and go back to the game. Online players see the info
			// window, followed by error 1 when no ad is ready yet, and Initialize starts so that a
			// later attempt may find one.
			if(Application.internetReachability != NetworkReachability.NotReachable){
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[59],player.translator.menuWords[60], null);
				if(! Advertisement.isReady()){
					player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 1", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));       
					InitiateAds();
				}else{
					player.StartCoroutine(player.playerAds.TrySkipGame());
				}
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 2", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));
			}
		}
	}
	
	/// <summary>
	/// The result callback delivers the reward; after Show the loop waits for it, and the callback
	/// clears showEndFunc, so the tail is skipped.
	/// </summary>
	public IEnumerator TrySkipGame(){
		int tryCount = 0;
		bool advertismentSend = false;
		bool showEndFunc = true;
		// The loop ends after MAX_TRY_COUNT failed polls, or once a callback has set
		// advertismentSend.
		while (tryCount < MAX_TRY_COUNT && ! advertismentSend) {
			if (Advertisement.isReady()) {
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {
					showEndFunc = false;
					// Results are matched by enum name: Finished advances the counter and skips
					// the game, Skipped shows error 4 with menuWords[67], and anything else shows
					// error 5.
					switch(result.ToString()) {
					case "Finished":
						// With the counter at 5, a finished ad turns it to 0, so the next offer in
						// Polish plays the movie.
						int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
						drataVelReklama = (drataVelReklama+1)%6;
						PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
						advertismentSend = true;
						player.playerMenu.ResumeGame();
						player.actualMiniGame.SkipGame();
						break;
					case "Skipped":
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 4", player.translator.menuWords[67], new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));
						break;
					
					default:
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 5", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));
						break;
					}
				};
				Advertisement.Show(null,options);
				while (showEndFunc) yield return 0;
				
			} else {
				tryCount++;
				yield return new WaitForSeconds(YIELD_TIME);
			}
		}
		
		// Reached when no ad got ready before the tries ran out. advertismentSend is set only
		// inside the callback, so here it stays false and error 3 is shown.
		if (showEndFunc) {
			if(advertismentSend){
		        int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
		        drataVelReklama = (drataVelReklama+1)%6;
		        PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
				player.playerMenu.ResumeGame();
				player.actualMiniGame.SkipGame();
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 3", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.ResumeGame));
			}
		}
		
	}

//*********************************************** LVL Bonus ***********************************************
	public Sprite[] bonusLevelSprites;

	/// <summary>
	/// Same flow as SkipGame_OK for the level bonus: the movie is tagged LEVEL_BONUS, and each
	/// failure window's OK returns to the bonus info screen instead of resuming the game.
	/// </summary>
	public void AddLevelBonus_OK(){
		bool flagShowReklama = true;
		if(Application.systemLanguage == SystemLanguage.Polish || player.translator.actualLanguage == LANGUAGES.POLISH){
			int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
			if(drataVelReklama == 0){
				flagShowReklama = false;
				player.StartCoroutine(PlayDrataVelAd(Type_adverisement.LEVEL_BONUS));
				drataVelReklama = (drataVelReklama+1)%6;
				PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
			}
		}
		if(flagShowReklama){
			if(Application.internetReachability != NetworkReachability.NotReachable){
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[59],player.translator.menuWords[60], null);
				if(! Advertisement.isReady()){
					player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 1", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.levelManager.ShowAddBonusInfo));
					InitiateAds();
				}else{
					player.StartCoroutine(TryAddLevelBonus());
				}
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 2", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.levelManager.ShowAddBonusInfo));
			}
		}
	}
	/// <summary>
	/// Same flow as TrySkipGame: a finished ad advances the counter, resumes the game and adds the
	/// bonus, and other results send OK back to ShowAddBonusInfo.
	/// </summary>
	public IEnumerator TryAddLevelBonus(){
		int tryCount = 0;
		bool advertismentSend = false;
		bool showEndFunc = true;
		while (tryCount < MAX_TRY_COUNT && ! advertismentSend) {
			if (Advertisement.isReady()) {
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {
					showEndFunc = false;
					switch(result.ToString()) {
					case "Finished":
						int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
						drataVelReklama = (drataVelReklama+1)%6;
						PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
						advertismentSend = true;
						player.playerMenu.ResumeGame();
						player.levelManager.AddBonusToLevel();
						break;
					case "Skipped":
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 4", player.translator.menuWords[67], new PlayerMenu.Func_OK(player.levelManager.ShowAddBonusInfo));
						break;
					
					default:
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 5", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.levelManager.ShowAddBonusInfo));
						break;
					}
				};
				Advertisement.Show(null,options);
				while (showEndFunc) yield return 0;
				
			} else {
				// A failed poll counts against the ten tries only when no ad is ready; a shown ad
				// leaves the loop through its callback.
				tryCount++;
				yield return new WaitForSeconds(YIELD_TIME);
			}
		}
		
		if (showEndFunc) {
			if(advertismentSend){
		        int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
		        drataVelReklama = (drataVelReklama+1)%6;
		        PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
				player.levelManager.AddBonusToLevel();
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 3", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.levelManager.ShowAddBonusInfo));
			}
		}
	}

//*********************************************** Experience ***********************************************
	public void AddExperience_OK(){
		// Set before either branch, so the level counts as done whether the movie, an ad or an
		// error window follows.
		player.levelDone = true;
		bool flagShowReklama = true;
		if(Application.systemLanguage == SystemLanguage.Polish || player.translator.actualLanguage == LANGUAGES.POLISH){
			int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
			if(drataVelReklama == 0){
				flagShowReklama = false;
				player.StartCoroutine(PlayDrataVelAd(Type_adverisement.ADD_EXPERIENCE));
				drataVelReklama = (drataVelReklama+1)%6;
				PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
			}
		}
		if(flagShowReklama){
			if(Application.internetReachability != NetworkReachability.NotReachable){
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[59],player.translator.menuWords[60], null);
				if(! Advertisement.isReady()){
						// Failure windows here send OK to levelDone_startExtraExperience rather
						// than resuming the game.
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 1", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.levelDone_startExtraExperience));
						InitiateAds();
				}else{
					player.StartCoroutine(player.playerAds.TryAddExperience());
				}
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 2", player.translator.menuWords[58],new PlayerMenu.Func_OK(player.playerMenu.levelDone_startExtraExperience));
			}
		}
	}
	/// <summary>
	/// Unlike the other Try* coroutines, no branch calls ResumeGame: a finished ad adds the
	/// experience through the level-done window's content, and failures return to
	/// levelDone_startExtraExperience.
	/// </summary>
	public IEnumerator TryAddExperience(){
		int tryCount = 0;
		bool advertismentSend = false;
		bool showEndFunc = true;
		while (tryCount < MAX_TRY_COUNT && ! advertismentSend) {
			if (Advertisement.isReady()) {
				ShowOptions options = new ShowOptions();
				options.pause = true;
				options.resultCallback = result => {
					showEndFunc = false;
					switch(result.ToString()) {
					case "Finished":
						int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
						drataVelReklama = (drataVelReklama+1)%6;
						PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
						advertismentSend = true;
						// The counter was already advanced above, so each finished ad moves it one
						// step, the same as in the skip and bonus paths.
						player.playerMenu.content_windowLevelDone.AddAdsExperience();
						break;
					case "Skipped":
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 4", player.translator.menuWords[67], new PlayerMenu.Func_OK(player.playerMenu.levelDone_startExtraExperience));
						break;
					
					default:
						advertismentSend = true;
						player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 5", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.levelDone_startExtraExperience));
						break;
					}
				};
				Advertisement.Show(null,options);
				while (showEndFunc) yield return 0;
				
			} else {
				tryCount++;
				yield return new WaitForSeconds(YIELD_TIME);
			}
		}
		
		if (showEndFunc) {
			if(advertismentSend){
		        int drataVelReklama = PlayerPrefs.GetInt("SA_DrataVelReklama",0);
		        drataVelReklama = (drataVelReklama+1)%6;
		        PlayerPrefs.SetInt("SA_DrataVelReklama",drataVelReklama);
				player.playerMenu.content_windowLevelDone.AddAdsExperience();
			}else{
				player.playerMenu.OpenInfoWindow(player.translator.menuWords[57] + ": 3", player.translator.menuWords[58], new PlayerMenu.Func_OK(player.playerMenu.levelDone_startExtraExperience));
			}
		}
		
	}
}
