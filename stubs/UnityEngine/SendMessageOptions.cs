// Stand-in for the Unity 4 engine: SendMessageOptions.
namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
