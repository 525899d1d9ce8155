// Stand-in for the Unity 4 engine: the physics part of the frame (after FixedUpdate) and its reset.
namespace UnityEngine
{
	internal static partial class EngineLoop
	{
		static partial void PhysicsStep(float dt) { Physics.Internal_Step(dt); }
		static partial void PhysicsReset() { Physics.Internal_Reset(); }
	}
}
