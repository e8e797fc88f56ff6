// Stand-in for Behavior Designer's tree components: a tree keeps shared variables by name and runs the tree it is given (scene data) once a frame while enabled.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime {
	public abstract class Behavior : MonoBehaviour {
		Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();
		List<Task> tasks = new List<Task>();

		// Stores the variable under its name; tasks already bound to that name now share it.
		public void SetVariable(string name, SharedVariable item) {
			item.Name = name;
			variables[name] = item;
			foreach (Task t in tasks) {
				FieldInfo f = t.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (f != null && f.FieldType.IsInstanceOfType(item)) {
					f.SetValue(t, item);
				}
			}
		}

		// The variable kept under that name, or null.
		public SharedVariable GetVariable(string name) {
			SharedVariable v;
			variables.TryGetValue(name, out v);
			return v;
		}

		// Host: creates a task of this tree (see Bind).
		public T AddTask<T>() where T : Task, new() {
			T task = new T();
			Bind(task);
			return task;
		}

		// The task runs on this object, and each public shared-variable field is pointed at the tree's variable of the same
		// name (made and kept if missing), as the designer's tree does.
		void Bind(Task task) {
			task.gameObject = gameObject;
			foreach (FieldInfo f in task.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (!typeof(SharedVariable).IsAssignableFrom(f.FieldType)) {
					continue;
				}
				SharedVariable v = GetVariable(f.Name);
				if (v == null) {
					v = (SharedVariable)Activator.CreateInstance(f.FieldType);
					v.Name = f.Name;
					variables[f.Name] = v;
				}
				f.SetValue(task, v);
			}
			tasks.Add(task);
		}

		// A copied tree (Instantiate) runs its own copies of the tasks, bound to the copy's variables; the map gives each copy.
		protected Dictionary<Task, Task> CopyTasks() {
			Dictionary<Task, Task> copies = new Dictionary<Task, Task>();
			List<Task> originals = tasks;
			tasks = new List<Task>();
			foreach (Task t in originals) {
				Task copy = t.Copy();
				Bind(copy);
				copies[t] = copy;
			}
			return copies;
		}

		// One tick of a task: OnAwake the first time, OnStart when a run begins, OnUpdate, and OnEnd when it returns Success or
		// Failure.
		protected static TaskStatus Tick(Task task) {
			if (!task.awoken) {
				task.awoken = true;
				task.OnAwake();
			}
			if (!task.running) {
				task.running = true;
				task.OnStart();
			}
			TaskStatus status = task.OnUpdate();
			if (status != TaskStatus.Running) {
				task.running = false;
				task.OnEnd();
			}
			return status;
		}
	}

	// One branch of a tree's priority list: a condition, then its actions in order. A branch that cuts in has its condition
	// checked again each frame while a lower branch runs (the designer's lower-priority abort).
	public class TreeBranch {
		public bool cutsIn;
		public Conditional condition;
		public Task[] actions;
	}

	public class BehaviorTree : Behavior {
		// Host: the tree's first task, run until it succeeds, then its branches by priority.
		public Task start;
		public List<TreeBranch> branches = new List<TreeBranch>();
		bool started;
		int current = -1, step;	// the running branch and its task in it (0 the condition)

		public void AddBranch(bool cutsIn, Conditional condition, params Task[] actions) {
			branches.Add(new TreeBranch { cutsIn = cutsIn, condition = condition, actions = actions });
		}

		// Once a frame: a higher branch whose condition now succeeds cuts in (the running task ends), then the branches run
		// from the current one. A branch goes on while its tasks succeed and holds on one that runs; on a failure the next
		// branch is tried. Once a branch is done, or all fail, the tree starts again the next frame.
		void Update() {
			if (!started) {
				if (start != null && Tick(start) != TaskStatus.Success) return;
				started = true;
			}
			for (int i = 0; i < current; i++) {
				if (branches[i].cutsIn && Tick(branches[i].condition) == TaskStatus.Success) {
					Task running = Running();
					running.running = false;
					running.OnEnd();
					current = i;
					step = 1;
					break;
				}
			}
			for (int i = Math.Max(current, 0); i < branches.Count; i++) {
				TreeBranch b = branches[i];
				if (current != i) {
					current = i;
					step = 0;
				}
				for (; step <= b.actions.Length; step++) {
					TaskStatus status = Tick(step == 0 ? b.condition : b.actions[step - 1]);
					if (status == TaskStatus.Running) return;
					if (status == TaskStatus.Failure) break;
				}
				if (step > b.actions.Length) break;
			}
			current = -1;
		}

		Task Running() {
			TreeBranch b = branches[current];
			return step == 0 ? b.condition : b.actions[step - 1];
		}

		protected internal override void EngineCloned() {
			Dictionary<Task, Task> copies = CopyTasks();
			if (start != null) start = copies[start];
			branches = branches.ConvertAll(b => new TreeBranch { cutsIn = b.cutsIn, condition = (Conditional)copies[b.condition], actions = Array.ConvertAll(b.actions, a => copies[a]) });
			started = false;
			current = -1;
		}
	}
}
