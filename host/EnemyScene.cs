// The levels' enemies: a guard on layer 10 with what ActiveObject_enemy, EnemyStats and the fight games read, his behaviour tree and his patrol points.
using BehaviorDesigner.Runtime;
using UnityEngine;

public static partial class Scenes {
	// A level's enemy: on layer 10 with its collider, Animator, agent, icon, stats, sight and waypoints, and a behaviour tree that
	// knows it (the tree's own variables: the enemy and its walking and running speeds).
	public static T Enemy<T>(GameObject go, Vector3 at, float health, params EnemyWaypoint[] waypoints) where T : ActiveObject_enemy {
		go.layer = 10;
		go.transform.position = at;
		go.AddComponent<Animator>();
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
		BehaviorTree tree = go.AddComponent<BehaviorTree>();
		tree.SetVariable("activeObject_Object", new SharedObject { Value = enemy });
		tree.SetVariable("speedWalk", new SharedFloat { Value = 1.5f });
		tree.SetVariable("speedRun", new SharedFloat { Value = 3f });
		return enemy;
	}

	// A patrol point with the waits and turns rolled for each stop.
	public static EnemyWaypoint Waypoint(Vector3 at) {
		EnemyWaypoint w = Build.Add<EnemyWaypoint>("waypoint");
		w.transform.position = at;
		w.rand_waitTime = new Vector2(1f, 1f);
		w.rand_rotateTime = new Vector2(0.6f, 0.6f);
		w.rand_rotateAngle = new Vector2(90f, 90f);
		return w;
	}
}
