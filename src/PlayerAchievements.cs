/*
 * Tracks twelve achievements as local states (not done, done, or done and reported), stored per
 * index through PlayerPrefsElite, and reports them through Unity's Social API backed by Google
 * Play Games. Awake loads or resets each state and maps indices to service ids. signIn activates
 * the platform once, authenticates, reads the remote list and resends locally done entries.
 * UnlockAchievement always records locally first, so anything earned while signed out is sent on a
 * later sign-in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayerAchievements : MonoBehaviour {
	
	[HideInInspector] public const int ACHIEVMENTS_COUNT=12;
	
	[HideInInspector] public const int AID_0_PREDATOR=0;
	[HideInInspector] public const int AID_1_MYSTERY_OF_THE_CRYPT=1;
	[HideInInspector] public const int AID_2_RIDDLER=2;
	[HideInInspector] public const int AID_3_SHADOW_ASSASSIN=3;
	[HideInInspector] public const int AID_4_MISSION_IMPOSSIBLE=4;
	[HideInInspector] public const int AID_5_HULK=5;
	[HideInInspector] public const int AID_6_ENTER_THE_NINJA=6;
	[HideInInspector] public const int AID_7_TAKLATIVE=7;
	[HideInInspector] public const int AID_8_INTO_THE_ABYSS=8;
	[HideInInspector] public const int AID_9_SPEEDY_GONZALES=9;
	[HideInInspector] public const int AID_10_ANGEL_OF_MERCY=10;
	[HideInInspector] public const int AID_11_ANGEL_OF_DEATH=11;
	
	/// <summary>
	/// The three values stored per achievement; only a successful report callback promotes an entry
	/// to ACHIEVEMENT_DONE_AND_SEND.
	/// </summary>
	protected const int ACHIEVEMENT_NOT_DONE=0;
	protected const int ACHIEVEMENT_DONE=1;
	protected const int ACHIEVEMENT_DONE_AND_SEND=2;
	
	protected Player player;
	
	protected bool buildIsConfigurated=false;
	protected bool userIsLogedIn=false;
	
	
	
	/// <summary>
	/// Indexed by the AID constants, so valid indices run from 0 to ACHIEVMENTS_COUNT − 1.
	/// </summary>
	[HideInInspector] public int[] achievementsDone;
	protected bool achievementsLoaded=false;
	
	
	protected Dictionary<int, string> achievementsIDs=new Dictionary<int, string>();
	
	void Awake(){
		DontDestroyOnLoad(gameObject);
		achievementsDone=new int[ACHIEVMENTS_COUNT];
		
		for(int i = 0;i < achievementsDone.Length; i++){
			// A stored state is used only when the key exists and PlayerPrefsElite.VerifyInt
			// passes; otherwise the entry is written back as not done.
			if(PlayerPrefs.HasKey("SA_Achievement"+i) && PlayerPrefsElite.VerifyInt("SA_Achievement"+i, ACHIEVEMENT_NOT_DONE)){
				achievementsDone[i]=PlayerPrefs.GetInt("SA_Achievement"+i, ACHIEVEMENT_NOT_DONE);
			}
			else {
				PlayerPrefsElite.SetInt("SA_Achievement"+i, ACHIEVEMENT_NOT_DONE, 0);
				achievementsDone[i]=ACHIEVEMENT_NOT_DONE;
			}
		}
		
		
		
		achievementsIDs.Add(AID_0_PREDATOR, "YOUR_ACHIEVEMENT_ID_0");
		achievementsIDs.Add(AID_1_MYSTERY_OF_THE_CRYPT, "YOUR_ACHIEVEMENT_ID_1");
		achievementsIDs.Add(AID_2_RIDDLER, "YOUR_ACHIEVEMENT_ID_2");
		achievementsIDs.Add(AID_3_SHADOW_ASSASSIN, "YOUR_ACHIEVEMENT_ID_3");
		achievementsIDs.Add(AID_4_MISSION_IMPOSSIBLE, "YOUR_ACHIEVEMENT_ID_4");
		achievementsIDs.Add(AID_5_HULK, "YOUR_ACHIEVEMENT_ID_5");
		achievementsIDs.Add(AID_6_ENTER_THE_NINJA, "YOUR_ACHIEVEMENT_ID_6");
		achievementsIDs.Add(AID_7_TAKLATIVE, "YOUR_ACHIEVEMENT_ID_7");
		achievementsIDs.Add(AID_8_INTO_THE_ABYSS, "YOUR_ACHIEVEMENT_ID_8");
		achievementsIDs.Add(AID_9_SPEEDY_GONZALES, "YOUR_ACHIEVEMENT_ID_9");
		achievementsIDs.Add(AID_10_ANGEL_OF_MERCY, "YOUR_ACHIEVEMENT_ID_10");
		achievementsIDs.Add(AID_11_ANGEL_OF_DEATH, "YOUR_ACHIEVEMENT_ID_11");
	}
	
	/// <summary>
	/// Returns the existing instance in the scene, or creates a new object with one attached.
	/// </summary>
	public static PlayerAchievements getInstance(){
		PlayerAchievements playerAchievements=FindObjectOfType<PlayerAchievements>();
		if(playerAchievements==null) {
			var go = new GameObject("PlayerAchievements");
			playerAchievements = go.AddComponent<PlayerAchievements>();
			
		}  
		return playerAchievements;
	}
	
	/// <summary>
	/// unlockAchievAfter is the index to unlock after signing in, or negative for none. The
	/// 2-second wait after Authenticate gives the callback time to set userIsLogedIn. If it answers
	/// later, this run loads and unlocks nothing.
	/// </summary>
	public IEnumerator signIn(int unlockAchievAfter){
		if(!buildIsConfigurated){
			yield return new WaitForSeconds(1);
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
			buildIsConfigurated=true;
		}
		
		if(!userIsLogedIn){
			yield return new WaitForSeconds(2);
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					userIsLogedIn=true;
				} else {
					userIsLogedIn=false;
				}
			});
			yield return new WaitForSeconds(2);
		}
		
		if(userIsLogedIn && buildIsConfigurated){
			
			// LoadAchievementList returns before its callback runs, so SaveAchievements may resend
			// entries that the remote list would have marked as reported.
			if(achievementsLoaded==false){
				LoadAchievementList();
				SaveAchievements();
			}
			
			if(unlockAchievAfter>=0) UnlockAchievement(unlockAchievAfter);
		}
		
		yield return new WaitForSeconds(2);
		
	}
	
	/// <summary>
	/// Resends only entries still in the done state; reported ones are skipped.
	/// </summary>
	protected void SaveAchievements(){
		for(int i = 0; i < achievementsDone.Length; i++){
			if(PlayerPrefs.HasKey("SA_Achievement"+i) && PlayerPrefsElite.VerifyInt("SA_Achievement"+i, ACHIEVEMENT_NOT_DONE)){
				if(achievementsDone[i]==ACHIEVEMENT_DONE){
					UnlockAchievement(i);
				}
			}
		}
	}
	
	/// <summary>
	/// For each remote achievement, the first matching local id is marked as reported if the
	/// service lists it as completed, and the inner search stops there.
	/// </summary>
	protected void LoadAchievementList(){
		Social.LoadAchievements (achievements => {
			achievementsLoaded=true;
			foreach(IAchievement unlock in achievements){
				string IDactive=unlock.id;
				foreach(KeyValuePair<int, string> pair in achievementsIDs){
					if(pair.Value==IDactive && achievementsDone[pair.Key]!=ACHIEVEMENT_DONE_AND_SEND){
						if(unlock.completed) {
							achievementsDone[pair.Key]=ACHIEVEMENT_DONE_AND_SEND;
							PlayerPrefsElite.SetInt("SA_Achievement"+pair.Key, achievementsDone[pair.Key], 0);
						}
						break;
					}
				}
			}
		});
	}
	
	public bool LookIfDone(int achievID){
		if(achievementsDone[achievID]==ACHIEVEMENT_NOT_DONE) return false;
		return true;
	}
	
	public bool LookIfDoneAndSend(int achievID){
		if(achievementsDone[achievID]==ACHIEVEMENT_DONE_AND_SEND) return true;
		return false;
	}
	
	/// <summary>
	/// The entry is saved as done before the network check, and it becomes reported only if the
	/// service confirms. An already reported entry keeps its state.
	/// </summary>
	public void UnlockAchievement(int achievID){
		if(achievementsDone[achievID]!=ACHIEVEMENT_DONE_AND_SEND) achievementsDone[achievID]=ACHIEVEMENT_DONE;
		PlayerPrefsElite.SetInt("SA_Achievement"+achievID, achievementsDone[achievID], 0);
		
		if(!userIsLogedIn) return;
		else {
			if(achievementsIDs.ContainsKey(achievID)){
				if(player==null && GameObject.FindGameObjectWithTag("Player")) player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
				if(player && player.googleAnalytics)
					player.googleAnalytics.LogEvent ("Achievements", "Unlock", "Achievement ID "+achievID, 0);
				
				Social.ReportProgress(achievementsIDs[achievID], 100, (bool success) => {
					if(success){
						achievementsDone[achievID]=ACHIEVEMENT_DONE_AND_SEND;
						PlayerPrefsElite.SetInt("SA_Achievement"+achievID, achievementsDone[achievID], 0);
					}
				});
			}
		}
	}
	
	/// <summary>
	/// Sign-in is started as a coroutine on the player's object, while the achievements UI is
	/// requested at once, before that sign-in can finish.
	/// </summary>
	public void OpenAchievementsWindow(){
		if(!userIsLogedIn){
			if(player==null && GameObject.FindGameObjectWithTag("Player")) player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			if(player) player.StartCoroutine(signIn(-1));
		}
		
		Social.ShowAchievementsUI();
	}
}
