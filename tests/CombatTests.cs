// Enemies and combat jobs (J29-J32).
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using Xunit;

public class CombatTests : GameTest {
	Player player;

	// The first live object of exactly that type.
	static T Find<T>() where T : Component {
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(x => x.GetType() == typeof(T));
	}

	// The next button of that kind the fight shows.
	static T Next<T>(float seconds = 10f) where T : Component {
		T found = null;
		Assert.True(RunUntil(() => (found = Find<T>()) != null, seconds), typeof(T).Name + " never shown");
		return found;
	}

	// The level through the menu, its bonus offer declined (the level resumes) and its first quest shown; the dice fixed.
	void Level(int levelID) {
		player = StartPlaying(levelID);
		Run(1.5f);
		Random.seed = 3;
	}

	// Level 1 with its tutorial skipped and its first quest shown; the dice fixed.
	void Level1() {
		player = StartLevel1();
		Assert.True(RunUntil(() => !player.levelManager.isShowingQuest, 5f));
		Random.seed = 3;
	}

	// Level 1's guards: 0 patrols, 1 stands.
	static ActiveObject_enemy Guard(int i) { return GameObject.Find("guard" + i).GetComponent<ActiveObject_enemy>(); }

	static bool Near(ActiveObject_enemy e, Vector3 at, float within = 0.1f) { return Vector3.Distance(e.enemyTransform.position, at) < within; }

	static float Yaw(ActiveObject_enemy e) { return e.enemyTransform.eulerAngles.y; }

	[Fact]
	public void J29_EnemyAI() {
		Level1();
		ActiveObject_enemy guard = Guard(0);

		// Patrol, the hero at the spawn point out of sight: to each point in turn, a wait there with a quarter turn, then on.
		foreach (EnemyWaypoint w in guard.waypoints) {
			Assert.True(RunUntil(() => Near(guard, w.myPosition), 12f));
			float yaw = Yaw(guard);
			Assert.True(RunUntil(() => Mathf.Abs(Mathf.DeltaAngle(yaw, Yaw(guard))) > 80f, 2f));
			Assert.True(Near(guard, w.myPosition));
		}
		Assert.False(guard.isAttacking);

		// Paused (as a mini-game pauses them) the guard stands; a stone thrown beside him meanwhile is heard once they go on: he goes
		// there, waits and ends the noise.
		player.StopEnemies();
		Vector3 stood = guard.enemyTransform.position, stone = stood + new Vector3(2f, 0f, 0f);
		player.playerActions.ThrowStone(stone);
		Run(2f);
		Assert.Equal(stood, guard.enemyTransform.position);
		Assert.True(guard.isGoingToNoise);
		player.StartEnemies();
		Assert.True(RunUntil(() => Near(guard, stone, 0.6f), 5f));
		Assert.True(RunUntil(() => !guard.isGoingToNoise, 4f));
		Assert.True(Near(guard, stone, 0.6f));
		// The patrol taken up again at the point closest to the noise (the one he stood at), not the one after it.
		Assert.True(RunUntil(() => Near(guard, guard.waypoints[1].myPosition), 3f));

		// The hero walks up to the patrol (a tap on its near point): the guard sees him and chases him, stands while enemies are
		// paused, then reaches him and the fight starts, the guard marked red.
		Program.Tap(guard.waypoints[0].gameObject);
		Assert.True(RunUntil(() => guard.isAttacking, 15f));
		Assert.Null(player.currentAttackGame);
		player.StopEnemies();
		stood = guard.enemyTransform.position;
		Run(1f);
		Assert.Equal(stood, guard.enemyTransform.position);
		player.StartEnemies();
		Assert.True(RunUntil(() => player.currentAttackGame != null, 10f));
		Engine.Step();
		Assert.False(player.currentAttackGame.isAssasinationGame);
		Assert.Same(guard, player.currentAttackGame.activeObject);
		Assert.Equal(guard.FIGHT_COLOR, guard.myIcon_renderer.color);
		Assert.Equal("Prepare for fight", TextOf("gameDescription"));
		NoScriptErrors();
	}

	[Fact]
	public void J30_Assassination() {
		Level1();
		ActiveObject_enemy victim = Guard(1), other = Guard(0);

		victim.UseAttack();
		Assert.True(player.currentAttackGame.isAssasinationGame);
		Assert.True(RunUntil(() => { PlayWell(); return victim == null; }, 5f));
		Assert.Null(player.currentAttackGame);
		Assert.Equal(20, player.levelManager.currentExperience);
		Assert.NotNull(Find<ActiveObject_dropable>());
		Assert.Equal("Success", TextOf("messageText"));

		// The other guard's stroke let run out: a miss, and the fight with him starts.
		other.UseAttack();
		Next<MiniGame_Attack_attackButton>();
		Assert.True(RunUntil(() => player.currentAttackGame != null && !player.currentAttackGame.isAssasinationGame, 3f));
		Assert.Same(other, player.currentAttackGame.activeObject);
		NoScriptErrors();
	}

	// Level 1's two guards alerted (as the chase leaves them) in one fight; the second one's shields are all red.
	MiniGame_Attack_core Fight(out ActiveObject_enemy first, out ActiveObject_enemy second) {
		Level1();
		first = Guard(1);
		second = Guard(0);
		second.enemyStats.fakeDefenseChance = 100f;
		first.isAttacking = second.isAttacking = true;
		first.UseAttack();
		second.UseAttack();
		return player.currentAttackGame;
	}

	[Fact]
	public void J31_Fight() {
		ActiveObject_enemy first, second;
		MiniGame_Attack_core game = Fight(out first, out second);
		Assert.False(game.isAssasinationGame);
		Assert.Equal(new[] { first, second }, game.activeObject_enemy);
		PlayerStats stats = player.playerStats;

		// A real shield left alone lets the blow land, with blood where it stood; a red shield tapped hurts too.
		MiniGame_Attack_defenseButton shield = Next<MiniGame_Attack_defenseButton>();
		Assert.True(RunUntil(() => shield == null, 2f));
		Assert.Equal(90f, stats.health_Current);
		Assert.True(RunUntil(() => Find<MiniGame_attack_blood>() == null, 1.1f));
		Next<MiniGame_Attack_fakeDefenseButton>().MissPlayer();
		Assert.Equal(80f, stats.health_Current);

		// Good play takes no blows and fills the critical bar; the critical hits every enemy and empties it.
		Assert.True(RunUntil(() => { PlayWell(); return game.specialAttackBar_SkillButton.activeSelf; }, 20f));
		Assert.Equal(80f, stats.health_Current);
		float firstHealth = first.enemyStats.health_Current, secondHealth = second.enemyStats.health_Current;
		game.UseCritical();
		Assert.True(first.enemyStats.health_Current < firstHealth && second.enemyStats.health_Current < secondHealth);
		Assert.False(game.specialAttackBar_SkillButton.activeSelf);

		// Terror (as its skill adds it): the shields go and no new ones come while it lasts.
		stats.specialSkills.Add(new SpecialSkill_Enrage(player, stats.specialSkillPrefabs[SpecialSkill.SPECIAL_ID_ENRAGE]));
		stats.specialSkills.Add(new SpecialSkill_Terror(player, stats.specialSkillPrefabs[SpecialSkill.SPECIAL_ID_TERROR]));
		stats.specialSkills[1].CreateSpecialButton(game, 0, game._rCanvasSize);
		Find<MiniGame_Attack_terrorButton>().UseButton();
		Engine.Step();
		Assert.False(RunUntil(() => Find<MiniGame_Attack_defenseButton>() != null || Find<MiniGame_Attack_fakeDefenseButton>() != null, SpecialSkill.TERROR_DURATION - 0.1f));
		Assert.True(RunUntil(() => !game.specialActivated[SpecialSkill.SPECIAL_ID_TERROR], 0.3f));

		// Enrage: a counter shows and an attack costs a tenth of the stamina; good play then wins: experience, the camera back.
		stats.specialSkills[0].CreateSpecialButton(game, 0, game._rCanvasSize);
		Find<MiniGame_Attack_enrageButton>().UseButton();
		Assert.True(game.specialActivated[SpecialSkill.SPECIAL_ID_ENRAGE]);
		Run(0.1f);
		Assert.NotNull(Find<DestroyAfterAnimation>());
		MiniGame_Attack_attackButton attack = Next<MiniGame_Attack_attackButton>();
		float stamina = stats.stamina_Current;
		attack.AttackEnemy();
		Assert.Equal(stamina + stats.stamina_perAttack * 0.1f, stats.stamina_Current, 3);
		Assert.True(RunUntil(() => { PlayWell(); return player.currentAttackGame == null; }, 30f));
		Assert.Equal(40, player.levelManager.currentExperience);
		Run(2.5f);
		Assert.False(player.gameCamera.gameObject.activeSelf);
		Assert.True(Vector3.Distance(player.playerActions.playerTransform.position + player.playerActions.cameraOffsetVector, player.mainCamera.transform.position) < 0.01f);
		Assert.False(player.weapons[0].activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void J31_Fight_PlayerDeathLosesIt() {
		ActiveObject_enemy first, second;
		MiniGame_Attack_core game = Fight(out first, out second);
		first.enemyStats.attackPower = new RandomFloatValue { min = 1000f, max = 1000f };
		MiniGame_Attack_defenseButton shield = Next<MiniGame_Attack_defenseButton>();
		Assert.True(RunUntil(() => shield == null, 2f));
		Assert.True(player.playerStats.isDead);
		Assert.Null(player.currentAttackGame);
		Run(0.1f);
		Assert.True(game == null);
		Run(1.5f);
		Assert.True(player.playerMenu.windowDeath.activeSelf);
	}

	// The halberdier's hit, left to land, knocks the hero away from him and he walks up to him again; he dies like the others,
	// giving the hero his walk back.
	[Fact]
	public void J31_Fight_HalberdierKnocksBack() {
		Level1();
		ActiveObject_enemy halberdier = GameObject.Find("halberdier").GetComponent<ActiveObject_enemy>();
		Func<float> apart = () => Vector3.Distance(player.transform.position, halberdier.transform.position);
		Walk(halberdier.transform.position + new Vector3(-4f, 0f, -1f));
		Assert.True(RunUntil(() => player.currentAttackGame != null, 15f));
		Assert.Same(halberdier, player.currentAttackGame.activeObject);
		float close = apart();
		Assert.True(RunUntil(() => apart() > close + 1f, 10f));
		Assert.False(player.playerActions.playerController.enabled);
		Assert.True(RunUntil(() => apart() < close + 0.3f, 5f));
		Assert.True(RunUntil(() => { PlayWell(); return halberdier == null; }, 30f));
		Assert.Null(player.currentAttackGame);
		Assert.True(player.playerActions.playerController.enabled);
		NoScriptErrors();
	}

	[Fact]
	public void J30_Assassination_NoStaminaIsAMiss() {
		Level1();
		ActiveObject_enemy victim = Guard(1);
		player.playerStats.changeStamina(-player.playerStats.stamina_Current);
		victim.UseAttack();
		Next<MiniGame_Attack_attackButton>().AttackEnemy();
		Assert.Equal(victim.enemyStats.health_Max, victim.enemyStats.health_Current);
		Assert.False(player.currentAttackGame.isAssasinationGame);
	}

	// ---- Bosses: each level's boss behind its trigger, as the host's levels hold them ----

	// The way an arrow points (arrows point right unturned).
	static Direction Pointing(Transform arrow) {
		int quarter = ((int)Mathf.Round(arrow.localEulerAngles.z / 90f) % 4 + 4) % 4;	// 0 right, 1 top, 2 left, 3 bottom
		return (Direction)((6 - quarter) % 4);
	}

	// One finger swiping across a third of the screen and more, then lifted.
	static void Swipe(Direction d) {
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		float far = Screen.width / 2f;
		Vector3 delta = d == Direction.left ? new Vector3(-far, 0f, 0f) : d == Direction.right ? new Vector3(far, 0f, 0f)
			: d == Direction.top ? new Vector3(0f, far, 0f) : new Vector3(0f, -far, 0f);
		foreach (Vector3 at in new[] { start, start + delta }) {
			Input.mousePosition = at;
			Input.SetTouches(new Touch(0, at, TouchPhase.Moved));
			Engine.Step();
		}
		Input.SetTouches();
		Engine.Step();
	}

	// The level, and the hero walked by a tap on the floor into the boss's trigger, until a window or the fight stops him.
	T WalkIntoTrigger<T>(int levelID, string boss) where T : ActiveObject_enemy {
		Level(levelID);
		Program.Tap(GameObject.Find("Floor"));
		Assert.True(RunUntil(() => player.isPaused || player.currentAttackGame != null, 5f));
		return GameObject.Find(boss).GetComponent<T>();
	}

	// The enemy's AI sees the hero, chases him and joins the fight (GoToPlayer).
	void Engage(ActiveObject_enemy boss) {
		Assert.True(RunUntil(() => player.currentAttackGame != null && player.currentAttackGame.activeObject_enemy.Contains(boss), 10f), boss.name + " never joined the fight");
	}

	// Good play until the boss dies.
	static void Beat(ActiveObject_enemy boss) {
		Assert.True(RunUntil(() => { PlayWell(); return boss.enemyStats.isDead; }, 30f));
	}

	[Fact]
	public void J32_Bosses() {
		// Skeleton king (level 3): its trigger starts the fight and closes the door; swipes hit it ten times over and summon a
		// guard wave, whose end brings the next swipes; the kill marks objective 0 and the achievement.
		Boss_03_skeletonKing king = WalkIntoTrigger<Boss_03_skeletonKing>(3, "skeletonKing");
		Assert.Same(king, player.currentAttackGame.activeObject);
		Run(1f);
		Assert.True(GameObject.Find("doorCollider").activeSelf);
		Boss_03_skeletonGuard summoned = null;
		for (int wave = 0; wave < 2; wave++) {
			MiniGame_Attack_boss03Button swipes = null;
			Assert.True(RunUntil(() => { PlayWell(); return (swipes = Find<MiniGame_Attack_boss03Button>()) != null; }, 25f));
			Assert.True(wave == 0 || summoned.enemyStats.isDead);
			float health = king.enemyStats.health_Current;
			foreach (Transform arrow in swipes.swipeArrows) Swipe(Pointing(arrow));
			Assert.True(king.enemyStats.health_Current <= Mathf.Max(0f, health - 100f));
			summoned = Find<Boss_03_skeletonGuard>();
			if (wave == 1) break;
			Assert.Same(king, summoned.kingScript);
			Engage(summoned);	// its chase ends at the hero
		}
		Assert.Null(summoned);
		Assert.True(king.enemyStats.isDead && player.levelManager.objectives.objectives[0].isDone && player.playerAchievements.LookIfDone(1));

		// Prison guard (level 2): its trigger warns; its shield held by fifteen taps; the kill unlocks the cells, says the key is
		// found and marks the objective.
		Boss_02_prisonGuard guard = WalkIntoTrigger<Boss_02_prisonGuard>(2, "prisonGuard");
		Assert.True(player.playerMenu.windowInfo.activeSelf);
		player.playerMenu.useInfo_OK();
		Engage(guard);
		MiniGame_Attack_boss02Button tap = Next<MiniGame_Attack_boss02Button>();
		for (int i = 0; i < 15; i++) tap.MissPlayer();
		Run(0.1f);
		Assert.True(tap == null);
		Assert.Equal(100f, player.playerStats.health_Current);
		Beat(guard);
		Assert.True(GameObject.Find("cellDoor").GetComponent<ActiveObject_doorKey>().foundKey && player.levelManager.objectives.objectives[1].isDone);
		Assert.Equal("I found the key", TextOf("searchText"));
		Tap(GameObject.Find("cellDoor").transform);	// unlocked, it opens
		Assert.True(RunUntil(() => GameObject.Find("cellDoor") == null));
		Assert.Equal("It's open", TextOf("searchText"));
		Assert.True(GameObject.Find("cellDoorOpened").activeSelf);

		// Commander (level 4, after its intro, summoned as the kill counter does): the shield left alone strikes two and a half
		// times; the kill marks his objective and turns the villagers' talk.
		Level(4);
		LevelManager_level4 lm4 = (LevelManager_level4)player.levelManager;
		Assert.True(RunUntil(() => player.mainCamera.enabled, 10f));
		lm4.bossSummon.SummonMinions();
		Boss_04_commander commander = GameObject.Find("commander").GetComponent<Boss_04_commander>();
		Engage(commander);
		Next<MiniGame_Attack_boss02Button>();
		Assert.True(RunUntil(() => player.playerStats.health_Current < 100f, 1.5f));
		Assert.Equal(75f, player.playerStats.health_Current);
		Beat(commander);
		Assert.True(lm4.objectives.objectives[1].isDone);
		string[] second = null, wrong = null;
		player.translator.GetNpc_Dialogs_level4(ref second, ref wrong, false);
		Assert.Equal(second, lm4.npcs[0].correctAnswer);

		// Hammer (level 5): its trigger opens the boss tutorial; the true arrow is swiped along, the false one against, each a
		// heavy hit; the kill drops its armour.
		Boss_05_hammer hammer = WalkIntoTrigger<Boss_05_hammer>(5, "hammer");
		UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level5>().CloseBossTutorial();
		Engage(hammer);
		bool sawTrue = false, sawFalse = false;
		while (true) {
			MiniGame_Attack_boss05Button_Correct along = null;
			MiniGame_Attack_boss05Button_Fake against = null;
			Assert.True(RunUntil(() => { PlayWell(); return hammer.enemyStats.isDead || (along = Find<MiniGame_Attack_boss05Button_Correct>()) != null
				|| (against = Find<MiniGame_Attack_boss05Button_Fake>()) != null; }, 12f));
			if (hammer.enemyStats.isDead) break;
			float health = hammer.enemyStats.health_Current;
			sawTrue |= along != null;
			sawFalse |= against != null;
			Swipe(along != null ? Pointing(along._tArrow) : (Direction)(((int)Pointing(against._tArrow) + 2) % 4));
			Assert.True(hammer.enemyStats.health_Current <= Mathf.Max(0f, health - 100f));
		}
		Assert.True(sawTrue && sawFalse);
		Assert.Equal(100f, player.playerStats.health_Current);
		Assert.NotNull(Find<EquipmentItem_Prefab>());

		// Cedric (level 7): his trigger asks the question and the boss tutorial; at 60 % he is stunned and the numbers tapped out of
		// order let him go, at 20 % tapped in order they win: the objective and his experience.
		Boss_07_cedric cedric = WalkIntoTrigger<Boss_07_cedric>(7, "cedric");
		SpecialLevelCanvas_level7 canvas7 = UnityEngine.Object.FindObjectOfType<SpecialLevelCanvas_level7>();
		canvas7.CloseImage();
		canvas7.CloseBossTutorial();
		cedric.UseAttack(false);	// he stands his ground (no tree): the hero attacks
		MiniGame_Attack_boss07Special numbers = null;
		Assert.True(RunUntil(() => { PlayWell(); return (numbers = Find<MiniGame_Attack_boss07Special>()) != null; }, 30f));
		Assert.True(cedric.isStunned && cedric.enemyStats.health_Current <= 60f);
		numbers.UseButton(Array.FindIndex(numbers.buttonTexts, t => t.text == "2"));
		Assert.False(cedric.isStunned);
		Assert.Equal("Failure", TextOf("messageText"));
		Run(0.1f);
		Assert.True(RunUntil(() => { PlayWell(); return (numbers = Find<MiniGame_Attack_boss07Special>()) != null; }, 30f));
		Assert.True(cedric.enemyStats.health_Current <= 20f);
		for (int n = 1; n <= 6; n++) numbers.UseButton(Array.FindIndex(numbers.buttonTexts, t => t.text == n.ToString()));
		Assert.True(player.levelManager.objectives.objectives[1].isDone);
		Assert.Equal(20, player.levelManager.currentExperience);
		Assert.Null(player.currentAttackGame);
		NoScriptErrors();
	}
}
