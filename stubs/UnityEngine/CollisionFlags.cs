// Stand-in for the Unity 4 engine: CollisionFlags (what the last CharacterController.Move touched).
namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
}
