// Stand-in for UnityEngine.Resources: assets the host or a test registered by path, else a blank placeholder of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host/test hook: what Load gives for this path.
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// A placeholder is kept under a free path, so the path gives the same asset every time.
		public static Object Load(string path, Type type) {
			Object asset;
			bool known = assets.TryGetValue(path, out asset) && asset;
			if (known && type.IsInstanceOfType(asset)) return asset;
			Object placeholder = Placeholder(type);
			placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
			if (!known) assets[path] = placeholder;
			return placeholder;
		}

		static Object Placeholder(Type type) {
			if (type == typeof(Texture2D)) return new Texture2D(64, 64);
			if (type == typeof(Sprite)) return new Sprite();
			GameObject go = Engine.NewPrefab("placeholder");
			if (typeof(Component).IsAssignableFrom(type)) return go.AddComponent(type);
			return go;
		}

		// Nothing is held, so there is nothing to free.
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
