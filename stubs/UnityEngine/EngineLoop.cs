// Stand-in for the Unity 4 engine: the player loop (frame phases, engine messages, coroutines, destroys, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class EngineLoop
	{
		internal static readonly List<GameObject> s_Live = new List<GameObject>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_PendingLevel;
		static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		static int s_Frame;

		// Each is implemented in one other file by its owner.
		static partial void InputBeginFrame();
		static partial void NetworkBeginFrame();
		static partial void PhysicsStep(float dt);
		static partial void GuiBeginFrame();
		static partial void InputEndFrame();
		static partial void NetworkEndFrame();
		static partial void PhysicsReset();
		static partial void PresentationReset();
		static partial void NetworkReset();

		internal static void Step(float dt)
		{
			s_Frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			InputBeginFrame();
			NetworkBeginFrame();
			Starts();
			// FixedUpdate runs once per frame here, with the frame's own time step, and not at all
			// when that step is zero. Unity runs it zero or more times per frame at the fixed step
			// Time.fixedDeltaTime.
			if (Time.deltaTime > 0f) CallAll("FixedUpdate");
			PhysicsStep(Time.deltaTime);
			CallAll("Update");
			// As the engine's delayed calls: what was made before or during Update starts before this frame's coroutines,
			// what the coroutines made before LateUpdate (and so before the end-of-frame resumptions).
			Starts();
			Resume(false);
			Starts();
			CallAll("LateUpdate");
			Renderer.Internal_Cull();
			GuiBeginFrame();
			// OnGUI is called once per frame here. Unity calls it at least twice a frame, for
			// layout and repaint, and once more for each input event.
			CallAll("OnGUI");
			Resume(true);
			foreach (KeyValuePair<Object, float> d in s_Destroys.FindAll(d => d.Value <= Time.time))
			{
				s_Destroys.Remove(d);
				if (d.Key) d.Key.Internal_DestroyNow();
			}
			if (s_PendingLevel != null) LoadLevel();
			NetworkEndFrame();
			InputEndFrame();
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Runs(mb) && mb.Internal_Awoken && !mb.Internal_Started)
				{
					mb.Internal_Started = true;
					Invoke(mb, "Start");
				}
		}

		static void LoadLevel()
		{
			string level = s_PendingLevel;
			s_PendingLevel = null;
			foreach (GameObject go in s_Live.ToArray())
				if (!go.Internal_Destroyed && (object)go.transform.parent == null && !go.Internal_KeepOnLoad) go.Internal_DestroyNow();
			Application.loadedLevelName = level;
			Action builder;
			// No OnLevelWasLoaded message follows the load here. Unity 4 sends it to active
			// scripts after a level loads.
			if (s_Scenes.TryGetValue(level, out builder)) builder();
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Live.ToArray()) go.Internal_DestroyNow();
			s_Live.Clear();
			s_Routines.Clear();
			s_Destroys.Clear();
			s_Scenes.Clear();
			s_PendingLevel = null;
			s_Frame = 0;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Resources.Internal_Clear();
			PlayerPrefs.Internal_Use(null);
			PhysicsReset();
			PresentationReset();
			NetworkReset();
			EngineHost.Logged.Clear();
			EngineHost.OpenedUrls.Clear();
		}

		internal static void QueueDestroy(Object obj, float at) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject go in s_Live)
				if (go.Internal_ActiveInHierarchy)
					foreach (Component c in go.Internal_Components)
						if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}
		static bool Runs(MonoBehaviour mb) { return !mb.Internal_Destroyed && mb.enabled && mb.gameObject.Internal_ActiveInHierarchy; }
		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Runs(mb) && mb.Internal_Started) Invoke(mb, message);
		}

		// Messages: the methods of that name declared by the most-derived class that declares any (scripts hide
		// base methods with `new`), with at most one parameter.
		static MethodInfo Method(Type type, string name, bool withArg)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (!s_Methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
				s_Methods[key] = found;
			}
			MethodInfo other = null;
			foreach (MethodInfo m in found)
			{
				if (m.GetParameters().Length == (withArg ? 1 : 0)) return m;
				other = m;
			}
			return other;
		}

		internal static void Invoke(MonoBehaviour mb, string message)
		{
			MethodInfo m = Method(mb.GetType(), message, false);
			if (m != null) Call(mb, m, null);
		}

		// A script's exception is logged and the frame goes on, as in the engine. An IEnumerator result runs as a coroutine.
		static void Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			object result;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				result = m.Invoke(mb, ps.Length == 0 ? null : new object[] { Arg(value, ps[0].ParameterType) });
			}
			catch (Exception e)
			{
				Debug.Internal_LogException(e is TargetInvocationException ? e.InnerException : e);
				return;
			}
			var routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine);
		}

		static object Arg(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (!type.IsInstanceOfType(value) && value is IConvertible && (type.IsPrimitive || type == typeof(decimal)))
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return value;
		}

		internal static void Send(List<GameObject> targets, string how, string message, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.Internal_Components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.Internal_Destroyed) continue;
					MethodInfo m = Method(mb.GetType(), message, value != null);
					if (m == null) continue;
					received = true;
					Call(mb, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError(how + " " + message + " has no receiver!");
		}

		// Coroutines run to their first yield at once; then they resume in the coroutine phase (or at the end of the
		// frame for WaitForEndOfFrame), never in the frame they yielded in, and stop when their object goes.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { Internal_Owner = owner, Internal_Routine = routine };
			if (routine == null || !owner.gameObject.Internal_ActiveInHierarchy)
			{
				if (routine != null) Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.Internal_Done = true;
				return co;
			}
			s_Routines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.Internal_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.Internal_LogException(e);
				more = false;
			}
			if (co.Internal_Done) return;
			if (more)
			{
				co.Internal_Wait = co.Internal_Routine.Current;
				co.Internal_Frame = s_Frame;
				var w = co.Internal_Wait as WaitForSeconds;
				if (w != null) co.Internal_Until = Time.time + w.Internal_Seconds;
				return;
			}
			co.Internal_Done = true;
			foreach (Coroutine waiting in s_Routines.ToArray())
				if (waiting.Internal_Wait == co && !waiting.Internal_Done && waiting.Internal_Owner) Advance(waiting);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.Internal_Done) return false;
			if (!co.Internal_Owner)
			{
				co.Internal_Done = true;
				return false;
			}
			object w = co.Internal_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.Internal_Frame == s_Frame) return false;
			if (w is WaitForSeconds) return Time.time >= co.Internal_Until;
			if (w is Coroutine) return ((Coroutine)w).Internal_Done;
			if (w is IEngineWait) return !((IEngineWait)w).keepWaiting;
			return true;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in s_Routines.ToArray())
				if (Ready(co, endOfFrame)) Advance(co);
			s_Routines.RemoveAll(co => co.Internal_Done);
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in s_Routines)
				if ((object)co.Internal_Owner.Internal_GameObject == go) co.Internal_Done = true;
		}
	}
}
