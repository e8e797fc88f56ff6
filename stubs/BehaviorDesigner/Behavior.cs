// Stand-in for Behavior Designer's tree components: a tree keeps shared variables by name; the tree assets are scene data, so tests bind and tick tasks themselves.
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

		// Host/tests: the variable kept under that name, or null.
		public SharedVariable GetVariable(string name) {
			SharedVariable v;
			variables.TryGetValue(name, out v);
			return v;
		}

		// Host/tests: creates a task of this tree (see Bind).
		public T AddTask<T>() where T : Task, new() {
			T task = new T();
			Bind(task);
			return task;
		}

		// Host/tests: the task runs on this object, and each public shared-variable field is pointed at
		// the tree's variable of the same name (made and kept if missing), as the designer's tree does.
		public void Bind(Task task) {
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

		// Host/tests: one tick of a task: OnAwake the first time, OnStart when a run begins, OnUpdate,
		// and OnEnd when it returns Success or Failure.
		public TaskStatus Tick(Task task) {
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

	public class BehaviorTree : Behavior { }

	// The scene's tree manager; the host adds one when a scene needs it.
	public class BehaviorManager : MonoBehaviour {
		public static BehaviorManager instance;

		void Awake() {
			instance = this;
		}
	}
}
