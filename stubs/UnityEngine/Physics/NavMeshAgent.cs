// Stand-in for UnityEngine.NavMeshAgent, NavMeshPath and NavMeshPathStatus: the agent walks a straight line to its destination at its speed, on the ground it stands on.
namespace UnityEngine {
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public class NavMeshPath {
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
	}

	public class NavMeshAgent : Behaviour {
		Vector3 target;
		bool hasPath;

		public float speed { get; set; } = 3.5f;
		public Vector3 velocity { get; private set; }
		// Host/tests: the point the agent walks to.
		public Vector3 destination { get { return hasPath ? target : transform.position; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

		// As Unity: only an active, enabled agent takes a destination.
		public bool SetDestination(Vector3 point) {
			if (!isActiveAndEnabled) return false;
			target = point;
			hasPath = true;
			return true;
		}

		// Without a mesh every point is reachable in a straight line.
		public bool CalculatePath(Vector3 point, NavMeshPath path) {
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}

		// Drops the path; the next SetDestination walks again (the game toggles enabled after Stop).
		public void Stop() {
			hasPath = false;
			velocity = Vector3.zero;
		}

		// An agent switched off (disabled or hidden) comes back without a path, as Unity's.
		protected internal override void EngineEnabled(bool on) {
			if (!on) Stop();
		}

		protected internal override void EngineUpdate() {
			if (!hasPath) return;
			Vector3 pos = transform.position, to = target - pos;
			to.y = 0f;	// a point above or below the mesh is reached on it, at the agent's own height
			float dist = to.magnitude, step = speed * Time.deltaTime;
			if (dist <= step) {
				transform.position = pos + to;
				Stop();
				return;
			}
			Vector3 dir = to / dist;
			transform.position = pos + dir * step;
			velocity = dir * speed;
			if (dir.x != 0f || dir.z != 0f) transform.rotation = Quaternion.Euler(0f, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0f);
		}
	}
}
