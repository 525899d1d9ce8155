// Stand-in for the Unity 4 engine: MonoBehaviour (script base: coroutines and print; messages found by EngineLoop).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool Internal_Awoken, Internal_Started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}
}
