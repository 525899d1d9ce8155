// Stand-in for the Unity 4 engine: Resources.Load from the plain-text prefabs in Resources/.
// Resources/<path>.prefab gives a template GameObject (not in the scene), Resources/<path>.png a blank Texture2D of
// the PNG's size, anything else a blank placeholder GameObject named after the last path segment. Prefab text:
//   object Root | object Child | object Child/Grandchild    (first block = root; later ones: parent path from the root)
//   object Child @resource                                  (a copy of Resources/<resource>.prefab under this name;
//                                                            the lines after it add to the copy or change it)
//   tag T | layer N | position x y z | rotation x y z (local euler)
//   component TypeName                                      (an existing one of that type not yet named is reused)
//   member = value                                          (field or property of the latest component)
// Values: numbers, bool, enum names, strings (rest of line), Vector2/Vector3/Color/Rect/Quaternion(euler) as space
// separated numbers, arrays and List<> comma separated, objects by path from the root ("." = root) or "@resource".
// Lines starting with "#" are comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		public static Object Load(string path)
		{
			Object o;
			if (s_Cache.TryGetValue(path, out o) && o) return o;
			string file = Path.Combine(EngineHost.ResourcesRoot, path);
			if (File.Exists(file + ".prefab"))
			{
				try { return ParsePrefab(path, file + ".prefab"); }
				catch { s_Cache.Remove(path); throw; }
			}
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (File.Exists(file + ".png"))
			{
				var b = new byte[24];
				using (FileStream f = File.OpenRead(file + ".png")) f.ReadExactly(b, 0, 24);
				o = new Texture2D(BigEndian(b, 16), BigEndian(b, 20));
				o.name = last;
			}
			else o = new GameObject(last, true);
			s_Cache[path] = o;
			return o;
		}
		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		internal static void Internal_Clear() { s_Cache.Clear(); }

		// The path a template was loaded from, or null.
		internal static string Internal_PathOf(Object template)
		{
			foreach (KeyValuePair<string, Object> entry in s_Cache)
				if ((object)entry.Value == template) return entry.Key;
			return null;
		}

		static GameObject ParsePrefab(string path, string file)
		{
			GameObject root = null, current = null;
			Component comp = null;
			var named = new HashSet<Component>();
			var values = new List<Action>();
			string[] lines = File.ReadAllLines(file);
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Trim(), where = file + ":" + (n + 1) + ": ";
				if (line.Length == 0 || line[0] == '#') continue;
				int eq = line.IndexOf('=');
				if (eq > 0 && IsName(line.Substring(0, eq).Trim()))
				{
					if (comp == null) throw new FormatException(where + "a value before any component");
					Component target = comp;
					string member = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
					values.Add(() => Assign(target, member, value, root, where));
					continue;
				}
				int sp = line.IndexOfAny(new[] { ' ', '\t' });
				string key = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
				if (key != "object" && current == null) throw new FormatException(where + "expected 'object'");
				try
				{
					switch (key)
					{
						case "object":
							int at = rest.IndexOf(" @");
							string copy = at < 0 ? null : rest.Substring(at + 2).Trim();
							if (at >= 0) rest = rest.Substring(0, at).Trim();
							if (root == null)
							{
								current = root = NewObject(rest, copy, null);
								if (path != null) s_Cache[path] = root;
							}
							else
							{
								int slash = rest.LastIndexOf('/');
								Transform parent = slash < 0 ? root.transform : FindPath(root, rest.Substring(0, slash));
								if ((object)parent == null) throw new FormatException("no parent object " + rest.Substring(0, slash));
								current = NewObject(rest.Substring(slash + 1), copy, parent);
							}
							comp = null;
							break;
						case "tag": current.tag = rest; break;
						case "layer": current.layer = int.Parse(rest, CultureInfo.InvariantCulture); break;
						case "position": current.transform.localPosition = (Vector3)Value(rest, typeof(Vector3), root); break;
						case "rotation": current.transform.localRotation = (Quaternion)Value(rest, typeof(Quaternion), root); break;
						case "component":
							Type type = FindType(rest);
							if (type == null) throw new FormatException("no component type " + rest);
							comp = current.Internal_Components.Find(c => c.GetType() == type && !named.Contains(c)) ?? current.AddComponent(type);
							named.Add(comp);
							break;
						default: throw new FormatException("unknown line");
					}
				}
				catch (Exception e) when (!(e is FormatException) || !e.Message.StartsWith(file))
				{
					throw new FormatException(where + e.Message, e);
				}
			}
			if (root == null) throw new FormatException(file + ": no object");
			foreach (Action set in values) set();
			return root;
		}

		// A new template object, or a fresh copy of the prefab Resources/<copy> (path null: not cached), named `name`.
		static GameObject NewObject(string name, string copy, Transform parent)
		{
			GameObject go = copy == null ? new GameObject(name, true) : ParsePrefab(null, Path.Combine(EngineHost.ResourcesRoot, copy) + ".prefab");
			List<Transform> children = go.transform.Internal_Children;
			go.transform.Internal_ResetHierarchy(parent);
			go.transform.Internal_Children = children;
			go.name = name;
			return go;
		}

		static bool IsName(string s)
		{
			if (s.Length == 0 || char.IsDigit(s[0])) return false;
			foreach (char c in s)
				if (!char.IsLetterOrDigit(c) && c != '_') return false;
			return true;
		}

		static void Assign(Component comp, string member, string value, GameObject root, string where)
		{
			try
			{
				FieldInfo f = null;
				PropertyInfo p = null;
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = comp.GetType(); t != null && f == null && p == null; t = t.BaseType)
				{
					f = t.GetField(member, all);
					p = f == null ? t.GetProperty(member, all) : null;
					if (p != null && !p.CanWrite) p = null;
				}
				if (f == null && p == null) throw new FormatException(comp.GetType().Name + " has no field " + member);
				Type type = f != null ? f.FieldType : p.PropertyType;
				object v = Value(value, type, root);
				if (f != null) f.SetValue(comp, v);
				else p.SetValue(comp, v);
			}
			catch (Exception e)
			{
				throw new FormatException(where + member + ": " + e.Message, e);
			}
		}

		static object Value(string s, Type t, GameObject root)
		{
			if (t == typeof(string)) return s;
			bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			if (t.IsArray || list)
			{
				Type e = list ? t.GetGenericArguments()[0] : t.GetElementType();
				string[] items = s.Length == 0 ? new string[0] : s.Split(',');
				IList l = list ? (IList)Activator.CreateInstance(t) : Array.CreateInstance(e, items.Length);
				for (int i = 0; i < items.Length; i++)
				{
					object v = Value(items[i].Trim(), e, root);
					if (list) l.Add(v);
					else l[i] = v;
				}
				return l;
			}
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return bool.Parse(s);
			if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			if (typeof(Object).IsAssignableFrom(t)) return Ref(s, t, root);
			string[] parts = s.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			var n = new float[parts.Length];
			for (int i = 0; i < n.Length; i++) n[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
			if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
			if (t == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
			throw new FormatException("cannot read a " + t.Name);
		}

		static object Ref(string s, Type t, GameObject root)
		{
			Object o;
			if (s.StartsWith("@")) o = Load(s.Substring(1).Trim());
			else
			{
				Transform tr = FindPath(root, s);
				if ((object)tr == null) throw new FormatException("no object " + s);
				o = tr.gameObject;
			}
			if (t.IsInstanceOfType(o)) return o;
			var go = o as GameObject;
			Component c = go != null && typeof(Component).IsAssignableFrom(t) ? go.GetComponent(t) : null;
			if (c == null) throw new FormatException(s + " is not a " + t.Name);
			return c;
		}

		// A path from the root ("." = the root); a leading root name is accepted too.
		static Transform FindPath(GameObject root, string path)
		{
			if (path == ".") return root.transform;
			Transform t = root.transform.Find(path);
			if ((object)t != null) return t;
			if (path == root.name) return root.transform;
			return path.StartsWith(root.name + "/") ? root.transform.Find(path.Substring(root.name.Length + 1)) : null;
		}

		// A component class by name in the assemblies that use the engine (loading their references on a miss).
		static Type FindType(string name)
		{
			Type t;
			if (s_Types.TryGetValue(name, out t)) return t;
			t = SearchType(name);
			if (t == null)
			{
				foreach (Assembly a in UsersOfEngine())
					foreach (AssemblyName r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) {}
				t = SearchType(name);
			}
			if (t != null) s_Types[name] = t;
			return t;
		}
		static List<Assembly> UsersOfEngine()
		{
			Assembly engine = typeof(Component).Assembly;
			var users = new List<Assembly>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a == engine || Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine.GetName().Name)) users.Add(a);
			return users;
		}
		static Type SearchType(string name)
		{
			foreach (Assembly a in UsersOfEngine())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) return t;
			}
			return null;
		}
	}
}
