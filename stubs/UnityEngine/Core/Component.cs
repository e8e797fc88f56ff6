// Stand-in for UnityEngine.Component, Behaviour, Transform and RectTransform: the hierarchy with local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken, started;

		internal void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner?.transform; } }
		public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			owner.SendMessage(methodName, value, options);
		}

		// Engine hooks for the stand-in components (physics, navigation, animation, tweens).
		protected internal virtual void EngineUpdate() { }
		protected internal virtual void EngineFixedUpdate() { }
		protected internal virtual void EngineCloned() { }
		// Called as a Behaviour is enabled (shown) or disabled (hidden).
		protected internal virtual void EngineEnabled(bool on) { }

		internal bool Running { get { return !destroyed && owner != null && owner.activeInHierarchy && (!(this is Behaviour b) || b.enabled); } }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && owner.activeInHierarchy && awoken) Engine.EnabledChanged(this, value);
			}
		}
		internal void SetEnabledQuietly(bool value) { isEnabled = value; }
		public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
	}

	public class Transform : Component {
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}
		public Transform root {
			get {
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are searched, by whole name; unlike Unity's Find, a path with '/'
		/// is not walked, so "a/b" finds nothing here.
		/// </summary>
		public Transform Find(string n) {
			foreach (Transform c in children) if (c.name == n) return c;
			return null;
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == parentTransform) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scl = lossyScale;
			bool was = owner.activeInHierarchy;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
			}
			bool now = owner.activeInHierarchy;
			if (was != now) Engine.ActivationChanged(owner, now);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }
		public void SetAsFirstSibling() { Move(0); }
		public void SetAsLastSibling() { Move(-1); }
		void Move(int index) {
			if (parentTransform == null) return;
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(index < 0 || index > list.Count ? list.Count : index, this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint(localPos) : localPos; }
			set { localPos = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return parentTransform != null ? parentTransform.rotation * localRot : localRot; }
			set { localRot = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale {
			get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Built from position, rotation and lossy scale rather than Unity's full matrix chain, so
		/// for a rotated child of a non-uniformly scaled parent the result can differ from Unity's.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		public void Translate(Vector3 d) { position += rotation * d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 euler) { localRot = localRot * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 up) {
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, up);
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	}

	public class RectTransform : Transform {
		/// <summary>
		/// Maps straight onto localPosition and ignores anchors and pivot, which Unity measures
		/// anchoredPosition from.
		/// </summary>
		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		/// <summary>
		/// Centred on the origin as if the pivot were the middle, whereas Unity offsets rect by the
		/// pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
	}
}
