// Stand-in for the Unity 4 engine: the networking's part of the frame (receive and dispatch, send state, reset).
namespace UnityEngine
{
	internal static partial class EngineLoop
	{
		static partial void NetworkBeginFrame() { Network.Internal_BeginFrame(); }
		static partial void NetworkEndFrame() { Network.Internal_EndFrame(); }
		static partial void NetworkReset() { Network.Internal_Reset(); }
	}
}
