// Stand-in for the Unity 4 engine: NetworkPlayer, one peer of a networked game (the server is 0, clients 1, 2, ...).
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		internal int index;

		internal NetworkPlayer(int index) { this.index = index; }
	}
}
