// Stand-in for the ES2 save plugin: tagged values in a plain text file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// File format: one "tag<TAB>value" a line. Scalars are escaped; an array is "count:" followed by
// its escaped elements joined by commas; a Transform is its position, rotation and local scale
// as ten comma-separated floats.
public static class ES2 {
	public static bool Exists(string path) {
		return File.Exists(FullPath(path));
	}

	public static void Delete(string path) {
		string full = FullPath(path);
		if (File.Exists(full)) File.Delete(full);
	}

	internal static string FullPath(string path) {
		return Path.Combine(Application.persistentDataPath, path);
	}

	internal static string Escape(string s) {
		StringBuilder sb = new StringBuilder();
		foreach (char c in s) {
			switch (c) {
			case '\\': sb.Append("\\\\"); break;
			case '\t': sb.Append("\\t"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case ',': sb.Append("\\c"); break;
			default: sb.Append(c); break;
			}
		}
		return sb.ToString();
	}

	internal static string Unescape(string s) {
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c != '\\' || i + 1 >= s.Length) {
				sb.Append(c);
				continue;
			}
			char n = s[++i];
			switch (n) {
			case 't': sb.Append('\t'); break;
			case 'n': sb.Append('\n'); break;
			case 'r': sb.Append('\r'); break;
			case 'c': sb.Append(','); break;
			default: sb.Append(n); break;
			}
		}
		return sb.ToString();
	}

	static string F(float f) {
		return f.ToString("R", CultureInfo.InvariantCulture);
	}

	// One scalar value as text (not yet escaped).
	internal static string Encode(object value) {
		if (value is int i) return i.ToString(CultureInfo.InvariantCulture);
		if (value is bool b) return b ? "true" : "false";
		if (value is float f) return F(f);
		if (value is string s) return s;
		if (value is Transform t) {
			Vector3 p = t.position;
			Quaternion r = t.rotation;
			Vector3 sc = t.localScale;
			return string.Join(",", F(p.x), F(p.y), F(p.z), F(r.x), F(r.y), F(r.z), F(r.w), F(sc.x), F(sc.y), F(sc.z));
		}
		// Only int, bool, float, string and Transform values can be written here. ES2 itself also
		// saves types such as Vector3, Color, lists and dictionaries, but in this stub they throw
		// NotSupportedException.
		throw new NotSupportedException("ES2 stand-in cannot write " + (value == null ? "null" : value.GetType().Name));
	}

	internal static object Decode(Type type, string text) {
		if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
		if (type == typeof(bool)) return text == "true";
		if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
		if (type == typeof(string)) return text;
		// Read<T> decodes only int, bool, float and string, and any other type throws. A Transform
		// is read only through the two-argument Read into an existing object.
		throw new NotSupportedException("ES2 stand-in cannot read " + type.Name);
	}

	internal static float[] DecodeFloats(string text) {
		string[] parts = text.Split(',');
		float[] result = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) result[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		return result;
	}
}

public class ES2Writer : IDisposable {
	readonly string path;
	readonly List<string> order = new List<string>();
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	ES2Writer(string path) {
		this.path = path;
	}

	public static ES2Writer Create(string path) {
		return new ES2Writer(path);
	}

	public void Write<T>(T value, string tag) {
		Put(tag, value is Transform ? ES2.Encode(value) : ES2.Escape(ES2.Encode(value)));
	}

	public void Write<T>(T[] value, string tag) {
		List<string> parts = new List<string>();
		foreach (T item in value) parts.Add(ES2.Escape(ES2.Encode(item)));
		Put(tag, value.Length.ToString(CultureInfo.InvariantCulture) + ":" + string.Join(",", parts));
	}

	void Put(string tag, string text) {
		if (!values.ContainsKey(tag)) order.Add(tag);
		values[tag] = text;
	}

	// Writes every collected tag, replacing the file.
	public void Save() {
		// Each tag is written as one tab-separated line of plain text, whereas ES2 itself saves
		// its own binary format, so files from one cannot be read by the other.
		string full = ES2.FullPath(path);
		Directory.CreateDirectory(Path.GetDirectoryName(full));
		StringBuilder sb = new StringBuilder();
		foreach (string tag in order) sb.Append(ES2.Escape(tag)).Append('\t').Append(values[tag]).Append('\n');
		File.WriteAllText(full, sb.ToString());
	}

	public void Dispose() {
	}
}

public class ES2Reader : IDisposable {
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public static ES2Reader Create(string path) {
		ES2Reader reader = new ES2Reader();
		foreach (string line in File.ReadAllLines(ES2.FullPath(path))) {
			int tab = line.IndexOf('\t');
			if (tab < 0) continue;
			reader.values[ES2.Unescape(line.Substring(0, tab))] = line.Substring(tab + 1);
		}
		return reader;
	}

	public bool TagExists(string tag) {
		return values.ContainsKey(tag);
	}

	string Raw(string tag) {
		string text;
		if (!values.TryGetValue(tag, out text)) throw new KeyNotFoundException("ES2: no tag \"" + tag + "\" in the file");
		return text;
	}

	public T Read<T>(string tag) {
		return (T)ES2.Decode(typeof(T), ES2.Unescape(Raw(tag)));
	}

	// Fills the given object from the tag (a Transform gets position, rotation and scale).
	public void Read<T>(string tag, T target) {
		if (!(target is Transform t)) throw new NotSupportedException("ES2 stand-in reads into a Transform only");
		float[] f = ES2.DecodeFloats(Raw(tag));
		t.position = new Vector3(f[0], f[1], f[2]);
		t.rotation = new Quaternion(f[3], f[4], f[5], f[6]);
		t.localScale = new Vector3(f[7], f[8], f[9]);
	}

	public T[] ReadArray<T>(string tag) {
		string text = Raw(tag);
		int colon = text.IndexOf(':');
		int count = int.Parse(text.Substring(0, colon), CultureInfo.InvariantCulture);
		T[] result = new T[count];
		if (count == 0) return result;
		string[] parts = text.Substring(colon + 1).Split(',');
		for (int i = 0; i < count; i++) result[i] = (T)ES2.Decode(typeof(T), ES2.Unescape(parts[i]));
		return result;
	}

	public void Dispose() {
	}
}
