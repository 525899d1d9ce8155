// Stand-in for the Unity 4 engine: Network, the legacy networking. Peers are processes on this machine talking over
// loopback TCP (NetworkLink); one peer hosts (the server, player 0) and relays what a client sends to the others, and it
// keeps the buffered calls (RPCs sent AllBuffered/OthersBuffered and every Network.Instantiate) that it replays to a
// client joining later, until RemoveRPCs drops them. Messages are read on background threads and handled on the main
// thread at the start of a frame (not while isMessageQueueRunning is false); observed scripts send their state at the
// end of a frame, SendRate times a second of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace UnityEngine
{
	public static class Network
	{
		const float SendRate = 15f;
		const byte Welcome = 1, Rpc = 2, Spawn = 3, Kill = 4, KillPlayer = 5, DropPlayerGroup = 6, DropView = 7, DropGroup = 8, State = 9;

		sealed class Message
		{
			public byte kind;
			public NetworkViewID id;
			public NetworkViewID[] ids;
			public string name;
			public RPCMode mode;
			public int group, sender, player;
			public object[] args;
			public Vector3 position;
			public Quaternion rotation;
			public byte[] data;
		}

		sealed class Buffered
		{
			public NetworkViewID[] ids;
			public int group, sender;
			public byte[] body;
		}

		static NetworkPeerType peer = NetworkPeerType.Disconnected;
		static int me, lastPlayer, lastSerial, levelPrefix, maxClients;
		static bool queueRunning = true;
		static float nextSend;
		static NetworkLink link;
		static readonly Queue<NetworkLink.Item> held = new Queue<NetworkLink.Item>();
		static readonly List<Buffered> buffer = new List<Buffered>();
		static readonly HashSet<int> muted = new HashSet<int>();
		static readonly Dictionary<NetworkViewID, NetworkView> views = new Dictionary<NetworkViewID, NetworkView>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static NetworkPeerType peerType { get { return peer; } }
		static bool isServer { get { return peer == NetworkPeerType.Server; } }
		static bool isClient { get { return peer == NetworkPeerType.Client; } }
		internal static NetworkPlayer player { get { return new NetworkPlayer(me); } }

		public static bool isMessageQueueRunning
		{
			get { return queueRunning; }
			set { queueRunning = value; }
		}

		static bool connected { get { return peer == NetworkPeerType.Server || peer == NetworkPeerType.Client; } }

		// ---- starting and ending a game

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToServer;
			try {
				link = NetworkLink.Listen(listenPort);
			} catch (SocketException) {
				Debug.Log("Failed to initialize network interface. Is the listen port already in use?");
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			peer = NetworkPeerType.Server;
			me = 0;
			lastPlayer = 0;
			maxClients = connections;
			return NetworkConnectionError.NoError;
		}

		// The client is a client (OnConnectedToServer) once the server's welcome has been handled.
		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToServer;
			IPAddress address;
			if (IP == "localhost") address = IPAddress.Loopback;
			else if (!IPAddress.TryParse(IP, out address) || !IPAddress.IsLoopback(address)) {
				Debug.Log("Network.Connect: " + IP + " is not this machine; only peers on this machine can be joined.");
				return NetworkConnectionError.IncorrectParameters;
			}
			try {
				link = NetworkLink.Connect(address, remotePort);
			} catch (SocketException) {
				Debug.Log("The connection request to " + IP + ":" + remotePort + " failed. Are you sure the server can be connected to?");
				return NetworkConnectionError.ConnectionFailed;
			}
			peer = NetworkPeerType.Connecting;
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			if (peer == NetworkPeerType.Disconnected) return;
			bool wasConnected = connected;
			EndSession();
			if (wasConnected) Raise("OnDisconnectedFromServer");
		}

		static void EndSession()
		{
			if (link != null) link.Close();
			link = null;
			peer = NetworkPeerType.Disconnected;
			me = 0;
			held.Clear();
			buffer.Clear();
		}

		// ---- settings

		public static void SetLevelPrefix(int prefix) { levelPrefix = prefix; }

		public static void SetSendingEnabled(int group, bool enabled)
		{
			if (enabled) muted.Remove(group);
			else muted.Add(group);
		}

		// ---- objects

		// Creates the prefab here and, buffered, on every other peer (the prefab travels as its Resources path), with
		// view ids allocated by this peer and the views in the given group; OnNetworkInstantiate goes to the new object's scripts everywhere.
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			if (!connected) {
				Debug.Log("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			string path = PathOf(prefab);
			Object clone = Object.Instantiate(prefab, position, rotation);
			GameObject go = clone as GameObject;
			if ((object)go == null) go = ((Component)clone).gameObject;
			List<NetworkView> list = ViewsIn(go);
			NetworkViewID[] ids = new NetworkViewID[list.Count];
			for (int i = 0; i < ids.Length; i++) {
				ids[i] = new NetworkViewID(me, ++lastSerial, 0);
				Internal_SetID(list[i], ids[i]);
				list[i].group = group;
			}
			MemoryStream ms = Begin(Spawn);
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(path);
			w.Write(group);
			w.Write(me);
			WriteArg(w, position);
			WriteArg(w, rotation);
			WriteIds(w, ids);
			Send(ms.ToArray(), group, true, ids, true);
			RaiseOn(go, "OnNetworkInstantiate", new NetworkMessageInfo(player, list.Count > 0 ? list[0] : null));
			return clone;
		}

		public static void Destroy(GameObject gameObject)
		{
			if (gameObject == null) return;
			NetworkView view = gameObject.Internal_Components.OfType<NetworkView>().FirstOrDefault();
			if ((object)view == null) {
				Debug.Log("Couldn't destroy game object because no network view is attached to it.");
				return;
			}
			if (connected) {
				MemoryStream ms = Begin(Kill);
				WriteId(new BinaryWriter(ms), view.viewID);
				Send(ms.ToArray(), view.group, true, null, false);
			}
			Object.Destroy(gameObject);
		}

		// Destroys, here and on every peer, the objects whose views the player allocated.
		public static void DestroyPlayerObjects(NetworkPlayer playerID)
		{
			if (connected) {
				MemoryStream ms = Begin(KillPlayer);
				new BinaryWriter(ms).Write(playerID.index);
				Send(ms.ToArray(), -1, true, null, false);
			}
			DestroyOwnedBy(playerID.index);
		}

		static void DestroyOwnedBy(int owner)
		{
			foreach (NetworkView v in views.Values.ToList())
				if (v != null && v.id.owner == owner) Object.Destroy(v.gameObject);
		}

		// ---- the server's buffer (a client asks the server)

		public static void RemoveRPCs(NetworkPlayer playerID, int group)
		{
			if (isServer) buffer.RemoveAll(b => b.sender == playerID.index && b.group == group);
			else if (isClient) {
				MemoryStream ms = Begin(DropPlayerGroup);
				BinaryWriter w = new BinaryWriter(ms);
				w.Write(playerID.index);
				w.Write(group);
				link.Send(0, ms.ToArray());
			}
		}

		// Also drops the buffered Network.Instantiate that created the view.
		public static void RemoveRPCs(NetworkViewID viewID)
		{
			if (isServer) buffer.RemoveAll(b => b.ids.Contains(viewID));
			else if (isClient) {
				MemoryStream ms = Begin(DropView);
				WriteId(new BinaryWriter(ms), viewID);
				link.Send(0, ms.ToArray());
			}
		}

		public static void RemoveRPCsInGroup(int group)
		{
			if (isServer) buffer.RemoveAll(b => b.group == group);
			else if (isClient) {
				MemoryStream ms = Begin(DropGroup);
				new BinaryWriter(ms).Write(group);
				link.Send(0, ms.ToArray());
			}
		}

		// ---- RPC

		// All and AllBuffered run here at once, then on the others when their messages arrive.
		internal static void Internal_SendRPC(NetworkView view, string name, RPCMode mode, object[] args)
		{
			if (!connected) {
				Debug.Log("Can't send RPC function since no connection was started.");
				return;
			}
			NetworkViewID id = view.viewID;
			MemoryStream ms = Begin(Rpc);
			BinaryWriter w = new BinaryWriter(ms);
			WriteId(w, id);
			w.Write(name);
			w.Write((byte)mode);
			w.Write(view.group);
			w.Write(me);
			w.Write(args.Length);
			foreach (object a in args) {
				if (!WriteArg(w, a)) {
					Debug.Log("Unsupported type in RPC call " + name + ": " + (a == null ? "null" : a.GetType().Name));
					return;
				}
			}
			bool buffered = mode == RPCMode.AllBuffered || mode == RPCMode.OthersBuffered;
			Send(ms.ToArray(), view.group, mode != RPCMode.Server, new[] { id }, buffered);
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer))
				InvokeRPC(view, name, args, new NetworkMessageInfo(player, view));
		}

		static void InvokeRPC(NetworkView view, string name, object[] args, NetworkMessageInfo info)
		{
			bool found = false;
			foreach (Component c in view.gameObject.Internal_Components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null) continue;
				MethodInfo m = MethodOf(mb.GetType(), name);
				if (m == null || !Attribute.IsDefined(m, typeof(RPC), true)) continue;
				found = true;
				Call(mb, m, args, info);
			}
			if (!found)
				Debug.Log("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + view.gameObject.name + "'");
		}

		// Sends a message made here: the server sends it to every client (keeping it if buffered), a client sends it to
		// the server, which relays it. Nothing goes out for a group whose sending is disabled.
		static void Send(byte[] body, int group, bool toOthers, NetworkViewID[] ids, bool buffered)
		{
			if (muted.Contains(group)) return;
			if (isServer) {
				if (buffered) buffer.Add(new Buffered { ids = ids, group = group, sender = me, body = body });
				if (toOthers) foreach (int p in link.Peers()) link.Send(p, body);
			} else link.Send(0, body);
		}

		// ---- the frame

		internal static void Internal_BeginFrame()
		{
			if (link == null) return;
			Internal_AssignSceneIDs();
			NetworkLink.Item item;
			while (link.incoming.TryDequeue(out item)) held.Enqueue(item);
			while (queueRunning && held.Count > 0) Handle(held.Dequeue());
		}

		static void Handle(NetworkLink.Item item)
		{
			if (item.kind == NetworkLink.Accepted) {
				if (link.Peers().Count >= maxClients) {
					item.client.Close();
					return;
				}
				int p = ++lastPlayer;
				link.Add(p, item.client);
				MemoryStream ms = Begin(Welcome);
				new BinaryWriter(ms).Write(p);
				link.Send(p, ms.ToArray());
				foreach (Buffered b in buffer) link.Send(p, b.body);
				Raise("OnPlayerConnected", new NetworkPlayer(p));
			} else if (item.kind == NetworkLink.Closed) {
				if (isServer) {
					if (!link.Has(item.from)) return;
					link.Drop(item.from);
					Raise("OnPlayerDisconnected", new NetworkPlayer(item.from));
				} else {
					bool wasConnected = connected;
					EndSession();
					if (wasConnected) Raise("OnDisconnectedFromServer");
					else Debug.Log("The server closed the connection before answering (it may be full).");
				}
			} else {
				Message m = Read(item.body);
				if (isServer && !Relay(m, item.from, item.body)) return;
				Deliver(m);
			}
		}

		// The server passes on what a client sent; false when the message is for the server's buffer only.
		static bool Relay(Message m, int from, byte[] body)
		{
			switch (m.kind) {
			case DropPlayerGroup: buffer.RemoveAll(b => b.sender == m.player && b.group == m.group); return false;
			case DropView: buffer.RemoveAll(b => b.ids.Contains(m.id)); return false;
			case DropGroup: buffer.RemoveAll(b => b.group == m.group); return false;
			}
			if (m.kind == Rpc && m.mode == RPCMode.Server) return true;
			foreach (int p in link.Peers()) if (p != from) link.Send(p, body);
			if (m.kind == Spawn || (m.kind == Rpc && (m.mode == RPCMode.AllBuffered || m.mode == RPCMode.OthersBuffered)))
				buffer.Add(new Buffered { ids = m.kind == Spawn ? m.ids : new[] { m.id }, group = m.group, sender = m.sender, body = body });
			return true;
		}

		static void Deliver(Message m)
		{
			NetworkView view;
			switch (m.kind) {
			case Welcome:
				peer = NetworkPeerType.Client;
				me = m.player;
				Raise("OnConnectedToServer");
				break;
			case Rpc:
				view = Find(m.id);
				if ((object)view == null) Debug.Log("Couldn't invoke RPC function '" + m.name + "' because the networkView '" + m.id + "' doesn't exist");
				else InvokeRPC(view, m.name, m.args, new NetworkMessageInfo(new NetworkPlayer(m.sender), view));
				break;
			case Spawn:
				GameObject template = Resources.Load(m.name) as GameObject;
				if (template == null) {
					Debug.Log("Network.Instantiate: nothing to instantiate at " + m.name);
					break;
				}
				GameObject go = (GameObject)Object.Instantiate(template, m.position, m.rotation);
				List<NetworkView> list = ViewsIn(go);
				for (int i = 0; i < list.Count && i < m.ids.Length; i++) {
					Internal_SetID(list[i], m.ids[i]);
					list[i].group = m.group;
				}
				RaiseOn(go, "OnNetworkInstantiate", new NetworkMessageInfo(new NetworkPlayer(m.sender), list.Count > 0 ? list[0] : null));
				break;
			case Kill:
				view = Find(m.id);
				if ((object)view != null) Object.Destroy(view.gameObject);
				break;
			case KillPlayer:
				DestroyOwnedBy(m.player);
				break;
			case State:
				view = Find(m.id);
				if ((object)view == null || view.isMine) break;
				MonoBehaviour observer = view.observed as MonoBehaviour;
				if (observer != null)
					Call(observer, MethodOf(observer.GetType(), "OnSerializeNetworkView"),
						new object[] { new BitStream(m.data) }, new NetworkMessageInfo(new NetworkPlayer(m.sender), view));
				break;
			}
		}

		internal static void Internal_EndFrame()
		{
			if (!connected || Time.time < nextSend) return;
			nextSend = Math.Max(nextSend + 1f / SendRate, Time.time);
			foreach (NetworkView view in views.Values.ToList()) {
				if (view == null || !view.enabled || !view.gameObject.Internal_ActiveInHierarchy || !view.isMine) continue;
				MonoBehaviour observer = view.observed as MonoBehaviour;
				if (observer == null || muted.Contains(view.group)) continue;
				BitStream stream = new BitStream();
				Call(observer, MethodOf(observer.GetType(), "OnSerializeNetworkView"), new object[] { stream }, new NetworkMessageInfo(player, view));
				byte[] data = stream.Internal_Bytes();
				if (data.Length == 0) continue;
				MemoryStream ms = Begin(State);
				BinaryWriter w = new BinaryWriter(ms);
				WriteId(w, view.id);
				w.Write(me);
				w.Write(data.Length);
				w.Write(data);
				Send(ms.ToArray(), view.group, true, null, false);
			}
		}

		internal static void Internal_Reset()
		{
			EndSession();
			lastPlayer = 0;
			lastSerial = 0;
			levelPrefix = 0;
			queueRunning = true;
			nextSend = 0f;
			muted.Clear();
			views.Clear();
		}

		// ---- view ids

		// Scene views (on objects a scene builder or a plain Object.Instantiate made) get ids that agree across peers
		// without a word between them: the id is a hash of the level prefix, the object's place (root name, then each
		// child's name and index under its parent) and the view's index on the object, so every peer that builds the
		// same scene names its views alike. Ids are given at the start of the frame after the objects appear (before
		// their Start, so before scripts move them), or earlier when a view's id is first asked for. Two views at the
		// same place get the next hash of the place in the order they are found. Such views belong to the server.
		// (While not connected, ids are only given when asked for.)
		internal static void Internal_AssignSceneIDs()
		{
			foreach (GameObject go in GameObject.Internal_All.ToList()) {
				int index = 0;
				foreach (Component c in go.Internal_Components) {
					NetworkView view = c as NetworkView;
					if ((object)view == null) continue;
					if (!view.id.isAssigned) {
						string place = levelPrefix + ":" + PlaceOf(go.transform) + "#" + index;
						NetworkViewID id = new NetworkViewID(-1, Hash(place), levelPrefix);
						for (int n = 1; (object)Find(id, false) != null; n++) id = new NetworkViewID(-1, Hash(place + "+" + n), levelPrefix);
						Internal_SetID(view, id);
					}
					index++;
				}
			}
		}

		static string PlaceOf(Transform t)
		{
			Transform parent = t.parent;
			if (parent == null) return t.gameObject.name;
			return PlaceOf(parent) + "/" + t.gameObject.name + "[" + parent.Internal_Children.IndexOf(t) + "]";
		}

		static int Hash(string s)
		{
			uint h = 2166136261;
			foreach (char ch in s) { h ^= ch; h *= 16777619; }
			int id = (int)(h & 0x7fffffff);
			return id == 0 ? 1 : id;
		}

		internal static void Internal_SetID(NetworkView view, NetworkViewID id)
		{
			NetworkView old;
			if (view.id.isAssigned && views.TryGetValue(view.id, out old) && (object)old == view) views.Remove(view.id);
			view.id = id;
			if (id.isAssigned) views[id] = view;
		}

		internal static void Internal_Forget(NetworkView view)
		{
			NetworkView old;
			if (view.id.isAssigned && views.TryGetValue(view.id, out old) && (object)old == view) views.Remove(view.id);
		}

		static NetworkView Find(NetworkViewID id) { return Find(id, true); }

		static NetworkView Find(NetworkViewID id, bool assign)
		{
			NetworkView view;
			if (views.TryGetValue(id, out view) && view != null) return view;
			if (!assign) return null;
			Internal_AssignSceneIDs();
			return views.TryGetValue(id, out view) && view != null ? view : null;
		}

		// The prefab's views and its children's, in hierarchy order (the same on every peer).
		static List<NetworkView> ViewsIn(GameObject go)
		{
			List<NetworkView> list = new List<NetworkView>(go.Internal_Components.OfType<NetworkView>());
			foreach (Transform child in go.transform) list.AddRange(ViewsIn(child.gameObject));
			return list;
		}

		// ---- prefabs travel as their Resources path

		// A template travels as the Resources path it was loaded from; anything else as its name.
		static string PathOf(Object prefab)
		{
			Object template = prefab is Component ? ((Component)prefab).gameObject : prefab;
			return Resources.Internal_PathOf(template) ?? template.name;
		}

		// ---- calling scripts

		// Engine events go to every script of every active object.
		static void Raise(string name, params object[] args)
		{
			foreach (GameObject go in GameObject.Internal_All.ToList())
				if (go != null && go.Internal_ActiveInHierarchy) RaiseOn(go, name, args);
		}

		static void RaiseOn(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.Internal_Components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null) continue;
				MethodInfo m = MethodOf(mb.GetType(), name);
				if (m != null) Call(mb, m, args, null);
			}
		}

		// The most derived declaration of the name (any visibility), as the engine's messages find it.
		static MethodInfo MethodOf(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			byName[name] = found;
			return found;
		}

		// An RPC method may take a trailing NetworkMessageInfo; an event handler may leave out the event's argument.
		static void Call(MonoBehaviour mb, MethodInfo m, object[] args, NetworkMessageInfo? info)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] a;
			if (info.HasValue && ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo))
				a = args.Concat(new object[] { info.Value }).ToArray();
			else if (ps.Length == args.Length) a = (object[])args.Clone();
			else if (!info.HasValue && ps.Length == 0) a = new object[0];
			else {
				Debug.Log("Invalid number of arguments for " + mb.GetType().Name + "." + m.Name + ": " + args.Length + " given");
				return;
			}
			for (int i = 0; i < a.Length; i++)
				if (a[i] != null && ps[i].ParameterType.IsPrimitive && !ps[i].ParameterType.IsInstanceOfType(a[i]))
					a[i] = Convert.ChangeType(a[i], ps[i].ParameterType);
			object result;
			try {
				result = m.Invoke(mb, a);
			} catch (TargetInvocationException e) {
				Debug.Internal_LogException(e.InnerException);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null) mb.StartCoroutine(routine);
		}

		// ---- the wire

		static MemoryStream Begin(byte kind)
		{
			MemoryStream ms = new MemoryStream();
			ms.WriteByte(kind);
			return ms;
		}

		static void WriteId(BinaryWriter w, NetworkViewID id) { w.Write(id.owner); w.Write(id.id); w.Write(id.prefix); }

		static NetworkViewID ReadId(BinaryReader r) { return new NetworkViewID(r.ReadInt32(), r.ReadInt32(), r.ReadInt32()); }

		static void WriteIds(BinaryWriter w, NetworkViewID[] ids)
		{
			w.Write(ids.Length);
			foreach (NetworkViewID id in ids) WriteId(w, id);
		}

		// The argument types an RPC carries.
		static bool WriteArg(BinaryWriter w, object a)
		{
			if (a is int) { w.Write((byte)1); w.Write((int)a); }
			else if (a is float) { w.Write((byte)2); w.Write((float)a); }
			else if (a is string) { w.Write((byte)3); w.Write((string)a); }
			else if (a is bool) { w.Write((byte)4); w.Write((bool)a); }
			else if (a is Vector3) { Vector3 v = (Vector3)a; w.Write((byte)5); w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			else if (a is Quaternion) { Quaternion q = (Quaternion)a; w.Write((byte)6); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
			else if (a is NetworkViewID) { w.Write((byte)7); WriteId(w, (NetworkViewID)a); }
			else if (a is NetworkPlayer) { w.Write((byte)8); w.Write(((NetworkPlayer)a).index); }
			else return false;
			return true;
		}

		static object ReadArg(BinaryReader r)
		{
			switch (r.ReadByte()) {
			case 1: return r.ReadInt32();
			case 2: return r.ReadSingle();
			case 3: return r.ReadString();
			case 4: return r.ReadBoolean();
			case 5: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			case 6: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			case 7: return ReadId(r);
			default: return new NetworkPlayer(r.ReadInt32());
			}
		}

		static Message Read(byte[] body)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(body));
			Message m = new Message { kind = r.ReadByte() };
			switch (m.kind) {
			case Welcome: case KillPlayer: m.player = r.ReadInt32(); break;
			case Rpc:
				m.id = ReadId(r);
				m.name = r.ReadString();
				m.mode = (RPCMode)r.ReadByte();
				m.group = r.ReadInt32();
				m.sender = r.ReadInt32();
				m.args = new object[r.ReadInt32()];
				for (int i = 0; i < m.args.Length; i++) m.args[i] = ReadArg(r);
				break;
			case Spawn:
				m.name = r.ReadString();
				m.group = r.ReadInt32();
				m.sender = r.ReadInt32();
				m.position = (Vector3)ReadArg(r);
				m.rotation = (Quaternion)ReadArg(r);
				m.ids = new NetworkViewID[r.ReadInt32()];
				for (int i = 0; i < m.ids.Length; i++) m.ids[i] = ReadId(r);
				break;
			case Kill: case DropView: m.id = ReadId(r); break;
			case DropPlayerGroup: m.player = r.ReadInt32(); m.group = r.ReadInt32(); break;
			case DropGroup: m.group = r.ReadInt32(); break;
			case State:
				m.id = ReadId(r);
				m.sender = r.ReadInt32();
				m.data = r.ReadBytes(r.ReadInt32());
				break;
			}
			return m;
		}
	}
}
