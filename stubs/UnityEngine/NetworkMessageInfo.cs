// Stand-in for the Unity 4 engine: NetworkMessageInfo, who sent an RPC, a network instantiation or a state update.
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		internal NetworkPlayer sender;
		internal NetworkView networkView;

		internal NetworkMessageInfo(NetworkPlayer sender, NetworkView view) { this.sender = sender; networkView = view; }
	}
}
