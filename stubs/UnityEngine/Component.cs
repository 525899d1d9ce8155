// Stand-in for the Unity 4 engine: Component (a part of a GameObject; forwards to its object).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject Internal_GameObject;

		public GameObject gameObject { get { return Internal_GameObject; } }
		public Transform transform { get { return Internal_GameObject.transform; } }
		public override string name { get { return Internal_GameObject.name; } set { Internal_GameObject.name = value; } }
		public string tag { get { return Internal_GameObject.tag; } set { Internal_GameObject.tag = value; } }
		public bool active { get { return Internal_GameObject.active; } set { Internal_GameObject.active = value; } }
		public bool CompareTag(string tag) { return Internal_GameObject.CompareTag(tag); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public Component GetComponent(Type type) { return Internal_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return Internal_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return Internal_GameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return Internal_GameObject.GetComponents(type); }
		public Component GetComponentInChildren(Type type) { return Internal_GameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return Internal_GameObject.GetComponentsInChildren(type); }

		public void SendMessage(string methodName) { Internal_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { Internal_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { Internal_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Internal_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { Internal_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Internal_GameObject.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName) { Internal_GameObject.SendMessageUpwards(methodName); }

		// Called on each copy made by Instantiate after fields were copied and references remapped.
		protected internal virtual void Internal_Cloned(Component original) {}
		// Called when the component or its object is destroyed.
		protected internal virtual void Internal_OnDestroyed() {}

		internal override void Internal_DestroyNow()
		{
			// A Transform is kept without any message here. Unity also refuses to destroy it, but
			// logs an error saying to destroy the game object instead.
			if (this is Transform) return;
			Internal_Destroyed = true;
			if ((object)Internal_GameObject != null) Internal_GameObject.Internal_Components.Remove(this);
			Internal_OnDestroyed();
		}
	}
}
