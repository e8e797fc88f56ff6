// Stand-in for iTween's iTweenEvent component: Play() runs the one tween its fields describe on its own object.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTweenEvent : MonoBehaviour {
	// The tween kinds iTween runs (scene data: set by the host or a test).
	public enum TweenType { MoveTo, MoveBy, RotateTo, RotateAdd, ScaleTo, ValueTo, PunchRotation, PunchScale, LookTo }

	// Set by the host or a test: the tween's name, its kind and its iTween arguments (keys as in iTween.Hash).
	public string tweenName;
	public TweenType type;
	public Dictionary<string, object> values = new Dictionary<string, object>();

	public void Play() {
		Hashtable args = new Hashtable();
		foreach (KeyValuePair<string, object> kv in values) {
			args[kv.Key] = kv.Value;
		}
		iTween.Launch(gameObject, args, type);
	}
}
