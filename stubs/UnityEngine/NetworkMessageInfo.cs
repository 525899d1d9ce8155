// Stand-in for the Unity 4 engine: NetworkMessageInfo, who sent an RPC, a network instantiation or a state update.
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		NetworkPlayer from;
		NetworkView view;

		internal NetworkMessageInfo(NetworkPlayer sender, NetworkView view) { from = sender; this.view = view; }

		public NetworkPlayer sender { get { return from; } }
		public NetworkView networkView { get { return view; } }
	}
}
