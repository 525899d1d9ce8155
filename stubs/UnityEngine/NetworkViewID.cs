// Stand-in for the Unity 4 engine: NetworkViewID, the id that names one NetworkView on every peer.
using System;

namespace UnityEngine
{
	public struct NetworkViewID : IEquatable<NetworkViewID>
	{
		// Allocated ids (Network.Instantiate): owner = the allocating player's index, id = its serial, prefix 0.
		// Scene ids: owner = -1 (owned by the server), id = hash of the object's place, prefix = level prefix.
		// id 0 = not assigned yet.
		internal int owner;
		internal int id;
		internal int prefix;

		internal NetworkViewID(int owner, int id, int prefix) { this.owner = owner; this.id = id; this.prefix = prefix; }

		internal bool isAssigned { get { return id != 0; } }
		internal int ownerIndex { get { return owner < 0 ? 0 : owner; } }

		public bool Equals(NetworkViewID o) { return owner == o.owner && id == o.id && prefix == o.prefix; }
		public override bool Equals(object o) { return o is NetworkViewID && Equals((NetworkViewID)o); }
		public override int GetHashCode() { return id ^ (owner << 20) ^ (prefix << 12); }
		public override string ToString() { return (owner < 0 ? "SceneID: " + id : "AllocatedID: " + id + " Owner: " + owner) + " Prefix: " + prefix; }
	}
}
