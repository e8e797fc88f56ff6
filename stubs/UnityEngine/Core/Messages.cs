// Stand-in for Unity's message dispatch: a script's method found by name, private ones too, the most-derived declaration first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Find(Type type, string name) {
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Flags)) if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
				if (list.Count > 0) break;
			}
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		// Calls the method; a method returning IEnumerator runs as a coroutine of its script.
		public static bool Call(object target, string name, object arg, bool withArg) {
			MethodInfo[] methods = Find(target.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo m = Pick(methods, arg, withArg);
			object result = Run(target, m, m.GetParameters().Length == 1 ? new[] { Convert(arg, m.GetParameters()[0].ParameterType) } : null);
			if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.destroyed) mb.StartCoroutine(routine);
			return true;
		}

		static MethodInfo Pick(MethodInfo[] methods, object arg, bool withArg) {
			foreach (MethodInfo m in methods) {
				ParameterInfo[] p = m.GetParameters();
				if (withArg && arg != null && p.Length == 1 && p[0].ParameterType.IsInstanceOfType(arg)) return m;
				if ((!withArg || arg == null) && p.Length == 0) return m;
			}
			return methods[0];
		}

		static object Convert(object arg, Type type) {
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			if (type.IsEnum) return Enum.ToObject(type, arg);
			if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
			return arg;
		}

		static object Run(object target, MethodInfo m, object[] args) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Engine.ReportError(e.InnerException ?? e);
				return null;
			}
		}
	}
}
