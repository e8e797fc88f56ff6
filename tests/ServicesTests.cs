// Outside services and developer tools (J48, J49): rewarded ads, the Polish film, share, screenshot, animator tester, test loading.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ServicesTests : GameTest {
	// What AddBonusToLevel adds per bonus type (armour, stamina, dagger), summed by Bonus below.
	static readonly float[] BONUS = { 10f, 25f, 1f };
	const string FILM = "drataVel.mp4";

	static float Bonus(Player p) { return p.playerStats.armor_Max + p.playerStats.stamina_Max + p.playerStats.dagger_Max; }
	static int FilmCounter() { return PlayerPrefs.GetInt("SA_DrataVelReklama", -1); }

	// Level 2 with its bonus offer open, in the given system language.
	Player LevelWithOffer(SystemLanguage language) {
		Player player = StartLevel(2);
		Application.systemLanguage = language;
		Run(0.5f);
		Assert.True(player.playerMenu.windowQuestionImage.activeSelf);
		return player;
	}

	[Fact]
	public void J48_RewardedAds() {
		Player player = LevelWithOffer(SystemLanguage.English);
		PlayerMenu menu = player.playerMenu;
		LevelManager level = player.levelManager;
		float before = Bonus(player);
		menu.useQuestionImage_OK();
		Run(0.5f);
		Assert.Equal(before + BONUS[level.currentLevelBonus_Type], Bonus(player));
		Assert.False(player.isPaused);
		Assert.Equal(1, FilmCounter());

		// Level end, then the extra experience offer: a quarter of the level's 200.
		level.GainExperience(200, false);
		level.EndLevel();
		Run(5f);
		Content_windowLevelDone done = menu.content_windowLevelDone;
		Assert.True(done.buttonExtraXp.activeSelf);
		int xp = player.playerExperience.experience_Current;
		menu.levelDone_startExtraExperience();
		menu.useQuestion_OK();
		Run(0.5f);
		int extra = (int)(200 * LevelManager.ADVERTISEMENTS_EXPERIENCE_BONUS);
		Assert.Equal(xp + extra, player.playerExperience.experience_Current);
		Assert.Equal(extra, PlayerPrefs.GetInt("SA_levelLastAdExp_2"));
		Assert.True(PlayerPrefsElite.VerifyInt("SA_levelLastAdExp_2"));
		Assert.Equal("250", done.experienceValue.text);
		Assert.True(menu.windowLevelDone.activeSelf);
		Assert.False(done.buttonExtraXp.activeSelf);
		Assert.Equal(2, FilmCounter());
		NoScriptErrors();
	}

	// Polish: the film stands in for the ad at counter 0 and its window gives the reward and the link; offline
	// shows the error window; five ads bring the counter round so the sixth offer plays the film again.
	[Fact]
	public void J48_RewardedAds_PolishFilmEverySixthOffer_OfflineError() {
		Player player = LevelWithOffer(SystemLanguage.Polish);
		PlayerMenu menu = player.playerMenu;
		PlayerAds ads = player.playerAds;
		float before = Bonus(player);
		menu.useQuestionImage_OK();
		Run(0.5f);
		Assert.Equal(FILM, Handheld.lastMovie);
		Assert.True(menu.windowAleHistoria.activeSelf);
		Assert.Equal(before, Bonus(player));
		menu.OpenAleHistoriaLink();
		Assert.NotNull(Application.lastOpenedURL);
		menu.CloseAleHistoriaReklama();
		Assert.Equal(before + BONUS[player.levelManager.currentLevelBonus_Type], Bonus(player));
		Assert.Equal(1, FilmCounter());

		Application.internetReachability = NetworkReachability.NotReachable;
		ads.AddLevelBonus_OK();
		Assert.Equal(player.translator.menuWords[57] + ": 2", menu.infoTitle.text);
		Assert.True(menu.windowInfo.activeSelf);
		menu.useInfo_OK();
		Assert.True(menu.windowQuestionImage.activeSelf);
		Assert.Equal(1, FilmCounter());

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Handheld.lastMovie = null;
		for (int i = 0; i < 5; i++) {
			ads.AddLevelBonus_OK();
			Run(0.3f);
		}
		Assert.Null(Handheld.lastMovie);
		Assert.Equal(0, FilmCounter());
		ads.AddLevelBonus_OK();
		Run(0.5f);
		Assert.Equal(FILM, Handheld.lastMovie);
		Assert.Equal(1, FilmCounter());
	}

	[Fact]
	public void J49_ShareScreenshotAndTools() {
		// The developers' start: the animator tester's buttons play on both models, then the loader starts level 1.
		Scenes.StartDev(dataDir, 1);
		Engine.Step();
		Animator[] models = { GameObject.Find("model0").GetComponent<Animator>(), GameObject.Find("model1").GetComponent<Animator>() };
		Program.Command("gui Play: Slash");
		Assert.All(models, m => Assert.Equal("Slash", m.currentState));
		Run(0.6f);
		Assert.All(models, m => Assert.Equal("Stab", m.currentState));
		Program.Command("gui Play: Idle");
		Assert.All(models, m => Assert.Equal("Idle", m.currentState));
		// At speed 5 Slash's step ends 0.1 s after the press and Stab, begun once then, plays its 5 s through in 1 s.
		Object.FindObjectOfType<PlayAnimation>().PlayBackSpeed = 5f;
		Program.Command("gui Play: Slash");
		Run(0.9f);
		Assert.All(models, m => Assert.Null(m.currentState));
		Run(4f);
		Assert.Equal(1 + LevelManager.LOADING_LEVEL_OFFSET, Application.loadedLevel);
		Player player = Object.FindObjectOfType<Player>();
		Assert.Equal(1, player.levelManager.levelID);

		// The level's player asks for a screenshot on U.
		Input.PressKey(KeyCode.U);
		Engine.Step();
		Assert.Equal("scr_temp.png", Application.lastScreenshot);

		// Share from the level: the language's share texture written as a PNG and the intent handed to the activity, in the log.
		List<string> log = new List<string>();
		Debug.sink = log.Add;
		Resources.Register("ShareTextures/facebookIMG_" + player.translator.actualLanguage, new Texture2D(3, 2));
		player.playerMenu.levelDone_share();
		string path = Application.persistentDataPath + "/shareImage.png";
		byte[] png = File.ReadAllBytes(path);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		Assert.Equal(3, png[19]);
		Assert.Equal(2, png[23]);
		var calls = AndroidJavaObject.calls;
		Assert.Contains(calls, c => c.className == "java.io.File" && c.member == "<init>" && (string)c.args[0] == path);
		Assert.Contains(calls, c => c.className == "android.content.Intent" && c.member == "putExtra" && (string)c.args[1] == player.translator.menuWords[74]);
		Assert.Contains(calls, c => c.className == "android.content.Intent" && c.member == "putExtra" && c.args[1].ToString() == "android.net.Uri.fromFile");
		Assert.Equal("AndroidJavaObject com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", log.Last());
		NoScriptErrors();
	}
}
