// Stand-in for the Unity 4 engine: NetworkView, the component that names an object on every peer and carries its RPCs and state.
namespace UnityEngine
{
	public class NetworkView : Behaviour
	{
		internal NetworkViewID id;
		int viewGroup;

		// The script whose OnSerializeNetworkView is sent from the owner to the others at Network's send rate (none when null).
		public Component observed;

		// A prefab's text names the observed script by its type ("observedScript = NetworkPlayerJ"), as a path there
		// can only name an object.
		string observedScript { set { observed = gameObject.GetComponent(value); } }

		// A scene object's view gets its id the first time it is needed (see Network.Internal_AssignSceneIDs).
		public NetworkViewID viewID
		{
			get { if (!id.isAssigned) Network.Internal_AssignSceneIDs(); return id; }
		}

		public int group { get { return viewGroup; } set { viewGroup = value; } }

		public bool isMine { get { return viewID.ownerIndex == Network.player.index; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.Internal_SendRPC(this, name, mode, args ?? new object[0]);
		}

		// A copy made by Object.Instantiate is a new view: it gets its own id.
		protected internal override void Internal_Cloned(Component original)
		{
			id = default(NetworkViewID);
		}

		protected internal override void Internal_OnDestroyed()
		{
			Network.Internal_Forget(this);
		}
	}
}
