// Stand-in for Behavior Designer's task base classes: a task gets OnAwake once, then OnStart / OnUpdate / OnEnd per run.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks {
	public enum TaskStatus { Inactive, Failure, Success, Running }

	public abstract class Task {
		public GameObject gameObject;
		internal bool awoken, running;	// kept by Behavior.Tick

		public virtual void OnAwake() { }
		public virtual void OnStart() { }
		public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
		public virtual void OnEnd() { }

		// A fresh copy for a copied tree: its fields as they are, not yet awoken.
		internal Task Copy() {
			Task t = (Task)MemberwiseClone();
			t.awoken = t.running = false;
			return t;
		}
	}

	public abstract class Action : Task { }

	public abstract class Conditional : Task { }
}
