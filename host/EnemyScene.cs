// The levels' enemies: a guard on layer 10 with what ActiveObject_enemy, EnemyStats and the fight games read, his behaviour tree of the
// game's own tasks and his patrol points; level 1's patrolling guard, standing guard and halberdier.
using BehaviorDesigner.Runtime;
using UnityEngine;

public static partial class Scenes {
	// Level 1: guard0 patrols between two points in the north, out of sight of the spawn point (and of the floor's tap point); guard1
	// stands to the north-east facing north, away from the hero coming from the spawn point, whose way to him keeps out of the
	// patrol's sight.
	static readonly Vector3[] LEVEL1_PATROL = { new Vector3(0f, 0f, 12f), new Vector3(0f, 0f, 18f) };
	static readonly Vector3 LEVEL1_PATROL_START = new Vector3(0f, 0f, 16.5f);
	static readonly Vector3 LEVEL1_STANDING = new Vector3(10f, 0f, 13f);
	static readonly Vector3 LEVEL1_HALBERDIER = new Vector3(14f, 0f, -6f);
	const float LEVEL1_GUARD_HEALTH = 45f;
	// A stone's noise: the guard waits there two seconds, turning once.
	static readonly Vector2 NOISE_WAIT = new Vector2(2f, 2f), NOISE_TURN_TIME = new Vector2(1f, 1f), NOISE_TURN = new Vector2(90f, 90f);

	static partial void BuildEnemies(int levelID, LevelManager lm, Transform sector) {
		if (levelID != 1) return;
		EnemyWaypoint[] patrol = System.Array.ConvertAll(LEVEL1_PATROL, Waypoint);
		for (int i = 0; i < patrol.Length; i++) {
			patrol[i].name = "patrolPoint" + i;
			patrol[i].connected = new[] { patrol[1 - i] };
			// A spot of floor that `tap patrolPoint0` walks the hero to, as a tap there would.
			patrol[i].gameObject.AddComponent<ActiveObject>().typeOfObject = Type_activeObject.floor;
		}
		ActiveObject_enemy patrolling = Enemy<ActiveObject_enemy>(Build.Obj("guard0", sector), LEVEL1_PATROL_START, LEVEL1_GUARD_HEALTH, patrol);
		ActiveObject_enemy standing = Enemy<ActiveObject_enemy>(Build.Obj("guard1", sector), LEVEL1_STANDING, LEVEL1_GUARD_HEALTH);
		// The halberdier stands to the south-east facing west, out of sight of the spawn point and of the others' ways.
		ActiveObject_enemy halberdier = Enemy<ActiveObject_enemyHalabard>(Build.Obj("halberdier", sector), LEVEL1_HALBERDIER, LEVEL1_GUARD_HEALTH);
		halberdier.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
		lm.enemiesContainer.enemies = Append(lm.enemiesContainer.enemies, patrolling, standing, halberdier);
		foreach (ActiveObject_enemy e in new[] { patrolling, standing, halberdier }) e.gameObject.AddComponent<SaveElement_Enemy>();
		// The tutorial's "Assassination" board points at the standing guard, whom the hero can walk up to unseen.
		if (lm.GetComponent<Tutorial>() is Tutorial tutorial) ((TutorialBoard_AssassinateStart)tutorial.boards[2]).target = standing;
	}

	static T[] Append<T>(T[] list, params T[] more) {
		T[] all = new T[list.Length + more.Length];
		list.CopyTo(all, 0);
		more.CopyTo(all, list.Length);
		return all;
	}

	// A level's enemy: on layer 10 with its collider, Animator, agent, icon, stats, sight and waypoints, and its behaviour tree.
	public static T Enemy<T>(GameObject go, Vector3 at, float health, params EnemyWaypoint[] waypoints) where T : ActiveObject_enemy {
		go.layer = 10;
		go.transform.position = at;
		go.AddComponent<Animator>();
		go.AddComponent<RandomAnimationOffset>();
		go.AddComponent<NavMeshAgent>();
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(0.6f, 1.8f, 0.6f);
		box.center = new Vector3(0f, 0.9f, 0f);
		T enemy = go.AddComponent<T>();
		enemy.typeOfObject = Type_activeObject.enemy;
		enemy.enemyGO = go;
		enemy.enemyIcon = Build.Add<SpriteRenderer>("enemyIcon", go.transform).gameObject;
		enemy.experienceToAdd = 20;
		enemy.enemyStats.health_Max = health;
		enemy.enemyStats.attackSpeed = new RandomFloatValue { min = 1f, max = 1.5f };
		enemy.enemyStats.attackDuration = new RandomFloatValue { min = 1f, max = 1f };
		enemy.enemyStats.attackPower = new RandomFloatValue { min = 10f, max = 10f };
		enemy.sightDistance = new SharedFloat { Value = 6f };
		enemy.fieldOfView = new SharedFloat { Value = 60f };
		enemy.waypoints = waypoints;
		// The skeleton king and Cedric keep their tree through a fight (their own UseAttack does not end it, so a chase would
		// join them to their fight again and again); they wait for their triggers with none.
		if (!(enemy is Boss_03_skeletonKing || enemy is Boss_07_cedric)) EnemyTree(go.AddComponent<BehaviorTree>(), enemy);
		return enemy;
	}

	// The guards' tree: the reference to the player first, then by priority: the player seen -> the chase (a fight where it ends);
	// a noise heard -> there, a wait, the noise done, the patrol taken up again at the closest point; else the patrol from point
	// to point with a wait and turn at each; with no patrol, a stand in place (turning only if the tree's CalculateStayInPlace is
	// given turn times). Sight and noise cut in.
	static void EnemyTree(BehaviorTree tree, ActiveObject_enemy enemy) {
		tree.SetVariable("activeObject_Object", new SharedObject { Value = enemy });
		tree.SetVariable("speedWalk", new SharedFloat { Value = 1.5f });
		tree.SetVariable("speedRun", new SharedFloat { Value = 3f });
		tree.start = tree.AddTask<SetReferenceToPlayer>();
		tree.AddBranch(true, tree.AddTask<CanSeePlayer>(), tree.AddTask<GoToPlayer>());
		CalculateNoiseWaitTime noiseWait = tree.AddTask<CalculateNoiseWaitTime>();
		noiseWait.rand_waitTime = NOISE_WAIT;
		noiseWait.rand_rotateTime = NOISE_TURN_TIME;
		noiseWait.rand_rotateAngle = NOISE_TURN;
		tree.AddBranch(true, tree.AddTask<IsNoiseAround>(), tree.AddTask<SetNoisePoint>(), tree.AddTask<GoToPoint>(), noiseWait,
			tree.AddTask<WaitInPoint>(), tree.AddTask<EndNoise>(), tree.AddTask<ClearCurrentWaypoint>());
		tree.AddBranch(false, tree.AddTask<ChooseWaypoint>(), tree.AddTask<GoToPoint>(), tree.AddTask<CalculateWaypointWaitTime>(),
			tree.AddTask<WaitInPoint>());
		tree.AddBranch(false, tree.AddTask<CalculateStayInPlace>(), tree.AddTask<WaitInPoint>());
	}

	// A patrol point with the waits and turns rolled for each stop.
	public static EnemyWaypoint Waypoint(Vector3 at) {
		EnemyWaypoint w = Build.Add<EnemyWaypoint>("waypoint");
		w.transform.position = at;
		w.rand_waitTime = new Vector2(2f, 2f);
		w.rand_rotateTime = new Vector2(0.6f, 0.6f);
		w.rand_rotateAngle = new Vector2(90f, 90f);
		return w;
	}
}
