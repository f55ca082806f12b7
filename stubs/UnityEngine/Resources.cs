// Stand-in for the engine's Resources: a GameObject prefab comes from a prefab description
// (Resources/<path>.prefab under 002_part, or the folder of the setting RESOURCES_PATH); any other asset
// that has no file is missing art and comes back as a blank placeholder of the asked type, named after the path.
//
// A description holds one object a line; two spaces of indent make a child; after a colon, the
// components by type name; a component's public field or property is set with Type.field=value
// (a number, a string, the name of another object in the same prefab, or else the path of an asset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static string root;

		public static string Root
		{
			get
			{
				if (root != null) return root;
				string set = Settings.Get("RESOURCES_PATH", null);
				if (set != null) return root = set;
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string candidate = Path.Combine(d.FullName, "002_part", "Resources");
						if (Directory.Exists(candidate)) return root = candidate;
					}
				return root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			Object o;
			string key = path + "|" + (type == null ? "" : type.Name);
			if (cache.TryGetValue(key, out o)) return o;
			string file = Path.Combine(Root, path + ".prefab");
			if (File.Exists(file) && (type == null || type == typeof(GameObject) || type == typeof(Object)))
				o = ParsePrefab(File.ReadAllLines(file), path);
			else
				o = Blank(path, type);
			cache[key] = o;
			return o;
		}

		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static Object[] LoadAll(string path, Type type) { return new Object[0]; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
		public static void UnloadAsset(Object o) { }

		// Missing art: a blank of the asked type, or, when none is asked, of the kind the path names.
		static Object Blank(string path, Type type)
		{
			if (type == null || type == typeof(Object))
			{
				string p = path.ToLowerInvariant();
				if (p.Contains("prefab")) type = typeof(GameObject);
				else if (p.Contains("audio") || p.Contains("sound") || p.Contains("music") || p.Contains("vo/")) type = typeof(AudioClip);
				else if (p.Contains("material")) type = typeof(Material);
				else type = typeof(Texture2D);
			}
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject)) return new GameObject(name, true);
			if (type == typeof(Texture)) type = typeof(Texture2D);
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		static GameObject ParsePrefab(string[] lines, string path)
		{
			List<KeyValuePair<GameObject, string[]>> parts = new List<KeyValuePair<GameObject, string[]>>();
			Stack<KeyValuePair<int, GameObject>> stack = new Stack<KeyValuePair<int, GameObject>>();
			GameObject top = null;
			foreach (string raw in lines)
			{
				if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
				int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
				string line = raw.Trim();
				int colon = line.IndexOf(':');
				string name = colon < 0 ? line : line.Substring(0, colon).Trim();
				string[] rest = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				GameObject go = new GameObject(name, true);
				while (stack.Count > 0 && stack.Peek().Key >= depth) stack.Pop();
				if (stack.Count > 0) go.transform.AttachLocal(stack.Peek().Value.transform);
				else if (top == null) top = go;
				stack.Push(new KeyValuePair<int, GameObject>(depth, go));
				foreach (string comp in rest.Where(r => !r.Contains("=")))
					go.AddComponent(Engine.FindType(comp));
				parts.Add(new KeyValuePair<GameObject, string[]>(go, rest.Where(r => r.Contains("=")).ToArray()));
			}
			if (top == null) throw new InvalidDataException("empty prefab description: " + path);
			foreach (KeyValuePair<GameObject, string[]> p in parts)
				foreach (string set in p.Value)
					SetMember(top, p.Key, set);
			return top;
		}

		static void SetMember(GameObject top, GameObject go, string assignment)
		{
			int eq = assignment.IndexOf('='), dot = assignment.IndexOf('.');
			string typeName = assignment.Substring(0, dot), member = assignment.Substring(dot + 1, eq - dot - 1), text = assignment.Substring(eq + 1);
			Component c = typeName == "GameObject" ? null : go.GetComponent(Engine.FindType(typeName));
			object target = (object)c ?? go;
			Type t = target.GetType();
			FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo prop = f == null ? t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
			Type valueType = f != null ? f.FieldType : prop != null ? prop.PropertyType : null;
			if (valueType == null) throw new MissingMemberException(typeName, member);
			object value = Parse(top, text, valueType);
			if (f != null) f.SetValue(target, value); else prop.SetValue(target, value);
		}

		static object Parse(GameObject top, string text, Type type)
		{
			if (type == typeof(string)) return text;
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(bool)) return bool.Parse(text);
			if (type == typeof(Vector3) || type == typeof(Vector2))
			{
				float[] v = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				Vector3 r = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
				return type == typeof(Vector2) ? (object)(Vector2)r : r;
			}
			if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(type))
			{
				Transform t = top.transform.SelfAndDescendants().FirstOrDefault(x => x.name == text);
				// a name that is no object of the prefab is an asset (a material, a texture ...) by its path
				if (t == null && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Load(text, type);
				if (t == null) throw new InvalidDataException("no object named " + text + " in the prefab");
				return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
			}
			throw new NotSupportedException("a prefab description cannot set a " + type.Name);
		}
	}
}
