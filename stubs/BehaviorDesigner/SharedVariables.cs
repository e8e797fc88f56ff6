// Stand-in for Behavior Designer's shared variables: named value holders that a tree and its tasks share.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime {
	[Serializable]
	public abstract class SharedVariable {
		// The name the tree keeps it under (host/tests).
		public string Name { get; set; }
		public abstract object GetValue();
		public abstract void SetValue(object value);
	}

	[Serializable]
	public abstract class SharedVariable<T> : SharedVariable {
		T value;
		public T Value { get { return value; } set { this.value = value; } }
		public override object GetValue() { return value; }
		public override void SetValue(object value) { this.value = (T)value; }
	}

	[Serializable] public class SharedBool : SharedVariable<bool> { }
	[Serializable] public class SharedFloat : SharedVariable<float> { }
	[Serializable] public class SharedObject : SharedVariable<UnityEngine.Object> { }
	[Serializable] public class SharedVector3 : SharedVariable<Vector3> { }
}
