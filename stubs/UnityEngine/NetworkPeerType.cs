// Stand-in for the Unity 4 engine: NetworkPeerType, what this peer is in the networked game.
namespace UnityEngine
{
	public enum NetworkPeerType
	{
		Disconnected = 0,
		Server = 1,
		Client = 2,
		Connecting = 3
	}
}
