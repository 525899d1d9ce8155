// Stand-in for the Unity 4 engine: coroutine handles and the things a coroutine can wait for.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Internal_Owner;
		internal IEnumerator Internal_Routine;
		internal bool Internal_Done;
		internal object Internal_Wait;   // what it yielded last
		internal int Internal_Frame;     // frame of that yield
		internal float Internal_Until;   // WaitForSeconds end (scaled time)
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float Internal_Seconds;
		public WaitForSeconds(float seconds) { Internal_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	// A wait of another owner (e.g. WWW): the coroutine resumes on the first frame where keepWaiting is false.
	internal interface IEngineWait
	{
		bool keepWaiting { get; }
	}
}
