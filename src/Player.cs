/*
 * Acts as the hub for the player. It keeps one container of player objects alive across scene
 * loads, sets up the stats, equipment, experience, interface, actions and menu parts, and passes
 * each frame's update on to them. A level change runs in two stages: LoadLevel stops play and
 * shows a loading layer, then LoadLevel_Func waits a second, stores the target and loads scene 1.
 * The new level's LevelManager then reaches OnAwakeLevel, which places, restores and re-enables
 * the player. The flags isPaused, levelDone and levelIsLoading are shared across these methods and
 * also gate input through CanMakeAction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using DarkTonic.MasterAudio;

public class Player : MonoBehaviour {
	[HideInInspector] public const string PACKAGE_NAME="com.PeldeTo.ShadowAssassin";
	
	
	
	[HideInInspector] public const float MIN_COLLISION_TIME_TO_STAY=1f;
	
	[HideInInspector] public const int KEY_PROTECTED_PLAYERPROGRESS=0;
	[HideInInspector] public const int KEY_PROTECTED_LEVELDESCRIPTION=0;
	
	[HideInInspector] public GoogleAnalyticsV3 googleAnalytics;
	
	public GameObject mainGameObjectsContainer;
	[HideInInspector] public LevelManager levelManager;
	[HideInInspector] public GameObject playerGameObject;
	[HideInInspector] public MiniGame_core actualMiniGame;
	
	public PlayerInterface playerInterface;
	public PlayerEquipment playerEquipment;
	public PlayerExperience playerExperience;
	public PlayerStats playerStats;
	public PlayerActions playerActions;
	public PlayerAttack playerAttack;
	public PlayerEffects playerEffects;
	public PlayerMenu playerMenu;
	public PlayerAds playerAds;
	public PlayerAchievements playerAchievements;
	public Translator translator;
	
	[HideInInspector] public bool isTutorialEnabled=false;
	
	public GameObject[] weapons;
	public GameObject stone;
	public GameObject dagger;
	
	/// <summary>
	/// Filled when pausing and reused on resume. Objects tagged during the pause are not touched,
	/// and entries destroyed in the meantime are skipped by the null check.
	/// </summary>
	protected GameObject[] despawnsOnPause;
	
	public Camera mainCamera;
	[HideInInspector] public GameObject mainCamera_GO;
	[HideInInspector] public Transform _tMainCamera;
	public Camera gameCamera;
	
	[HideInInspector] public bool isPaused=false;
	/// <summary>
	/// Holds the time scale in effect when the pause began, so resuming can restore a slowed game
	/// unless the caller forces 1.
	/// </summary>
	[HideInInspector] public float timeBeforePause=1f;
	[HideInInspector] public bool levelIsLoading=false;
	[HideInInspector] public bool levelDone=false;
	
	[HideInInspector] public Color color_activeSetButton;
	[HideInInspector] public Color color_unactiveButton;
	
	[HideInInspector] public MiniGame_Attack_core currentAttackGame;
	
	
	[HideInInspector] public bool enemiesPaused=false;
	
	public GameObject lightNormal;
	public GameObject lightGame;
	
	public MessageSearchScript messageSearchScript;
	
	public GameObject droppableItem;
	
	public GameObject itweenStart;
	
	[HideInInspector] public bool isPunchingCamera=false;
	/// <summary>
	/// Only the x component is used, as the amount of the punch rotation.
	/// </summary>
	protected Vector3 punchCameraVector=new Vector3(45,45,45);
	
	
	
	/// <summary>
	/// Update compares the screen size against this every frame and rebuilds the layout when either
	/// dimension differs.
	/// </summary>
	protected Vector2 lastResolution=new Vector2(0,0);
	/// <summary>
	/// Screen-space area around the menu button, rebuilt in onChangeResolution. CanMakeAction
	/// refuses actions while the pointer is inside it.
	/// </summary>
	[HideInInspector] public Rect _rButtonMenu=new Rect(0,0,0,0);
	
	void Awake () {
		// Another object already tagged Player means a persistent container exists, so this
		// duplicate's whole container is destroyed at once and none of the setup below runs for
		// it.
		if(GameObject.FindGameObjectsWithTag("Player").Length>1)
		{
			DestroyImmediate(mainGameObjectsContainer);
			Debug.Log("USUNIETO "+Time.time);
		}
		else 
		{
			googleAnalytics=FindObjectOfType<GoogleAnalyticsV3>();
			
			
			DontDestroyOnLoad(mainGameObjectsContainer);
			// Ads are initialised only if some network is reachable at this moment; a later
			// connection does not trigger them here.
			if(Application.internetReachability!=NetworkReachability.NotReachable) playerAds.InitiateAds();
			
			Screen.sleepTimeout=SleepTimeout.NeverSleep;
			
			playerGameObject=this.gameObject;
			
			color_activeSetButton=new Color(100/255f,0,1f,1f);
			color_unactiveButton=new Color(1f,166/255f,0,1f);
			
			// Seeds Unity's random generator with whole seconds elapsed since a fixed UTC instant,
			// so runs started in different seconds get different sequences.
			Random.seed=(int)(System.DateTime.UtcNow - new System.DateTime (1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
			
			translator=new Translator(this);
			
			playerStats.Prepare(this);
			playerEquipment.Cofigure(this);
			playerExperience=new PlayerExperience(this);
			
			
			playerInterface.onAwake();
			playerActions.onAwake();
			playerMenu.onAwake();
			
			_tMainCamera=mainCamera.transform;
			mainCamera_GO=mainCamera.gameObject;
			// The game camera starts off because CanMakeAction treats an enabled game camera as a
			// reason to block actions.
			gameCamera.enabled=false;
			gameCamera.gameObject.SetActive(false);
			playerInterface.messageText_GO.SetActive(false);
			playerInterface.searchText_GO.SetActive(false);
			
			HideWeapons();
			
			playerAchievements=PlayerAchievements.getInstance();
		}
	}
	
	
	/// <summary>
	/// collisionTimer counts seconds of continuous contact with one object. A new contact, or
	/// staying on a different object, resets it to 0, and each stay frame adds its deltaTime.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		playerActions.collisionTimer=0;
	}
	void OnCollisionStay(Collision collision){
		if(collision.gameObject!=playerActions.collisionObject){
			playerActions.collisionObject=collision.gameObject;
			playerActions.collisionTimer=0;
		}
		playerActions.collisionTimer+=Time.deltaTime;
	}
	
	void Start () {
		onChangeResolution();
	}
	
	public void RestartLevel(){
		StartCoroutine(LoadLevel(levelManager.levelID));
	}
	
	/// <summary>
	/// Waits one frame before acting. A call made while a load is already running does nothing, so
	/// repeated requests do not stack loads.
	/// </summary>
	public IEnumerator LoadLevel(int levelID){
		yield return null;
		if(levelIsLoading==false){
			if(levelManager) levelManager.OnLevelDestroy();
			if(!mainGameObjectsContainer.activeSelf) mainGameObjectsContainer.SetActive(true);
			// Time scale is forced to 1 and the unpause keeps it, otherwise a paused game would stall
			// the WaitForSeconds in LoadLevel_Func forever, or a slowed one run the load and level slow.
			Time.timeScale=1;
			// Passing true makes the unpause keep the time scale at 1 instead of restoring the
			// pre-pause value.
			if(isPaused) PauseMenu_Button(true);
			playerInterface.turnOffInterface();
			StopEnemies();
			
			
			levelIsLoading=true;
			playerActions.playerController.enabled=false;
			gameCamera.gameObject.SetActive(false);
			gameCamera.enabled=false;
			
			LoadingLayer loadingLayer=(Instantiate(playerInterface.loadingLayer, new Vector3(0,0,0), Quaternion.identity) as GameObject).GetComponent<LoadingLayer>();
			loadingLayer.onAwakeFunc(this);
			
			Revive();
			
			if(googleAnalytics) googleAnalytics.LogScreen("Level "+levelID);
			
			StartCoroutine(LoadLevel_Func(levelID));
		}
	}
	
	/// <summary>
	/// Time scale was forced to 1 before this started, so the one-second wait runs in normal time.
	/// </summary>
	public IEnumerator LoadLevel_Func(int levelID){
		yield return new WaitForSeconds(1f);
		
		levelIsLoading=false;
		playerMenu.turnOffAllWindows();
		
		levelDone=false;
		playerActions.playerController.enabled=false;
		gameCamera.gameObject.SetActive(false);
		gameCamera.enabled=false;
		
		// Stores the level id offset by two, so level 3 stores 5, before scene index 1 loads.
		PlayerPrefs.SetInt("SA_LastLoadingLevel", levelID+2);
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Called with the new level's manager once the scene is up. A fresh start recomputes
	/// experience and stats, moves to the spawn point and restores stats. A save-point start skips
	/// those steps and lets the manager run its loading-state path.
	/// </summary>
	public void OnAwakeLevel(LevelManager levelManager){
		// Frees assets left unreferenced by the previous scene.
		Resources.UnloadUnusedAssets();
		
		playerInterface.getHit_GO.SetActive(false);
		mainCamera.enabled=true;
		if(!levelManager.usedSavePoint){
			playerExperience.VerifyAndGetPlayerExperience();
			
			playerStats.RecalculateStats(true);
		}
		enemiesPaused=false;
		StartEnemies();
		
		levelDone=false;
		Revive();
		playerMenu.turnOffAllWindows();
		// Must be assigned before SetNormalLight below, which reads this field rather than the
		// parameter.
		this.levelManager=levelManager;
		
		if(!levelManager.usedSavePoint){
			// With no object tagged PlayerSpawnPoint, the player keeps its current position and
			// rotation.
			GameObject playerSpawnPoint=GameObject.FindGameObjectWithTag("PlayerSpawnPoint");
			if(playerSpawnPoint){
				playerActions.playerTransform.position=playerSpawnPoint.transform.position;
				playerActions.playerTransform.rotation=playerSpawnPoint.transform.rotation;
				playerActions.UpdateCameraPosition(false);
			}
			
			playerStats.RestoreStats();
		
			levelManager.OnAwakeLevelWithoutLoadingState();
		}
		else {
			levelManager.OnAwakeLevelWithLoadingState();
		}
		playerMenu.onStart();
		
		playerInterface.turnOnWholeInterface();
		playerActions.playerController.enabled=true;
		
		SetNormalLight();
		
		onChangeResolution();
		
		GameObject playlistController_normal=GameObject.Find("PlaylistController_normal");
		if(playlistController_normal)
		{
			PlaylistController playlistController=playlistController_normal.GetComponent<PlaylistController>();
			playlistController.isShuffle=true;
			playlistController.PlayRandomSong();
			playerInterface.playlistID=0;
		}
		else Debug.Log("Nie znaleziono sciezki do playlisty");
		
		
		// Spawns the itweenStart prefab at the player's current position.
		Instantiate(itweenStart, playerActions.playerTransform.position, Quaternion.identity);
	}
	
	public void OnEndLevel(){
		// Stops every running iTween, not only those on the player.
		iTween.Stop();
	}
	
	/// <summary>
	/// The Escape key only toggles pause while the system interface is active. The parts update in
	/// a fixed order, with the camera last so it follows this frame's movement.
	/// </summary>
	void Update () {
		if(lastResolution.x!=Screen.width || lastResolution.y!=Screen.height){
			onChangeResolution();
		}
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(playerInterface.systemInterface.activeSelf) PauseMenu_Button(false);
		}
		
		playerInterface.onUpdate();
		playerActions.onUpdate();
		playerStats.onUpdate();
		playerActions.UpdateCameraPosition(true);
	}
	
	/// <summary>
	/// Any single blocking flag, or rotating the camera with no active object, refuses the action.
	/// levelManager must already be set when the check reaches ExtraCanMakeAction, and a true from
	/// that call blocks. When refused, the active object is cleared unless clearButtons is false or
	/// the tutorial runs.
	/// </summary>
	public bool CanMakeAction(bool clearButtons=true){
		bool canAct=true;
		
		if(isTutorialEnabled==true || playerStats.isDead==true || playerActions.isJumping || playerActions.isShadowStrikeActive || gameCamera.enabled==true || isPaused==true || levelDone || levelIsLoading || _rButtonMenu.Contains(Input.mousePosition) || levelManager.ExtraCanMakeAction()){
			canAct=false;
		}
		else {
			if(playerInterface.activeObject==null && playerInterface.rotatingCamera==true) canAct=false;
		}
		
		if(canAct==false){
			if(clearButtons && !isTutorialEnabled) playerInterface.ClearActiveObject();
		}
		
		return canAct;
	}
	
	/// <summary>
	/// Toggles pause. Pausing saves the time scale, sets it to 0 and hides objects tagged
	/// DespawnOnPause. Resuming restores them, unless the level is done.
	/// </summary>
	public void PauseMenu_Button(bool backTimeAnyway=false){
		if(isPaused==false){
			if(googleAnalytics)
				googleAnalytics.LogEvent ("PlayerMenu", "Menu", "Open Menu", 0);
				
			despawnsOnPause=GameObject.FindGameObjectsWithTag("DespawnOnPause");
			timeBeforePause=Time.timeScale;
			Time.timeScale=0;
			isPaused=true;
			
			if(isTutorialEnabled && levelManager.tutorial.isActive_beforePause) levelManager.tutorial.TurnOffTutorial(false);
			
			playerMenu.OnStartPause();
				
			for(int i=0;i<despawnsOnPause.Length;i++){
				despawnsOnPause[i].SetActive(false);
			}
			
			// Autosaves only once the manager's counter reaches 60, then resets it to 0 so the
			// next pause does not save again at once.
			if(levelManager && levelManager.timeToSaveInMenu>=60){
				levelManager.timeToSaveInMenu=0;
				levelManager.SaveLevel(false);
			}
		}
		else {
			// With the level finished, the button advances to the next level instead of resuming,
			// so time scale and isPaused are left unchanged here.
			if(levelDone) {
				if(!levelIsLoading) playerMenu.levelDone_goToNextLevel();
			}
			else {
				if(googleAnalytics)
					googleAnalytics.LogEvent ("PlayerMenu", "Menu", "Close Menu", 0);
				
				if(backTimeAnyway) Time.timeScale=1;
				else Time.timeScale=timeBeforePause;
				
				isPaused=false;
				
				
				if(isTutorialEnabled && levelManager.tutorial.isActive_beforePause) levelManager.tutorial.TurnOnTutorial(false);
				
				playerMenu.OnResumeGame();
				
				for(int i=0;i<despawnsOnPause.Length;i++){
					if(despawnsOnPause[i]) despawnsOnPause[i].SetActive(true);
				}
			}
		}
	}
	
	public void StopEnemies(){
		enemiesPaused=true;
	}
	public void StartEnemies(){
		enemiesPaused=false;
	}
	
	/// <summary>
	/// Quest display suppresses plain messages unless showQuest is true. Deactivating before
	/// activating makes the object's enable handlers run again even if it was already showing.
	/// </summary>
	public void SendInfoMessage(string text, bool showQuest){
		if(levelManager.isShowingQuest==false || showQuest){
			if(playerInterface.messageText_GO.activeSelf)playerInterface.messageText_GO.SetActive(false);
			playerInterface.messageText_GO.SetActive(true);
			playerInterface.messageText.text=text;
		}
	}
	
	public void ClearInfoMessage(){
		playerInterface.messageText_GO.SetActive(false);
	}
	
	public void SendSearchMessage(string text, Vector3 worldPosition){
		if(playerInterface.searchText_GO.activeSelf) playerInterface.searchText_GO.SetActive(false);
		playerInterface.searchText_GO.SetActive(true);
		playerInterface.searchText.text=text;
		messageSearchScript.followPos=worldPosition;
		// Vector3.zero acts as "no world anchor": the text jumps to its starting position instead.
		if(worldPosition==Vector3.zero) playerInterface._tSearchText.position=playerInterface.searchStartingPos;
	}
	
	public void Death(){
		// The isDead guard makes repeated calls do nothing. The death window opens 1.5 seconds
		// later through Invoke, which uses scaled time.
		if(!playerStats.isDead){
			playerInterface.getHit_GO.SetActive(false);
			
			playerStats.onDeath();
			playerActions.onDeath();
			MasterAudio.PlaySound("Male Voice A 3 (death)", 0.7f);
			
			playerEffects.OnDeath(playerActions.playerTransform.position);
			
			if(isTutorialEnabled) levelManager.tutorial.SetTutorialOff();
			
			playerInterface.turnOffInterface();
			playerMenu.Invoke("OpenWindow_Death",1.5f);
		}
	}
	/// <summary>
	/// Does nothing unless the player is dead, so LoadLevel and OnAwakeLevel can call it
	/// unconditionally.
	/// </summary>
	public void Revive(){
		if(playerStats.isDead){
			playerStats.onRevive();
			playerActions.onRevive();
		}
	}
	
	public void ShowWeapons(){
		for(int i=0;i<weapons.Length;i++){
			weapons[i].SetActive(true);
		}
	}
	public void HideWeapons(){
		for(int i=0;i<weapons.Length;i++){
			weapons[i].SetActive(false);
		}
	}
	
	public void AddPointToSkillTree(int treeID){
		playerExperience.addSkillPoint_toTree(treeID);
		playerMenu.OpenWindow_SkillTreeWithoutReload(treeID);
		
		playerMenu.PlayButtonSound();
	}
	
	/// <summary>
	/// Counts attempts in PlayerPrefs. A stored 0 becomes 1 and 1 becomes 2, each time reloading
	/// scene 2 and destroying the container. At 2 the counter returns to 0 and all saves are reset.
	/// </summary>
	public void setAntyCheat(){
		Debug.Log("Something goes wrong - Reseting");
		int timesTry=PlayerPrefs.GetInt("SA_verifyAntyCheat_Try",0);
		if(timesTry>=2){
			PlayerPrefs.SetInt("SA_verifyAntyCheat_Try",0);
			ResetSaves();
		}
		else {
			PlayerPrefs.SetInt("SA_verifyAntyCheat_Try",timesTry+1);
			Application.LoadLevel(2);
			DestroyImmediate(mainGameObjectsContainer);
		}
	}
	
	/// <summary>
	/// Clears equipment, progress and the level save. It also deletes help-layer keys 0 and 1, one
	/// achievement-store key per achievement index and the character name. It then loads scene 2
	/// and destroys the persistent container so no player objects carry over.
	/// </summary>
	public void ResetSaves(){
		playerEquipment.ResetAllEquipment();
		playerExperience.ResetCharacterProgress();
		LevelManager.DeleteSave(true);
		for(int i=0;i<2;i++){
			PlayerPrefs.DeleteKey("SA_helpLayer_"+i);
		}
		for(int i=0;i<PlayerAchievements.ACHIEVMENTS_COUNT;i++){
			PlayerPrefs.DeleteKey("SA_AchievementStore_"+i);
		}
		PlayerPrefs.DeleteKey("SA_CharacterName");
		
		Application.LoadLevel(2);
		DestroyImmediate(mainGameObjectsContainer);
	}
	
	/// <summary>
	/// Ignored while a punch is running. With punchTime 0.5 the restore starts at 0.75 s and the
	/// flag clears 0.5 s after that, at 1.25 s.
	/// </summary>
	public void PunchCombatCamera(float punchTime){
		if(isPunchingCamera==false){
			isPunchingCamera=true;
			StartCoroutine(AfterPunchCamera(punchTime+0.25f,_tMainCamera.localPosition,_tMainCamera.localRotation));
			iTween.PunchRotation(mainCamera_GO, iTween.Hash("x",punchCameraVector.x,"time",punchTime));
		}
	}
	
	protected IEnumerator AfterPunchCamera(float timeInterval, Vector3 startPosition, Quaternion startRotation){
		yield return new WaitForSeconds(timeInterval);
		// Rotates back to the captured local rotation over 0.2 s. During an attack mini-game the
		// captured position is put back; otherwise the usual camera follow recomputes it.
		iTween.RotateTo(mainCamera_GO, iTween.Hash("rotation", startRotation.eulerAngles, "time", 0.2f, "islocal", true));
		if(currentAttackGame!=null) _tMainCamera.localPosition=startPosition;
		else playerActions.UpdateCameraPosition(false);
		
		
		yield return new WaitForSeconds(0.5f);
		isPunchingCamera=false;
	}
	
	public IEnumerator RestorePlayerInterface(){
		yield return new WaitForSeconds(1f);
		// Aligns the interface container's height with the player's screen height after one
		// second, keeping its x and z.
		playerInterface.playerInterfaceContainer.position=new Vector3(playerInterface.playerInterfaceContainer.position.x, mainCamera.WorldToScreenPoint(playerActions.playerTransform.position).y, playerInterface.playerInterfaceContainer.position.z);
	}
	
	public void SetNormalLight(){
		lightGame.SetActive(false);
		// Reads this.levelManager, so it must not run before OnAwakeLevel has assigned it.
		if(levelManager.extraLightsActive) lightNormal.SetActive(true);
		else lightNormal.SetActive(false);
	}
	public void SetGameLight(){
		lightNormal.SetActive(false);
		lightGame.SetActive(true);
	}
	
	public void onChangeResolution(){
		lastResolution.Set(Screen.width, Screen.height);
		
		playerInterface.playerInterfaceContainer.position=new Vector3(playerInterface.playerInterfaceContainer.position.x, mainCamera.WorldToScreenPoint(playerActions.playerTransform.position).y, playerInterface.playerInterfaceContainer.position.z);
		
		// Subtracting half the scaled size from the button's centre gives the lower-left corner in
		// screen space, whose y grows upward.
		Vector2 leftTopmost=(Vector2)playerInterface._tButtonMenu.transform.position
			-new Vector2(playerInterface._tButtonMenu.sizeDelta.x*playerInterface._tButtonMenu.transform.lossyScale.x, playerInterface._tButtonMenu.sizeDelta.y*playerInterface._tButtonMenu.transform.lossyScale.y)*0.5f;
		// Example: on a 1000-pixel-high screen, a button centred at (100, 900) with scaled size
		// 80×60 has its corner at (60, 870). Then space = 950 − 870 + 60 = 140.
		float space=Screen.height*0.95f-leftTopmost.y+playerInterface._tButtonMenu.sizeDelta.y*playerInterface._tButtonMenu.transform.lossyScale.y;
		// Continuing the example, the rect starts at x 0 and y 860 and is 200 wide (2·60 + 80) and
		// 140 high, covering the top-left area up to the screen's top edge.
		_rButtonMenu=new Rect(0, Screen.height-space, leftTopmost.x*2f+playerInterface._tButtonMenu.sizeDelta.x*playerInterface._tButtonMenu.transform.lossyScale.x, space);
		
		playerInterface.onChangeResolution();
	}
	
	public void SavePlayer(ES2Writer writer){
		writer.Write(gameObject.transform,"player_transform");
		// Written in the same order LoadPlayer reads: transform first, then stats.
		playerStats.SaveStats(writer);
	}
	public void LoadPlayer(ES2Reader reader){
		reader.Read("player_transform",gameObject.transform);
		playerExperience.VerifyAndGetPlayerExperience();
		// Stats are recalculated before the saved ones load, so the loaded values are applied
		// after the recalculation rather than replaced by it.
		playerStats.RecalculateStats(true);
		playerStats.LoadStats(reader);
	}
}
