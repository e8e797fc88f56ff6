// Mini-game jobs (J33-J41): each game opened from its object in the host's level (level 1's chests, level 2's safe, level 8's
// NPCs) and played through its own input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : GameTest {
	const int XP = 20;	// what each chest and the safe give once, through their afterSucces(true)
	Player player;

	[Fact]
	public void J33_Disarm() {
		// Level 1's trap: tapped once the pointer has crossed the field and bounced off the right end, the trap fires.
		Level1();
		ActiveObject_trap trap = Get<ActiveObject_trap>("trap");
		float life = player.playerStats.health_Current + player.playerStats.armor_Current;
		trap.DisarmAction();
		MiniGame_Disarm_core game = Find<MiniGame_Disarm_core>();
		Rigidbody2D pointer = game.wskaznikObject.GetComponent<Rigidbody2D>();
		RunUntil(() => pointer.velocity.x < 0f);
		game.TryDisarm();
		Assert.Equal("Failure", TextOf("messageText"));
		Assert.Equal(life - trap.trapPower, player.playerStats.health_Current + player.playerStats.armor_Current);
		Assert.Equal(Type_activeObject.floor, trap.typeOfObject);
		AssertClosed();
		Assert.Equal(0, player.levelManager.currentExperience);

		// The level again, its trap armed: tapped while the pointer, on its way back, is inside the field, disarmed.
		Level1();
		trap = Get<ActiveObject_trap>("trap");
		int xp = trap.experienceToAdd;
		trap.DisarmAction();
		game = Find<MiniGame_Disarm_core>();
		pointer = game.wskaznikObject.GetComponent<Rigidbody2D>();
		RunUntil(() => pointer.velocity.x < 0f && game.wskaznikInField);
		game.TryDisarm();
		AssertWon(0, xp);
		Assert.False(trap.isActive);
		NoScriptErrors();
	}

	[Fact]
	public void J34_SlidingPuzzle() {
		// Level 1's key door, its key found: its lock is the plain sliding puzzle, solved by swipes, won with no achievement.
		Level1();
		Get<ActiveObject>("keyChest").UseAction();
		ActiveObject_doorKey keyDoor = Get<ActiveObject_doorKey>("keyDoor");
		int xp = keyDoor.experienceToAdd;
		keyDoor.UseAction();
		MiniGame_Puzzle_core plain = Find<MiniGame_Puzzle_core>();
		Assert.IsNotType<MiniGame_Puzzle_tutorialCore>(plain);
		foreach (int move in Solve(Board(plain))) Swipe(move);
		Run(1.5f);
		AssertWon(0, xp);
		Assert.False(player.playerAchievements.LookIfDone(2));

		// The first door's lock is the tutorial puzzle, timed for its achievement.
		ActiveObject_door door = Get<ActiveObject_door>("door");
		int before = player.levelManager.currentExperience, doorXp = door.experienceToAdd;
		door.UseAction();
		MiniGame_Puzzle_tutorialCore game = Find<MiniGame_Puzzle_tutorialCore>();
		Assert.Equal("Skip", game.skipText.text);

		// Help stops time; the close button then hides it and time runs again.
		game.ShowHelp();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Move puzzles in the free space to create the picture presented below", game.helpText.text);
		game.UseButtonClose();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(game.helpContainer.activeSelf);

		// Solved by swipes well within 60 s of the first move: won, with achievement 2.
		foreach (int move in Solve(Board(game))) Swipe(move);
		Run(1.5f);
		AssertWon(before, doorXp);
		Assert.True(player.playerAchievements.LookIfDone(2));
		NoScriptErrors();
	}

	[Fact]
	public void J35_Safe() {
		Level2();
		FindNotes(0);
		Run(3f);	// past the objective's message
		ActiveObject_usable safe = Get<ActiveObject_usable>("safe");
		int xp = player.levelManager.currentExperience;
		safe.UseAction();
		MiniGame_Sejf_core game = Find<MiniGame_Sejf_core>();
		Assert.Equal("Find hidden code on the upper floor", game.helpText.text);
		Assert.Equal(0f, Time.timeScale);
		game.HideHelp();
		Assert.Null(TextOf("helpText"));

		// The notes' digits, as the safe shows them, on the wheels, the last one wrong first: it stays shut until that one is right.
		int[] code = game.notesTexts.Select(t => int.Parse(t.text)).ToArray();
		for (int w = 0; w < 3; w++) Dial(game, w, code[w]);
		Dial(game, 3, code[3] % 9 + 1);
		Assert.True(safe.isActive);
		Dial(game, 3, code[3]);
		AssertWon(xp);
		Assert.False(safe.isActive);
		Assert.True(player.levelManager.objectives.objectives[2].isDone);	// the passage to the crypt
		NoScriptErrors();
	}

	[Fact]
	public void J36_CraneBlocks() {
		Level1();
		Get<ActiveObject_usable>("craneChest").UseAction();
		MiniGame_Suwnica_core game = Find<MiniGame_Suwnica_core>();
		MiniGame_Suwnica_block block = game.transform.Find("block").GetComponent<MiniGame_Suwnica_block>();
		MiniGame_Suwnica_block key = game.GetComponentInChildren<MiniGame_Suwnica_key>();

		// The key block dragged right stops at the upright block in its way; by the mouse (no finger on the screen) as by a finger.
		MouseSlide(key, Vector2.right, 12);
		Assert.InRange(key.transform.localPosition.x, 0.9f, 1.05f);
		Press(key);
		Slide(Vector2.right, 12);
		Assert.InRange(key.transform.localPosition.x, 0.9f, 1.05f);
		Assert.Same(game, Find<MiniGame_core>());

		// The upright block follows the finger up only, and rests again when the finger lifts.
		Press(block);
		Slide(Vector2.up, 8);
		Assert.True(block.transform.localPosition.y > 1f);
		Assert.Equal(2f, block.transform.localPosition.x, 0.001f);
		Assert.True(block.myBody.isKinematic);
		Assert.Null(game.activeBlock);

		// The way free, the key block dragged right into the exit's trigger.
		Press(key);
		Slide(Vector2.right, 12);
		AssertWon();
		NoScriptErrors();
	}

	[Fact]
	public void J37_Weights() {
		Level1();
		ActiveObject_usable scales = Get<ActiveObject_usable>("weightsChest");

		// First visit: the translated help, time stopped; close hides it, close again leaves the game.
		scales.UseAction();
		MiniGame_Odwazniki_core game = Find<MiniGame_Odwazniki_core>();
		Assert.True(game.helpContainer.activeSelf);
		Assert.Equal("Set of weights so that the two plates is equal to the weight of", game.helpText.text);
		Assert.Equal(0f, Time.timeScale);
		game.UseButtonClose();
		Assert.Equal(1f, Time.timeScale);
		game.UseButtonClose();
		AssertClosed();
		Assert.True(scales.isActive);

		// Second visit: no help. A weight that leaves the pans unequal, then ClearOdwazniki puts all back.
		scales.UseAction();
		game = Find<MiniGame_Odwazniki_core>();
		Assert.False(game.helpContainer.activeSelf);
		int left = Pan(game, 0), right = Pan(game, 1);
		int side = left + game.odwazniki[0].myWeight == right ? 1 : 0;
		// By the mouse (no finger on the screen) the weight follows the pointer until its OnMouseUp and lands on the pan.
		MouseWeight(game, 0, side);
		Assert.Equal(left + right + game.odwazniki[0].myWeight, Pan(game, 0) + Pan(game, 1));
		game.ClearOdwazniki();
		Run(1.5f);
		PutWeight(game, 0, side);
		Assert.NotEqual(left + right, Pan(game, 0) + Pan(game, 1));
		game.ClearOdwazniki();
		Run(1.5f);
		Assert.Equal(new[] { left, right }, new[] { Pan(game, 0), Pan(game, 1) });
		Assert.False(game.odwazniki[0].isUsed);

		// The fewest weights that balance the pans, dragged on: won.
		int[] sides = Balance(game);
		for (int i = 0; i < sides.Length; i++) if (sides[i] >= 0) PutWeight(game, i, sides[i]);
		AssertWon();
		NoScriptErrors();
	}

	[Fact]
	public void J38_GyroscopeBall() {
		Level1();
		ActiveObject_usable box = Get<ActiveObject_usable>("ballChest");
		box.UseAction();
		MiniGame_GyroscopeBall_core game = Find<MiniGame_GyroscopeBall_core>();
		Assert.Equal("Rotate", game.swipeText.text);

		// The tilt switch: on, stored as the default, then off again.
		game.changeGyroscope();
		Assert.True(Input.gyro.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", -1));
		Assert.Equal("Rotate" + Environment.NewLine + "Gyroscope enabled", game.swipeText.text);
		Assert.Equal(player.color_activeSetButton, game.gyroscopeImage.color);
		game.changeGyroscope();
		Assert.False(Input.gyro.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", -1));
		Assert.Equal("Rotate", game.swipeText.text);

		// The platform turned counter-clockwise: the ball rolls off its left end onto the death floor; lost, the box still closed.
		Tilt(10f);
		Assert.Equal("Failure" + Environment.NewLine + "Try again", TextOf("messageText"));
		AssertClosed();
		Assert.True(box.isActive);

		// Again, tilt on: the platform turned clockwise by a finger around the screen's middle, the ball into the win box.
		box.UseAction();
		game = Find<MiniGame_GyroscopeBall_core>();
		game.changeGyroscope();
		Tilt(-10f);
		AssertWon();
		Assert.False(Input.gyro.enabled);	// every full close turns tilt off; the stored default stays
		Assert.Equal(1, PlayerPrefs.GetInt("SA_DefaultGyroscopeStatus", -1));
		NoScriptErrors();
	}

	// In level 1's tutorial a lost ball reopens the game at once and shows the "latch stuck" board 14.
	[Fact]
	public void J38_GyroscopeBall_TutorialLossStartsAgain() {
		player = StartLevel(1);
		Get<ActiveObject_usable>("tutorialBallChest").UseAction();
		MiniGame_GyroscopeBall_tutorialCore game = Find<MiniGame_GyroscopeBall_tutorialCore>();
		Assert.Equal("Skip", game.skipText.text);
		Assert.False(game.closeButton.activeSelf);
		Tilt(10f);
		MiniGame_GyroscopeBall_tutorialCore again = Find<MiniGame_GyroscopeBall_tutorialCore>();
		Assert.NotNull(again);
		Assert.NotSame(game, again);
		Assert.True(player.levelManager.tutorial.boards[14].gameObject.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void J39_Drawing() {
		Level1();
		ActiveObject_usable tablet = Get<ActiveObject_usable>("drawingChest");

		// First visit: the help; closed, one point of four traced, then the time runs out: closed, nothing won.
		tablet.UseAction();
		MiniGame_Drawing_core game = Find<MiniGame_Drawing_core>();
		Assert.Equal("Move your finger across the screen to draw the right shape", game.helpText.text);
		Assert.Equal(0f, Time.timeScale);
		game.UseButtonClose();
		Trace(game, 1);
		Assert.Equal("Complete: 25% / 75%", game.infoComplete.text);
		Assert.Equal(1, Find<LineRenderer>().positionCount);
		Run(10f);
		AssertClosed();
		Assert.True(tablet.isActive);
		Assert.Equal(0, player.levelManager.currentExperience);

		// Again, no help: three of four points reach 75 %, won when the finger lifts.
		tablet.UseAction();
		game = Find<MiniGame_Drawing_core>();
		Assert.False(game.helpContainer.activeSelf);
		Trace(game, 3);
		AssertWon();
		NoScriptErrors();
	}

	[Fact]
	public void J40_Talk() {
		// Level 8's village leader, whose talk opens the talk game.
		player = StartPlaying(8);
		Run(3f);	// past the first quest's message
		ActiveObject_npc leader = GameObject.Find("villageLeader").GetComponent<ActiveObject_npc>();

		// A wrong tap: the leader's wrong answer and the game closed.
		Talk(leader);
		MiniGame_Talk_core game = Find<MiniGame_Talk_core>();
		game.UseButton((Watch(game, 3)[0] + 1) % 4);
		Assert.Equal("Failure", TextOf("messageText"));
		Assert.Contains(TextOf("searchText"), leader.wrongAnswer);
		AssertClosed();

		// The shown sequences of 3, 5 and 7 repeated: won, the leader answers, achievement 7's counter at 1.
		Talk(leader);
		game = Find<MiniGame_Talk_core>();
		foreach (int n in new[] { 3, 5, 7 }) foreach (int b in Watch(game, n)) game.UseButton(b);
		AssertClosed();
		SpecialLevelCanvas canvas = Find<SpecialLevelCanvas>();
		Assert.True(canvas.correctWindow.activeSelf);	// the answer's window, over the paused game, in place of "Success"
		Assert.Equal(leader.correctAnswer[0], canvas.correctText.text);
		Assert.True(player.isPaused);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_AchievementStore_7", 0));
		NoScriptErrors();
	}

	[Fact]
	public void J41_SkipByAd() {
		Level1();
		Get<ActiveObject_usable>("craneChest").UseAction();
		Find<MiniGame_core>().UseButtonSkip();
		Assert.Equal("Skip the riddle", TextOf("questionTitle"));
		Assert.Equal(0f, Time.timeScale);
		player.playerMenu.useQuestion_OK();
		AssertWon();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("SA_DrataVelReklama", 0));
		NoScriptErrors();
	}

	// Level 1 with its tutorial skipped from the pause menu.
	void Level1() {
		player = StartLevel1();
		Run(2f);	// past the first quest's message
	}

	// Level 2 as the menu starts it: the bonus offer declined, the rotation tip skipped, the first quest shown.
	void Level2() {
		player = StartPlaying(2);
		Run(2.5f);
		UnityEngine.Random.seed = 7;
	}

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	// Level 2's note i searched as a player does: touched, the finger swiped up to the search icon and lifted; the hero goes
	// there and the inventory opens on the found note.
	void Search(int i) {
		Component note = GameObject.Find("note" + i).transform;
		Input.mousePosition = Camera.main.WorldToScreenPoint(note.transform.position);
		note.SendMessage("OnMouseDown");
		Engine.Step();
		Input.mousePosition += new Vector3(0f, 100f, 0f);
		Engine.Step();
		note.SendMessage("OnMouseUp");
		Assert.True(RunUntil(() => player.isPaused));
	}

	// The notes from the first-th on searched, each closing the inventory it opens.
	void FindNotes(int first) {
		for (int i = first; i < 4; i++) {
			Search(i);
			player.playerMenu.ResumeGame();
		}
	}

	// The NPC touched (which makes it the selected object) and talk chosen.
	static void Talk(ActiveObject_npc npc) {
		npc.SendMessage("OnMouseDown");
		npc.StartTalking();
	}

	// The platform turned by a finger around the screen's middle, step degrees a frame for five frames, then the ball's roll.
	static void Tilt(float step) {
		Circle(new Vector2(Screen.width / 2f, Screen.height / 2f), step, 5);
		Run(3f);
	}

	// Fingers: one touch at p (Unity maps the first touch to the mouse position), or none.
	static void Finger(Vector2 p) {
		Input.mousePosition = p;
		Input.SetTouches(new Touch(0, p, TouchPhase.Moved));
	}

	static void Lift() {
		Input.SetTouches();
		Engine.Step();
	}

	Vector2 OnScreen(Component c) { return player.gameCamera.WorldToScreenPoint(c.transform.position); }

	// A finger put on a game piece: the engine sends it OnMouseDown.
	void Press(Component piece) {
		Finger(OnScreen(piece));
		piece.SendMessage("OnMouseDown");
	}

	// The finger moved 20 px a frame in a direction, then lifted.
	static void Slide(Vector2 direction, int frames) {
		Vector2 p = Input.mousePosition;
		for (int i = 0; i < frames; i++) {
			p += direction * 20f;
			Finger(p);
			Engine.Step();
		}
		Lift();
	}

	// The same slide by the mouse: no finger on the screen, OnMouseDown on the piece, the pointer moved, OnMouseUp.
	void MouseSlide(Component piece, Vector2 direction, int frames) {
		Input.mousePosition = OnScreen(piece);
		piece.SendMessage("OnMouseDown");
		for (int i = 0; i < frames; i++) {
			Input.mousePosition += (Vector3)(direction * 20f);
			Engine.Step();
		}
		piece.SendMessage("OnMouseUp");
		Engine.Step();
	}

	// A finger around centre c, 150 px out: a frame at angle 0, then step degrees a frame (negative turns clockwise).
	static void Circle(Vector2 c, float step, int frames) {
		for (int i = 0; i <= frames; i++) {
			float a = step * i * Mathf.Deg2Rad;
			Finger(c + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * 150f);
			Engine.Step();
		}
		Lift();
	}

	// A win: "Success", the object's afterSucces(true) (its experience, xp, counted), the game closed.
	void AssertWon(int before = 0, int xp = XP) {
		Assert.Equal("Success", TextOf("messageText"));
		Assert.Equal(before + xp, player.levelManager.currentExperience);
		AssertClosed();
	}

	// closeGame: the game gone, its camera off, the level's interface back.
	void AssertClosed() {
		Engine.Step();
		Assert.Null(Find<MiniGame_core>());
		Assert.False(player.gameCamera.gameObject.activeSelf);
		Assert.True(player.playerInterface.playerInterfaceContainer.gameObject.activeSelf);
	}

	// Which piece stands on each holder (8 is the blank).
	static int[] Board(MiniGame_Puzzle_core game) {
		int[] board = new int[9];
		for (int id = 0; id < 9; id++) {
			Vector3 p = game.puzzlesGameObjects[id].transform.localPosition;
			board[Enumerable.Range(0, 9).First(h => (Scenes.Holder(h) - p).sqrMagnitude < 0.01f)] = id;
		}
		return board;
	}

	// The fewest moves of the blank (+1 right, -1 left, +3 down, -3 up) that put every piece on its holder.
	static List<int> Solve(int[] board) {
		string start = string.Concat(board), goal = "012345678";
		Dictionary<string, string> from = new Dictionary<string, string> { [start] = null };
		Queue<string> queue = new Queue<string>(new[] { start });
		while (!from.ContainsKey(goal)) {
			string s = queue.Dequeue();
			int b = s.IndexOf('8');
			foreach (int d in new[] { 1, -1, 3, -3 }) {
				int n = b + d;
				if (n < 0 || n > 8 || Math.Abs(d) == 1 && n / 3 != b / 3) continue;
				char[] next = s.ToCharArray();
				next[b] = next[n];
				next[n] = '8';
				string t = new string(next);
				if (!from.ContainsKey(t)) {
					from[t] = s;
					queue.Enqueue(t);
				}
			}
		}
		List<int> moves = new List<int>();
		for (string s = goal; from[s] != null; s = from[s]) moves.Insert(0, s.IndexOf('8') - from[s].IndexOf('8'));
		return moves;
	}

	// The swipe that moves the blank by d: right +1, left -1, down +3, up -3; then the piece's slide.
	static void Swipe(int d) {
		Finger(new Vector2(Screen.width / 2f, Screen.height / 2f));
		Engine.Step();
		Slide(d == 1 ? Vector2.right : d == -1 ? Vector2.left : d == 3 ? Vector2.down : Vector2.up, 10);
		Run(0.6f);
	}

	// Turns safe wheel w by its own drag, clockwise around it, until it rests on digit d (each step of 36 degrees counts down).
	void Dial(MiniGame_Sejf_core game, int w, int digit) {
		MiniGame_Sejf_wybierajlo wheel = game.GetComponentsInChildren<MiniGame_Sejf_wybierajlo>()[w];
		float turn = Mathf.Repeat(50f + 36f * (10 - digit) - wheel.transform.localEulerAngles.y, 360f);
		wheel.SendMessage("OnMouseDown");
		Circle(OnScreen(wheel), -10f, Mathf.RoundToInt(turn / 10f));
	}

	static int Pan(MiniGame_Odwazniki_core game, int side) { return int.Parse(game.weightText[side].GetComponent<TextMesh>().text); }

	// A weight dragged from its place onto a pan (0 left, 1 right), then its landing and the beam's turn.
	void PutWeight(MiniGame_Odwazniki_core game, int weight, int side) {
		Press(game.odwazniki[weight]);
		Engine.Step();
		Finger(OnScreen(game.weightText[side].transform));
		Engine.Step();
		Lift();
		Run(1.5f);
	}

	// The same drag by the mouse: no finger on the screen, OnMouseDown and OnMouseUp on the weight.
	void MouseWeight(MiniGame_Odwazniki_core game, int weight, int side) {
		Component w = game.odwazniki[weight];
		Input.mousePosition = OnScreen(w);
		w.SendMessage("OnMouseDown");
		Engine.Step();
		Input.mousePosition = OnScreen(game.weightText[side].transform);
		Engine.Step();
		w.SendMessage("OnMouseUp");
		Engine.Step();
		Run(1.5f);
	}

	// The fewest weights that balance the pans: per weight -1 (unused), 0 (left) or 1 (right).
	static int[] Balance(MiniGame_Odwazniki_core game) {
		int n = game.odwazniki.Length;
		int[] best = null;
		for (int code = 0; code < (int)Math.Pow(3, n); code++) {
			int[] sides = new int[n];
			int[] pans = { Pan(game, 0), Pan(game, 1) };
			for (int i = 0, c = code; i < n; i++, c /= 3) {
				sides[i] = c % 3 - 1;
				if (sides[i] >= 0) pans[sides[i]] += game.odwazniki[i].myWeight;
			}
			if (pans[0] == pans[1] && (best == null || sides.Count(s => s >= 0) < best.Count(s => s >= 0))) best = sides;
		}
		return best;
	}

	// A finger stroke over the drawing's first n points, two frames on each, then lifted.
	void Trace(MiniGame_Drawing_core game, int n) {
		foreach (Vector2 p in game.mainImage.GetComponentsInChildren<MiniGame_Drawing_point>().Take(n).Select(OnScreen).ToList()) {
			Finger(p);
			Engine.Step();
			Engine.Step();
		}
		Lift();
	}

	// The buttons the talk game lights, watched until it has shown n and put the last one out.
	static List<int> Watch(MiniGame_Talk_core game, int n) {
		List<int> shown = new List<int>();
		int lit = -1;
		for (int f = 0; f < 600 && (shown.Count < n || lit >= 0); f++) {
			Engine.Step();
			int now = Array.FindIndex(game.activeButtonImages, b => b.color == game.correctColor);
			if (now >= 0 && now != lit) shown.Add(now);
			lit = now;
		}
		return shown;
	}
}
