// Stand-in for the iTween plugin: a tween is a component on its target that runs each frame and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	// Only the curves the callers name; easeInOutSine is also the default.
	public enum EaseType { linear, easeInOutSine }

	iTweenEvent.TweenType type;
	Hashtable args;
	Vector3 from, to;	// start and end value; for punches, "to" is the punch amount
	float time, elapsed;
	bool isLocal, ignoreTimeScale, started, done;
	EaseType ease = EaseType.easeInOutSine;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.MoveTo); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.MoveBy); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.RotateTo); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.RotateAdd); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.ScaleTo); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.ValueTo); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.PunchRotation); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, iTweenEvent.TweenType.PunchScale); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void LookTo(GameObject target, Vector3 point, float time) {
		Launch(target, Hash("looktarget", point, "time", time), iTweenEvent.TweenType.LookTo);
	}

	// Stops every running tween.
	public static void Stop() {
		foreach (iTween t in FindObjectsOfType<iTween>()) {
			t.Finish();
		}
	}

	// A new tween replaces a running one of the same kind on the same object.
	internal static void Launch(GameObject target, Hashtable args, iTweenEvent.TweenType type) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.type == type && !old.done) {
				old.Finish();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
	}

	void Finish() {
		done = true;
		Destroy(this);
	}

	protected internal override void EngineUpdate() {
		if (done) {
			return;
		}
		if (!started) {
			started = true;
			Begin();
			Callback("onstart", null);
		}
		elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t);
		if (t < 1f) {
			return;
		}
		Finish();
		Callback("oncomplete", null);
	}

	// Reads the arguments and the start values when the tween starts.
	void Begin() {
		Transform tr = transform;
		isLocal = args["islocal"] is bool l && l;
		ignoreTimeScale = args["ignoretimescale"] is bool u && u;
		if (args["easetype"] is EaseType et) {
			ease = et;
		} else if (args["easetype"] is string s) {
			Enum.TryParse(s, out ease);
		}
		switch (type) {
		case iTweenEvent.TweenType.MoveTo:
			from = isLocal ? tr.localPosition : tr.position;
			to = Axes(Target("position", from));
			break;
		case iTweenEvent.TweenType.MoveBy:
			// The amount is along the object's own axes.
			from = tr.position;
			to = from + tr.rotation * Axes(Target("amount", Vector3.zero));
			isLocal = false;
			break;
		case iTweenEvent.TweenType.RotateTo:
			from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			to = Shortest(from, Axes(Target("rotation", from)));
			break;
		case iTweenEvent.TweenType.RotateAdd:
			from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			to = from + Axes(Target("amount", Vector3.zero));
			break;
		case iTweenEvent.TweenType.LookTo:
			isLocal = false;
			from = tr.eulerAngles;
			Vector3 dir = Target("looktarget", tr.position) - tr.position;
			to = dir == Vector3.zero ? from : Shortest(from, Quaternion.LookRotation(dir).eulerAngles);
			break;
		case iTweenEvent.TweenType.ScaleTo:
			from = tr.localScale;
			to = Axes(Target("scale", from));
			break;
		case iTweenEvent.TweenType.ValueTo:
			from = new Vector3(Float("from", 0f), 0f, 0f);
			to = new Vector3(Float("to", 0f), 0f, 0f);
			break;
		case iTweenEvent.TweenType.PunchRotation:
			from = tr.localEulerAngles;
			to = Axes(Target("amount", Vector3.zero));
			break;
		case iTweenEvent.TweenType.PunchScale:
			from = tr.localScale;
			to = Axes(Target("amount", Vector3.zero));
			break;
		}
		time = Float("time", 1f);
		if (args.ContainsKey("speed") && !args.ContainsKey("time")) {
			float speed = Float("speed", 1f);
			time = speed > 0f ? Vector3.Distance(from, to) / speed : 0f;
		}
	}

	void Apply(float t) {
		Transform tr = transform;
		bool punch = type == iTweenEvent.TweenType.PunchRotation || type == iTweenEvent.TweenType.PunchScale;
		Vector3 v;
		if (punch) {
			// A decaying shake that is back at the start value at t = 1.
			v = from + to * ((1f - t) * Mathf.Sin(3f * Mathf.PI * t));
		} else if (t >= 1f) {
			v = to;
		} else {
			float e = ease == EaseType.linear ? t : -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			v = from + (to - from) * e;
		}
		switch (type) {
		case iTweenEvent.TweenType.MoveTo:
		case iTweenEvent.TweenType.MoveBy:
			if (isLocal) {
				tr.localPosition = v;
			} else {
				tr.position = v;
			}
			break;
		case iTweenEvent.TweenType.RotateTo:
		case iTweenEvent.TweenType.RotateAdd:
		case iTweenEvent.TweenType.LookTo:
			if (isLocal) {
				tr.localRotation = Quaternion.Euler(v);
			} else {
				tr.rotation = Quaternion.Euler(v);
			}
			break;
		case iTweenEvent.TweenType.PunchRotation:
			tr.localRotation = Quaternion.Euler(v);
			break;
		case iTweenEvent.TweenType.ScaleTo:
		case iTweenEvent.TweenType.PunchScale:
			tr.localScale = v;
			break;
		}
		// ValueTo hands the current value to onupdate; other tweens hand onupdateparams.
		Callback("onupdate", type == iTweenEvent.TweenType.ValueTo ? (object)v.x : args["onupdateparams"]);
	}

	// SendMessage(args[key], params) to args[key + "target"], by default the tweened object.
	void Callback(string key, object fallbackArg) {
		string method = args[key] as string;
		if (method == null) {
			return;
		}
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) {
			target = gameObject;
		}
		object arg = args.ContainsKey(key + "params") ? args[key + "params"] : fallbackArg;
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	// A Vector3 argument, or a Transform's position / rotation / scale in the tween's space.
	Vector3 Target(string key, Vector3 fallback) {
		object o = args[key];
		if (o is Vector3 v) {
			return v;
		}
		if (o is Transform t) {
			switch (key) {
			case "rotation": return isLocal ? t.localEulerAngles : t.eulerAngles;
			case "scale": return t.localScale;
			default: return isLocal ? t.localPosition : t.position;
			}
		}
		return fallback;
	}

	// The "x", "y", "z" arguments override single axes.
	Vector3 Axes(Vector3 v) {
		v.x = Float("x", v.x);
		v.y = Float("y", v.y);
		v.z = Float("z", v.z);
		return v;
	}

	float Float(string key, float fallback) {
		object o = args[key];
		return o == null ? fallback : Convert.ToSingle(o);
	}

	// Euler target moved to the nearest turn from the start, per axis.
	static Vector3 Shortest(Vector3 a, Vector3 b) {
		return new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x), a.y + Mathf.DeltaAngle(a.y, b.y), a.z + Mathf.DeltaAngle(a.z, b.z));
	}
}
