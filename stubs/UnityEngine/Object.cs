// Stand-in for the Unity 4 engine: Object (destroyed objects equal null; Destroy, DontDestroyOnLoad, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool Internal_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public override string ToString() { return this == null ? "null" : name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.Internal_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : (object)a == (object)b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.QueueDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.Internal_DestroyNow(); }
		internal virtual void Internal_DestroyNow() { Internal_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.Internal_KeepOnLoad = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.Internal_All)
			{
				if (!go.Internal_ActiveInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.Internal_Components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		internal Object Internal_MemberwiseClone() { return (Object)MemberwiseClone(); }

		// Copies the whole hierarchy (components by MemberwiseClone), points references into the original at the copies,
		// then puts the copy in the scene and wakes it.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object o = original.Internal_MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject copy = CloneTree(src, null, map, made);
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform)) Remap(o, map);
			copy.transform.position = place ? position : src.transform.position;
			copy.transform.rotation = place ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is Component) ((Component)kv.Value).Internal_Cloned((Component)kv.Key);
			foreach (GameObject go in made)
			{
				go.Internal_Template = false;
				EngineLoop.s_Live.Add(go);
			}
			foreach (GameObject go in made)
				if (!go.Internal_Destroyed && go.Internal_ActiveInHierarchy) go.Internal_Awake();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.Internal_SetActiveFlag(src.active);
			dst.Internal_Components.Clear();
			map[src] = dst;
			made.Add(dst);
			foreach (Component c in src.Internal_Components)
			{
				// MemberwiseClone copies every field, including private non-serialized ones,
				// whereas Unity's Instantiate copies only serialized fields.
				var k = (Component)c.Internal_MemberwiseClone();
				k.Internal_Destroyed = false;
				k.Internal_GameObject = dst;
				if (k is Transform)
				{
					dst.Internal_Transform = (Transform)k;
					((Transform)k).Internal_ResetHierarchy(parent);
				}
				if (k is MonoBehaviour) ((MonoBehaviour)k).Internal_Awoken = ((MonoBehaviour)k).Internal_Started = false;
				dst.Internal_Components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.Internal_Children)
				CloneTree(child.gameObject, dst.transform, map, made);
			return dst;
		}

		// Fields of Object type, arrays and List<> (copied, so the clone does not share them) are pointed at the clones.
		static void Remap(Object clone, Dictionary<Object, Object> map)
		{
			// Instances of plain serializable classes held in fields stay shared between original
			// and clone here, whereas Unity gives the clone its own copy of serialized nested
			// objects.
			for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(clone);
					Object o = v as Object;
					if ((object)o != null)
					{
						Object r;
						if (map.TryGetValue(o, out r)) f.SetValue(clone, r);
					}
					else if (v is Array)
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) a.SetValue(Mapped(a.GetValue(i), map), i);
						f.SetValue(clone, a);
					}
					else if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						var l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(Mapped(e, map));
						f.SetValue(clone, l);
					}
				}
		}

		static object Mapped(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, r;
			return (object)o != null && map.TryGetValue(o, out r) ? r : v;
		}
	}
}
