// Stand-in for the Unity 4 engine: GameObject (components, Unity 4 active flag, tags, finding, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		string m_Tag = "Untagged";
		bool m_Active = true;
		internal List<Component> Internal_Components = new List<Component>();
		internal Transform Internal_Transform;
		internal bool Internal_Template, Internal_KeepOnLoad;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, false) {}
		// A template (Resources prefab or a copy being built) is not in the scene.
		internal GameObject(string name, bool template)
		{
			this.name = name;
			Internal_Template = template;
			Internal_Transform = new Transform();
			Internal_Transform.Internal_GameObject = this;
			Internal_Components.Add(Internal_Transform);
			if (!template) EngineLoop.s_Live.Add(this);
		}

		internal static IEnumerable<GameObject> Internal_All { get { return EngineLoop.s_Live.ToArray(); } }

		/// <summary>
		/// Any string is stored as a tag here. Unity throws when a tag that is not defined in the
		/// project is set.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for other
		/// values.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public Transform transform { get { return Internal_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool active { get { return m_Active; } set { Internal_ChangeActive(() => m_Active = value); } }
		public void SetActiveRecursively(bool state) { Internal_ChangeActive(() => SetAll(this, state)); }
		static void SetAll(GameObject go, bool state)
		{
			go.m_Active = state;
			foreach (Transform c in go.transform.Internal_Children) SetAll(c.gameObject, state);
		}
		internal void Internal_SetActiveFlag(bool state) { m_Active = state; }
		internal bool Internal_ActiveInHierarchy
		{
			get
			{
				Transform p = Internal_Transform.parent;
				return m_Active && ((object)p == null || p.gameObject.Internal_ActiveInHierarchy);
			}
		}

		// Runs a change to active flags or parenting; objects that became active wake, those that went inactive lose
		// their coroutines.
		internal void Internal_ChangeActive(Action change)
		{
			var before = new List<KeyValuePair<GameObject, bool>>();
			Collect(this, before);
			change();
			foreach (KeyValuePair<GameObject, bool> kv in before)
			{
				GameObject go = kv.Key;
				if (go.Internal_Template || go.Internal_Destroyed) continue;
				bool now = go.Internal_ActiveInHierarchy;
				if (now && !kv.Value) go.Internal_Awake();
				else if (!now && kv.Value) EngineLoop.StopCoroutines(go);
			}
		}
		static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> into)
		{
			into.Add(new KeyValuePair<GameObject, bool>(go, go.Internal_ActiveInHierarchy));
			foreach (Transform c in go.transform.Internal_Children) Collect(c.gameObject, into);
		}

		internal void Internal_Awake()
		{
			foreach (Component c in Internal_Components.ToArray())
			{
				if (Internal_Destroyed || !Internal_ActiveInHierarchy) return;
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.Internal_Destroyed && !mb.Internal_Awoken)
				{
					mb.Internal_Awoken = true;
					EngineLoop.Invoke(mb, "Awake");
				}
			}
		}

		internal override void Internal_DestroyNow()
		{
			if (Internal_Destroyed) return;
			Internal_Destroyed = true;
			foreach (Transform c in Internal_Transform.Internal_Children.ToArray()) c.gameObject.Internal_DestroyNow();
			foreach (Component c in Internal_Components)
			{
				c.Internal_Destroyed = true;
				c.Internal_OnDestroyed();
			}
			Transform p = Internal_Transform.parent;
			if ((object)p != null) p.Internal_Children.Remove(Internal_Transform);
			EngineLoop.s_Live.Remove(this);
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.Internal_Type) == null) AddComponent(r.Internal_Type);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.Internal_GameObject = this;
			Internal_Components.Add(c);
			var mb = c as MonoBehaviour;
			if (mb != null && !Internal_Template && Internal_ActiveInHierarchy)
			{
				mb.Internal_Awoken = true;
				EngineLoop.Invoke(mb, "Awake");
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in Internal_Components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in Internal_Components)
				if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Internal_Components.FindAll(type.IsInstanceOfType).ToArray(); }

		// Searches this object and its children, active objects only.
		public Component GetComponentInChildren(Type type)
		{
			if (!Internal_ActiveInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in transform.Internal_Children)
			{
				c = t.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			foreach (GameObject go in Internal_Tree(true)) found.AddRange(go.GetComponents(type));
			return found.ToArray();
		}
		internal List<GameObject> Internal_Tree(bool activeOnly)
		{
			var all = new List<GameObject>();
			AddTree(this, activeOnly, all);
			return all;
		}
		static void AddTree(GameObject go, bool activeOnly, List<GameObject> into)
		{
			if (activeOnly && !go.Internal_ActiveInHierarchy) return;
			into.Add(go);
			foreach (Transform t in go.transform.Internal_Children) AddTree(t.gameObject, activeOnly, into);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineLoop.Send(Internal_ActiveInHierarchy ? new List<GameObject> { this } : new List<GameObject>(), "SendMessage", methodName, value, options);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			EngineLoop.Send(Internal_Tree(true), "BroadcastMessage", methodName, parameter, options);
		}
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			var chain = new List<GameObject>();
			if (Internal_ActiveInHierarchy)
				for (Transform t = transform; (object)t != null; t = t.parent) chain.Add(t.gameObject);
			EngineLoop.Send(chain, "SendMessage", methodName, value, options);
		}

		// name, or a path "a/b" (a leading "/" means from a root object); active scene objects only.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in EngineLoop.s_Live)
			{
				if (!go.Internal_ActiveInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && (object)t != null && t.name == path[i]) { t = t.parent; i--; }
				if (i < 0 && (!rooted || (object)t == null)) return go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined in the project gives null here, and an empty array from
		/// FindGameObjectsWithTag. Unity throws in both cases.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.s_Live)
				if (go.m_Tag == tag && go.Internal_ActiveInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.s_Live.FindAll(go => go.m_Tag == tag && go.Internal_ActiveInHierarchy).ToArray();
		}
	}
}
