// Stand-in for UnityEngine.MonoBehaviour: coroutines (yield null or 0, WaitForSeconds on scaled time, nested IEnumerator and Coroutine) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// In this stub the operation is always done with progress 1, while Unity reports the
		/// operation's real state.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil = -1f;
		Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		// Runs the routine until its next yield that waits; false once it is finished.
		internal bool Step() {
			if (done) return false;
			if (waitFor != null && !waitFor.done) return true;
			waitFor = null;
			if (waitUntil >= 0f && Time.time < waitUntil) return true;
			waitUntil = -1f;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w) {
					waitUntil = Time.time + w.seconds;
					return true;
				}
				if (y is Coroutine c) {
					if (c.done) continue;
					waitFor = c;
					return true;
				}
				// Any other yielded value waits exactly one step here, an AsyncOperation included;
				// Unity waits on such instructions until they complete.
				return true;
			}
			done = true;
			return false;
		}
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			if (SafeStep(c)) coroutines.Add(c);
			return c;
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
		public void CancelInvoke() { invokes.Clear(); }

		internal void StepCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (destroyed || !gameObject.activeInHierarchy) break;
				if (!SafeStep(c)) coroutines.Remove(c);
			}
		}
		// As in Unity, an exception ends only its own coroutine and is logged.
		static bool SafeStep(Coroutine c) {
			try {
				return c.Step();
			} catch (Exception e) {
				c.done = true;
				Engine.ReportError(e);
				return false;
			}
		}
		internal void StepInvokes() {
			if (invokes.Count == 0) return;
			foreach (KeyValuePair<string, float> i in invokes.ToArray()) {
				if (destroyed || Time.time < i.Value) continue;
				invokes.Remove(i);
				// A name with no matching method is dropped silently here, whereas Unity logs an
				// error for it.
				Messages.Call(this, i.Key, null, false);
			}
		}
	}
}
