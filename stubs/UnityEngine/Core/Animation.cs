// Stand-in for UnityEngine.Animation, AnimationClip, AnimationEvent, AnimationState and Animator: clips with a length whose
// events fire by SendMessage as playback passes them, forward or backward. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationEvent {
		public string functionName;
		public float time;
		public string stringParameter = "";
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;

		/// <summary>
		/// Passes the first of string, object, int and float that is not empty or zero, unlike
		/// Unity, which picks the argument by the receiving method's parameter type, so an event
		/// whose int or float is 0 sends null here.
		/// </summary>
		internal object Argument {
			get {
				if (!string.IsNullOrEmpty(stringParameter)) return stringParameter;
				if (objectReferenceParameter != null) return objectReferenceParameter;
				if (intParameter != 0) return intParameter;
				if (floatParameter != 0f) return floatParameter;
				return null;
			}
		}
	}

	public class AnimationClip : Object {
		public float length = 1f;
		public bool loop;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState {
		public readonly string name;
		public readonly AnimationClip clip;
		public float time;
		public float speed = 1f;
		internal bool playing, justStarted;

		internal AnimationState(string name, AnimationClip clip) {
			this.name = name;
			this.clip = clip;
		}
		public float length { get { return clip.length; } }
		public bool enabled { get { return playing; } set { playing = value; } }
		public float normalizedTime {
			get { return clip.length > 0f ? time / clip.length : 0f; }
			set { time = value * clip.length; }
		}

		internal void Start() {
			playing = true;
			justStarted = true;
		}

		// Moves the play head, fires the events it passes on the object, and stops at the end unless the clip loops.
		internal void Advance(float delta, GameObject target) {
			if (!playing) return;
			float from = time, to = time + delta;
			bool first = justStarted;
			justStarted = false;
			float len = clip.length;
			bool ended = false;
			if (delta >= 0f && to >= len) {
				to = len;
				ended = true;
			} else if (delta < 0f && to <= 0f) {
				to = 0f;
				ended = true;
			}
			time = to;
			foreach (AnimationEvent e in clip.events.ToArray()) {
				bool passed = delta >= 0f ? (e.time > from || first && e.time >= from) && e.time <= to : (e.time < from || first && e.time <= from) && e.time >= to;
				if (passed && target != null && !target.destroyed) target.SendMessage(e.functionName, e.Argument, SendMessageOptions.DontRequireReceiver);
			}
			if (!ended) return;
			if (clip.loop) {
				time = delta >= 0f ? 0f : len;
				justStarted = true;
			} else {
				playing = false;
				time = 0f;
			}
		}
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip c, string newName) {
			c.name = newName;
			states[newName] = new AnimationState(newName, c);
			if (clip == null) clip = c;
		}
		public AnimationState this[string n] { get { return states.TryGetValue(n, out AnimationState s) ? s : null; } }
		public bool isPlaying {
			get {
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}
		public bool IsPlaying(string n) { return states.TryGetValue(n, out AnimationState s) && s.playing; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string n) {
			if (!states.TryGetValue(n, out AnimationState s)) return false;
			foreach (AnimationState other in states.Values) if (other != s) other.playing = false;
			if (!s.playing) s.Start();
			return true;
		}
		public void Stop() {
			foreach (AnimationState s in states.Values) {
				s.playing = false;
				s.time = 0f;
			}
		}
		public void Stop(string n) {
			if (!states.TryGetValue(n, out AnimationState s)) return;
			s.playing = false;
			s.time = 0f;
		}

		// As playAutomatically does, the default clip plays from its start each time the object is shown; hiding rewinds.
		protected internal override void EngineEnabled(bool on) {
			if (!on) Stop();
			else if (playAutomatically && clip != null && !isPlaying) Play();
		}

		protected internal override void EngineUpdate() {
			foreach (AnimationState s in new List<AnimationState>(states.Values)) s.Advance(Time.deltaTime * s.speed, gameObject);
		}

		protected internal override void EngineCloned() {
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in states) copy[kv.Key] = new AnimationState(kv.Key, kv.Value.clip) { speed = kv.Value.speed };
			states = copy;
		}
	}

	public class Animator : Behaviour {
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		AnimationState current;
		string defaultState;

		// The host's and tests' state machine: the clip each state plays; the first state added is the default one.
		public void AddState(string state, AnimationClip c) {
			clips[state] = c;
			if (defaultState != null) return;
			defaultState = state;
			if (awoken && isActiveAndEnabled) Play(state);
		}
		public string currentState { get { return current != null && current.playing ? current.name : null; } }

		public void Play(string state) {
			if (!clips.TryGetValue(state, out AnimationClip c)) {
				current = null;
				return;
			}
			current = new AnimationState(state, c);
			current.Start();
		}
		/// <summary>
		/// transitionDuration is ignored and the state switches at once, unlike Unity, which blends
		/// into it over that time.
		/// </summary>
		public void CrossFade(string state, float transitionDuration) { Play(state); }
		/// <summary>
		/// Here this drops the current state; in Unity StopPlayback only leaves the recorder's
		/// playback mode.
		/// </summary>
		public void StopPlayback() { current = null; }

		public void SetBool(string n, bool value) { parameters[n] = value; }
		public void SetFloat(string n, float value) { parameters[n] = value; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out object v) && v is bool b && b; }
		public float GetFloat(string n) { return parameters.TryGetValue(n, out object v) && v is float f ? f : 0f; }

		protected internal override void EngineUpdate() {
			current?.Advance(Time.deltaTime * speed, gameObject);
		}

		// As Unity's: enabling or showing the Animator enters its default state from the start; disabling or hiding stops it.
		protected internal override void EngineEnabled(bool on) {
			current = null;
			if (on && defaultState != null) Play(defaultState);
		}

		protected internal override void EngineCloned() {
			clips = new Dictionary<string, AnimationClip>(clips);
			parameters = new Dictionary<string, object>(parameters);
			current = null;
		}
	}
}
